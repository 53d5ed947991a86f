using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using MailKit.Net.Imap;

namespace ZalleNex
{
	public partial class MainWindow
	{
		private IContainer components;
		private TabControl stepTabControl;
		private Button nextButton;
		private Button backButton;
		private LinkLabel helpLinkLabel;
		private ToolStrip languageToolStrip;
		private ToolStripDropDownButton languageDropDownButton;
		private ListBox conversionTypeListBox;
		private RadioButton filesRadioButton;
		private RadioButton foldersRadioButton;
		private TextBox sourceFolderTextBox;
		private TreeView sourceTreeView;
		private TextBox targetFolderTextBox;
		private TextBox userTextBox;
		private TextBox passwordTextBox;
		private ProgressBar progressBar;
		private BackgroundWorker accountWorker;

		private int currentStep;
		private int conversionType;
		private string sourceMode;
		private bool filesMode;
		private TreeNode rootNode;
		private List<string> srcMboxFiles = new List<string>();
		private Thread jobThread;
		private ImapClient Client;
		private bool stopRequested;
		private string c8c44b3d4a6279ee061404267121aa30d;
		private string logFolder;
		private string messageBoxCaption;
		private string packedFilePath;
		private bool localFoldersFound;
		private string localFoldersPath;
		private string importFolderPath;

		private void InitializeComponent()
		{
			components = new Container();
			languageToolStrip = new ToolStrip();
			languageDropDownButton = new ToolStripDropDownButton("Language");
			stepTabControl = new TabControl { Location = new System.Drawing.Point(12, 32), Size = new System.Drawing.Size(536, 336) };
			helpLinkLabel = new LinkLabel { Text = "Help", Location = new System.Drawing.Point(12, 385), AutoSize = true };
			backButton = new Button { Text = "Back", Location = new System.Drawing.Point(372, 380), Size = new System.Drawing.Size(85, 28) };
			nextButton = new Button { Text = "Next", Location = new System.Drawing.Point(463, 380), Size = new System.Drawing.Size(85, 28) };
			conversionTypeListBox = new ListBox { Location = new System.Drawing.Point(12, 36), Size = new System.Drawing.Size(200, 250) };
			filesRadioButton = new RadioButton { Text = ResourceStrings.Get(2410), Location = new System.Drawing.Point(12, 16), AutoSize = true };
			foldersRadioButton = new RadioButton { Text = ResourceStrings.Get(2691), Location = new System.Drawing.Point(12, 44), AutoSize = true };
			sourceFolderTextBox = new TextBox { Location = new System.Drawing.Point(12, 36), Size = new System.Drawing.Size(500, 22) };
			sourceTreeView = new TreeView { Location = new System.Drawing.Point(12, 64), Size = new System.Drawing.Size(500, 236), CheckBoxes = true, AllowDrop = true };
			targetFolderTextBox = new TextBox { Location = new System.Drawing.Point(110, 16), Size = new System.Drawing.Size(400, 22) };
			userTextBox = new TextBox { Location = new System.Drawing.Point(110, 48), Size = new System.Drawing.Size(200, 22) };
			passwordTextBox = new TextBox { Location = new System.Drawing.Point(110, 80), Size = new System.Drawing.Size(200, 22), UseSystemPasswordChar = true };
			progressBar = new ProgressBar { Location = new System.Drawing.Point(12, 120), Size = new System.Drawing.Size(500, 24) };
			accountWorker = new BackgroundWorker();
			SuspendLayout();

			for (int index = 0; index < 5; index++)
				languageDropDownButton.DropDownItems.Add(index.ToString(), null, LanguageItem_Click);
			languageToolStrip.Items.Add(languageDropDownButton);
			for (int type = 0; type <= 28; type++)
				conversionTypeListBox.Items.Add(type);

			// Steps 0 to 4, one tab page each.
			AddStep("Language", new Label { Text = "Choose a language, then click Next.", Location = new System.Drawing.Point(12, 16), AutoSize = true });
			AddStep("Type", new Label { Text = "Conversion type", Location = new System.Drawing.Point(12, 12), AutoSize = true }, conversionTypeListBox);
			AddStep("Source", filesRadioButton, foldersRadioButton);
			AddStep("Mailboxes", new Label { Text = "Source folder", Location = new System.Drawing.Point(12, 12), AutoSize = true }, sourceFolderTextBox, sourceTreeView);
			AddStep("Convert", new Label { Text = "Target folder", Location = new System.Drawing.Point(12, 19), AutoSize = true }, targetFolderTextBox,
				new Label { Text = "User", Location = new System.Drawing.Point(12, 51), AutoSize = true }, userTextBox,
				new Label { Text = "Password", Location = new System.Drawing.Point(12, 83), AutoSize = true }, passwordTextBox, progressBar);

			// Only the buttons move between the steps.
			stepTabControl.Selecting += (sender, e) => e.Cancel = e.TabPageIndex != currentStep;
			nextButton.Click += NextButton_Click;
			backButton.Click += BackButton_Click;
			helpLinkLabel.Click += HelpLink_Click;
			conversionTypeListBox.SelectedIndexChanged += ConversionTypeList_SelectedIndexChanged;
			filesRadioButton.CheckedChanged += SourceMode_CheckedChanged;
			foldersRadioButton.CheckedChanged += SourceMode_CheckedChanged;
			sourceFolderTextBox.TextChanged += SourceFolderBox_TextChanged;
			sourceTreeView.DragDrop += SourceTree_DragDrop;
			sourceTreeView.DragEnter += SourceTree_DragEnter;
			sourceTreeView.BeforeExpand += SourceTree_BeforeExpand;
			accountWorker.DoWork += AccountWorker_DoWork;
			accountWorker.RunWorkerCompleted += AccountWorker_RunWorkerCompleted;
			Load += MainWindow_Load;
			Shown += MainWindow_Shown;

			ClientSize = new System.Drawing.Size(560, 420);
			Controls.Add(stepTabControl);
			Controls.Add(helpLinkLabel);
			Controls.Add(backButton);
			Controls.Add(nextButton);
			Controls.Add(languageToolStrip);
			Text = "Mailbox converter";
			ResumeLayout(false);
			PerformLayout();
		}

		private void AddStep(string caption, params Control[] controls)
		{
			TabPage page = new TabPage(caption);
			page.Controls.AddRange(controls);
			stepTabControl.TabPages.Add(page);
		}
	}
}
