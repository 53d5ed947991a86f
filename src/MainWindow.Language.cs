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
        private void LoadLanguageTexts(ref string text1, ref string text2, ref string text3, ref string text4, ref string text5) {
            // con is true when the index does not match, so each else branch below handles the
            // index just tested.
            bool con = !(languageIndex == 0);
            if (con) {
                con = !(languageIndex == 1);
                if (con) {
                    con = !(languageIndex == 2);
                    if (con) {
                        con = !(languageIndex == 3);
                        if (con) {
                            con = !(languageIndex == 4);
                            // Index 4 is the innermost case. Reaching here means 0 through 3 were
                            // already ruled out; if con is still true, nothing is assigned.
                            if (!con) {
                                // Each language branch reads its own block of string-table
                                // entries. The argument selects the entry, so changing a number
                                // changes which text is shown.
                                text1 = ResourceStrings.Get(25530);
                                text2 = ResourceStrings.Get(25553);
                                text3 = ResourceStrings.Get(25566);
                                text4 = ResourceStrings.Get(25579);
                            }
                        } else {
                            text1 = ResourceStrings.Get(25400);
                            text2 = ResourceStrings.Get(25441);
                            text3 = ResourceStrings.Get(25478);
                            text4 = ResourceStrings.Get(25513);
                        }
                    } else {
                        text1 = ResourceStrings.Get(25302);
                        text2 = ResourceStrings.Get(25337);
                        text3 = ResourceStrings.Get(25360);
                        text4 = ResourceStrings.Get(25383);
                    }
                } else {
                    text1 = ResourceStrings.Get(25180);
                    text2 = ResourceStrings.Get(25217);
                    text3 = ResourceStrings.Get(25254);
                    text4 = ResourceStrings.Get(25281);
                }
            } else {
                text1 = ResourceStrings.Get(25051);
                text2 = ResourceStrings.Get(25086);
                text3 = ResourceStrings.Get(25107);
                text4 = ResourceStrings.Get(25130);
                // Only index 0 sets text5. For indexes 1 to 4, text5 keeps whatever value the
                // caller supplied, so callers must give it a usable default.
                text5 = ResourceStrings.Get(25149);
            }
        }
    }
}
