using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using MailKit.Net.Imap;

namespace ZalleNex
{
	public partial class MainWindow
	{
		private IContainer cd82c822b4f1de284c167c5acb3dc66a7;
		private TabControl c3ce05861e5f8b931154599e9ace3340f;
		private Button cb836b39b6d8ae9fc35ed06cda824318a;
		private Button ce8bc7dc5e216cfdd1905d0ab18b29ee0;
		private LinkLabel ccb2a76ddb76f32db039b057f851f6e62;
		private ToolStrip ca059a0846c79d9198e4389cbbebc86ed;
		private ToolStripDropDownButton c5aba7aea462ba6451ae77e47512907c9;
		private ListBox c8537d8db83e175345a434103016c62dc;
		private RadioButton filesRadioButton;
		private RadioButton foldersRadioButton;
		private TextBox c4a1676559f600053bda44b26555092f4;
		private TreeView cc48c3ebf5aa328be67efb0681bba00ce;
		private TextBox cc8e49433fdf973446488b2b8e98131b5;
		private TextBox c1583ce55637d453524fcb27881e3528c;
		private TextBox c5db9dea64629595fe361da59a7cc77a2;
		private ProgressBar c3a70ae5bb95dcdf9f06d6624563a2cba;
		private BackgroundWorker cc8516826d40dc85af5705e9f3701bd98;

		private int cb7ca99747b91f2ee45b369c0c20f66de;
		private int cdc12ead8848d9e7354ac12f0e0a0129f;
		private string ce1c08718ec72f171b78668df9099b308;
		private bool c544b55947dc2adfd4cebbb022729a73e;
		private TreeNode c677e3de71c0906e589213ee840819825;
		private List<string> srcMboxFiles = new List<string>();
		private Thread cc8e7aa2c361939bb1d09b92058b60e42;
		private ImapClient Client;
		private bool c8ec10d4875f14b60ff9789fde65eb0e6;
		private string c8c44b3d4a6279ee061404267121aa30d;
		private string c0ae1cf8e88ed69c4ed6dda3406174b12;
		private string c248b8ff0fbedeb79792d771494026bce;
		private string c59b62122693802310b77266ccc5e3d6c;
		private bool cdd627ab68b7c2cb7fe0b9932958ffd3b;
		private string ce051b2b321b44e6e7e8d942e02a9a925;
		private string c94dfeda9062e344b57c7bef984dd7293;

		private void InitializeComponent()
		{
			cd82c822b4f1de284c167c5acb3dc66a7 = new Container();
			ca059a0846c79d9198e4389cbbebc86ed = new ToolStrip();
			c5aba7aea462ba6451ae77e47512907c9 = new ToolStripDropDownButton("Language");
			c3ce05861e5f8b931154599e9ace3340f = new TabControl { Location = new System.Drawing.Point(12, 32), Size = new System.Drawing.Size(536, 336) };
			ccb2a76ddb76f32db039b057f851f6e62 = new LinkLabel { Text = "Help", Location = new System.Drawing.Point(12, 385), AutoSize = true };
			ce8bc7dc5e216cfdd1905d0ab18b29ee0 = new Button { Text = "Back", Location = new System.Drawing.Point(372, 380), Size = new System.Drawing.Size(85, 28) };
			cb836b39b6d8ae9fc35ed06cda824318a = new Button { Text = "Next", Location = new System.Drawing.Point(463, 380), Size = new System.Drawing.Size(85, 28) };
			c8537d8db83e175345a434103016c62dc = new ListBox { Location = new System.Drawing.Point(12, 36), Size = new System.Drawing.Size(200, 250) };
			filesRadioButton = new RadioButton { Text = ResourceStrings.Get(2410), Location = new System.Drawing.Point(12, 16), AutoSize = true };
			foldersRadioButton = new RadioButton { Text = ResourceStrings.Get(2691), Location = new System.Drawing.Point(12, 44), AutoSize = true };
			c4a1676559f600053bda44b26555092f4 = new TextBox { Location = new System.Drawing.Point(12, 36), Size = new System.Drawing.Size(500, 22) };
			cc48c3ebf5aa328be67efb0681bba00ce = new TreeView { Location = new System.Drawing.Point(12, 64), Size = new System.Drawing.Size(500, 236), CheckBoxes = true, AllowDrop = true };
			cc8e49433fdf973446488b2b8e98131b5 = new TextBox { Location = new System.Drawing.Point(110, 16), Size = new System.Drawing.Size(400, 22) };
			c1583ce55637d453524fcb27881e3528c = new TextBox { Location = new System.Drawing.Point(110, 48), Size = new System.Drawing.Size(200, 22) };
			c5db9dea64629595fe361da59a7cc77a2 = new TextBox { Location = new System.Drawing.Point(110, 80), Size = new System.Drawing.Size(200, 22), UseSystemPasswordChar = true };
			c3a70ae5bb95dcdf9f06d6624563a2cba = new ProgressBar { Location = new System.Drawing.Point(12, 120), Size = new System.Drawing.Size(500, 24) };
			cc8516826d40dc85af5705e9f3701bd98 = new BackgroundWorker();
			SuspendLayout();

			for (int index = 0; index < 5; index++)
				c5aba7aea462ba6451ae77e47512907c9.DropDownItems.Add(index.ToString(), null, LanguageItem_Click);
			ca059a0846c79d9198e4389cbbebc86ed.Items.Add(c5aba7aea462ba6451ae77e47512907c9);
			for (int type = 0; type <= 28; type++)
				c8537d8db83e175345a434103016c62dc.Items.Add(type);

			// Steps 0 to 4, one tab page each.
			AddStep("Language", new Label { Text = "Choose a language, then click Next.", Location = new System.Drawing.Point(12, 16), AutoSize = true });
			AddStep("Type", new Label { Text = "Conversion type", Location = new System.Drawing.Point(12, 12), AutoSize = true }, c8537d8db83e175345a434103016c62dc);
			AddStep("Source", filesRadioButton, foldersRadioButton);
			AddStep("Mailboxes", new Label { Text = "Source folder", Location = new System.Drawing.Point(12, 12), AutoSize = true }, c4a1676559f600053bda44b26555092f4, cc48c3ebf5aa328be67efb0681bba00ce);
			AddStep("Convert", new Label { Text = "Target folder", Location = new System.Drawing.Point(12, 19), AutoSize = true }, cc8e49433fdf973446488b2b8e98131b5,
				new Label { Text = "User", Location = new System.Drawing.Point(12, 51), AutoSize = true }, c1583ce55637d453524fcb27881e3528c,
				new Label { Text = "Password", Location = new System.Drawing.Point(12, 83), AutoSize = true }, c5db9dea64629595fe361da59a7cc77a2, c3a70ae5bb95dcdf9f06d6624563a2cba);

			// Only the buttons move between the steps.
			c3ce05861e5f8b931154599e9ace3340f.Selecting += (sender, e) => e.Cancel = e.TabPageIndex != cb7ca99747b91f2ee45b369c0c20f66de;
			cb836b39b6d8ae9fc35ed06cda824318a.Click += NextButton_Click;
			ce8bc7dc5e216cfdd1905d0ab18b29ee0.Click += BackButton_Click;
			ccb2a76ddb76f32db039b057f851f6e62.Click += HelpLink_Click;
			c8537d8db83e175345a434103016c62dc.SelectedIndexChanged += ConversionTypeList_SelectedIndexChanged;
			filesRadioButton.CheckedChanged += SourceMode_CheckedChanged;
			foldersRadioButton.CheckedChanged += SourceMode_CheckedChanged;
			c4a1676559f600053bda44b26555092f4.TextChanged += SourceFolderBox_TextChanged;
			cc48c3ebf5aa328be67efb0681bba00ce.DragDrop += TreeView1_DragDrop;
			cc48c3ebf5aa328be67efb0681bba00ce.DragEnter += TreeView1_DragEnter;
			cc48c3ebf5aa328be67efb0681bba00ce.BeforeExpand += SourceTree_BeforeExpand;
			cc8516826d40dc85af5705e9f3701bd98.DoWork += AccountWorker_DoWork;
			cc8516826d40dc85af5705e9f3701bd98.RunWorkerCompleted += AccountWorker_RunWorkerCompleted;
			Load += MainWindow_Load;
			Shown += MainForm_Shown;

			ClientSize = new System.Drawing.Size(560, 420);
			Controls.Add(c3ce05861e5f8b931154599e9ace3340f);
			Controls.Add(ccb2a76ddb76f32db039b057f851f6e62);
			Controls.Add(ce8bc7dc5e216cfdd1905d0ab18b29ee0);
			Controls.Add(cb836b39b6d8ae9fc35ed06cda824318a);
			Controls.Add(ca059a0846c79d9198e4389cbbebc86ed);
			Text = "Mailbox converter";
			ResumeLayout(false);
			PerformLayout();
		}

		private void AddStep(string caption, params Control[] controls)
		{
			TabPage page = new TabPage(caption);
			page.Controls.AddRange(controls);
			c3ce05861e5f8b931154599e9ace3340f.TabPages.Add(page);
		}
	}
}
