using System.Windows.Forms;
namespace ZalleNex
{
    public partial class MainWindow : Form
    {
        private int languageIndex;
        /// <summary>
        /// Fills the caller's ref strings with interface texts for languageIndex. Only indexes 0 to
        /// 4 assign anything; any other value leaves all five arguments exactly as the caller
        /// passed them.
        /// </summary>
        private void LoadLanguageTexts(ref string back, ref string next, ref string help, ref string title, ref string language) {
            // unmatched is true when the index does not match, so each else branch below handles the
            // index just tested.
            bool unmatched = !(languageIndex == 0);
            if (unmatched) {
                unmatched = !(languageIndex == 1);
                if (unmatched) {
                    unmatched = !(languageIndex == 2);
                    if (unmatched) {
                        unmatched = !(languageIndex == 3);
                        if (unmatched) {
                            unmatched = !(languageIndex == 4);
                            // Index 4 is the innermost case. Reaching here means 0 through 3 were
                            // already ruled out; if unmatched is still true, nothing is assigned.
                            if (!unmatched) {
                                // Each language branch reads its own block of string-table
                                // entries. The argument selects the entry, so changing a number
                                // changes which text is shown.
                                back = ResourceStrings.Get(25530);
                                next = ResourceStrings.Get(25553);
                                help = ResourceStrings.Get(25566);
                                title = ResourceStrings.Get(25579);
                            }
                        } else {
                            back = ResourceStrings.Get(25400);
                            next = ResourceStrings.Get(25441);
                            help = ResourceStrings.Get(25478);
                            title = ResourceStrings.Get(25513);
                        }
                    } else {
                        back = ResourceStrings.Get(25302);
                        next = ResourceStrings.Get(25337);
                        help = ResourceStrings.Get(25360);
                        title = ResourceStrings.Get(25383);
                    }
                } else {
                    back = ResourceStrings.Get(25180);
                    next = ResourceStrings.Get(25217);
                    help = ResourceStrings.Get(25254);
                    title = ResourceStrings.Get(25281);
                }
            } else {
                back = ResourceStrings.Get(25051);
                next = ResourceStrings.Get(25086);
                help = ResourceStrings.Get(25107);
                title = ResourceStrings.Get(25130);
                // Only index 0 sets language. For indexes 1 to 4, language keeps whatever value the
                // caller supplied, so callers must give it a usable default.
                language = ResourceStrings.Get(25149);
            }
        }
    }
}
