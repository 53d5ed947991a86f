using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ZalleNex
{
	public partial class MainWindow
	{
		private static readonly object logLock = new object();

		public MainWindow()
		{
			InitializeComponent();
			logFolder = Path.GetDirectoryName(typeof(MainWindow).Assembly.Location) + Path.DirectorySeparatorChar;
			messageBoxCaption = Application.ProductName;
			conversionTypeListBox.SelectedIndex = 0;
			filesRadioButton.Checked = true;
			ShowLanguageTexts();
			ShowStep(0);
		}

		private void LanguageItem_Click(object sender, EventArgs e)
		{
			languageIndex = languageDropDownButton.DropDownItems.IndexOf((ToolStripItem)sender);
			ShowLanguageTexts();
		}

		/// <summary>
		/// Shows the texts of languageIndex on Back, Next, the help link, the title and the language
		/// drop-down. A text that the language leaves unset keeps the control's current one.
		/// </summary>
		private void ShowLanguageTexts()
		{
			string back = backButton.Text, next = nextButton.Text, help = helpLinkLabel.Text, title = Text, language = languageDropDownButton.Text;
			LoadLanguageTexts(ref back, ref next, ref help, ref title, ref language);
			backButton.Text = back;
			nextButton.Text = next;
			helpLinkLabel.Text = help;
			Text = title;
			languageDropDownButton.Text = language;
		}

		private void ShowStep(int step)
		{
			stepTabControl.SelectedIndex = step;
			backButton.Enabled = step >= 1;
			if ( step == 4 )
				srcMboxFiles = GetCheckedFiles(sourceTreeView.Nodes, new List<string>());
		}

		private void ConversionTypeList_SelectedIndexChanged(object sender, EventArgs e)
		{
			conversionType = conversionTypeListBox.SelectedIndex;
		}

		private void SourceMode_CheckedChanged(object sender, EventArgs e)
		{
			if ( ! ((RadioButton)sender).Checked )
				return;
			filesMode = sender == filesRadioButton;
			sourceMode = ((RadioButton)sender).Text;
		}

		private void SourceFolderBox_TextChanged(object sender, EventArgs e)
		{
			Properties.Settings.Default.last_used_directory = sourceFolderTextBox.Text;
			Properties.Settings.Default.Save();
			LoadTreeView();
		}

		/// <summary>
		/// Shows the saved source folder and builds its tree; a folder that does not exist leaves
		/// the tree empty.
		/// </summary>
		private void LoadTreeView()
		{
			// Showing another folder raises TextChanged, whose handler comes back here.
			if ( sourceFolderTextBox.Text != Properties.Settings.Default.last_used_directory )
			{
				sourceFolderTextBox.Text = Properties.Settings.Default.last_used_directory;
				return;
			}
			sourceTreeView.Nodes.Clear();
			if ( Directory.Exists(sourceFolderTextBox.Text) )
				BuildSourceTree();
		}

		private void ShowSourceTree()
		{
			sourceTreeView.Nodes.Add(rootNode);
			rootNode.Expand();
		}

		/// <summary>
		/// A node whose only child is the placeholder gets the subfolders (each with a placeholder)
		/// and files of its folder instead.
		/// </summary>
		private void SourceTree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			TreeNodeCollection nodes = e.Node.Nodes;
			if ( nodes.Count != 1 || nodes[0].Text != ResourceStrings.Get(3137) )
				return;
			string folder = e.Node.Tag.ToString();
			nodes.Clear();
			foreach ( string entry in Directory.GetDirectories(folder).OrderBy(entry => entry).Concat(Directory.GetFiles(folder).OrderBy(entry => entry)) )
			{
				TreeNode node = nodes.Add(Path.GetFileName(entry), Path.GetFileName(entry));
				node.Tag = entry;
				if ( Directory.Exists(entry) )
					node.Nodes.Add(ResourceStrings.Get(3137));
			}
		}

		private void WriteLog(string line)
		{
			lock ( logLock )
				File.AppendAllText(logFolder + ResourceStrings.Get(872), line + Environment.NewLine);
		}

		/// <summary>Sets the progress bar; -1 resets it.</summary>
		private void SetProgress(int value)
		{
			if ( InvokeRequired )
			{
				Invoke(new Action<int>(SetProgress), value);
				return;
			}
			progressBar.Value = value == -1 ? 0 : value;
		}

		/// <summary>Undoes what starting a job hid or disabled, and clears the stop flag.</summary>
		private void RestoreControls()
		{
			if ( InvokeRequired )
			{
				Invoke(new MethodInvoker(RestoreControls));
				return;
			}
			conversionTypeListBox.Enabled = true;
			helpLinkLabel.Visible = true;
			languageToolStrip.Visible = true;
			languageToolStrip.Enabled = true;
			backButton.Enabled = true;
			userTextBox.Enabled = true;
			passwordTextBox.Enabled = true;
			ShowLanguageTexts();
			stopRequested = false;
		}

		/// <summary>
		/// Finds the mail client's Local Folders from the first profile that its profiles.ini names.
		/// </summary>
		private void GetAccountInfo()
		{
			string clientFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Thunderbird");
			string profiles = Path.Combine(clientFolder, "profiles.ini");
			string profile = File.Exists(profiles) ? File.ReadAllLines(profiles).FirstOrDefault(line => line.StartsWith("Path=")) : null;
			if ( profile == null )
				return;
			localFoldersPath = Path.Combine(clientFolder, profile.Substring("Path=".Length), "Mail", "Local Folders");
			localFoldersFound = Directory.Exists(localFoldersPath);
		}
	}
}
