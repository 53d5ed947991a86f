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
			c0ae1cf8e88ed69c4ed6dda3406174b12 = Path.GetDirectoryName(typeof(MainWindow).Assembly.Location) + Path.DirectorySeparatorChar;
			c248b8ff0fbedeb79792d771494026bce = Application.ProductName;
			c8537d8db83e175345a434103016c62dc.SelectedIndex = 0;
			filesRadioButton.Checked = true;
			ShowLanguageTexts();
			ShowStep(0);
		}

		private void LanguageItem_Click(object sender, EventArgs e)
		{
			languageIndex = c5aba7aea462ba6451ae77e47512907c9.DropDownItems.IndexOf((ToolStripItem)sender);
			ShowLanguageTexts();
		}

		/// <summary>
		/// Shows the texts of languageIndex on Back, Next, the help link, the title and the language
		/// drop-down. A text that the language leaves unset keeps the control's current one.
		/// </summary>
		private void ShowLanguageTexts()
		{
			string back = ce8bc7dc5e216cfdd1905d0ab18b29ee0.Text, next = cb836b39b6d8ae9fc35ed06cda824318a.Text, help = ccb2a76ddb76f32db039b057f851f6e62.Text, title = Text, language = c5aba7aea462ba6451ae77e47512907c9.Text;
			LoadLanguageTexts(ref back, ref next, ref help, ref title, ref language);
			ce8bc7dc5e216cfdd1905d0ab18b29ee0.Text = back;
			cb836b39b6d8ae9fc35ed06cda824318a.Text = next;
			ccb2a76ddb76f32db039b057f851f6e62.Text = help;
			Text = title;
			c5aba7aea462ba6451ae77e47512907c9.Text = language;
		}

		private void ShowStep(int step)
		{
			c3ce05861e5f8b931154599e9ace3340f.SelectedIndex = step;
			ce8bc7dc5e216cfdd1905d0ab18b29ee0.Enabled = step >= 1;
			if ( step == 4 )
				srcMboxFiles = GetCheckedFiles(cc48c3ebf5aa328be67efb0681bba00ce.Nodes, new List<string>());
		}

		private void ConversionTypeList_SelectedIndexChanged(object sender, EventArgs e)
		{
			cdc12ead8848d9e7354ac12f0e0a0129f = c8537d8db83e175345a434103016c62dc.SelectedIndex;
		}

		private void SourceMode_CheckedChanged(object sender, EventArgs e)
		{
			if ( ! ((RadioButton)sender).Checked )
				return;
			c544b55947dc2adfd4cebbb022729a73e = sender == filesRadioButton;
			ce1c08718ec72f171b78668df9099b308 = ((RadioButton)sender).Text;
		}

		private void SourceFolderBox_TextChanged(object sender, EventArgs e)
		{
			Properties.Settings.Default.last_used_directory = c4a1676559f600053bda44b26555092f4.Text;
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
			if ( c4a1676559f600053bda44b26555092f4.Text != Properties.Settings.Default.last_used_directory )
			{
				c4a1676559f600053bda44b26555092f4.Text = Properties.Settings.Default.last_used_directory;
				return;
			}
			cc48c3ebf5aa328be67efb0681bba00ce.Nodes.Clear();
			if ( Directory.Exists(c4a1676559f600053bda44b26555092f4.Text) )
				BuildSourceTree();
		}

		private void ShowSourceTree()
		{
			cc48c3ebf5aa328be67efb0681bba00ce.Nodes.Add(c677e3de71c0906e589213ee840819825);
			c677e3de71c0906e589213ee840819825.Expand();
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
				File.AppendAllText(c0ae1cf8e88ed69c4ed6dda3406174b12 + ResourceStrings.Get(872), line + Environment.NewLine);
		}

		/// <summary>Sets the progress bar; -1 resets it.</summary>
		private void SetProgress(int value)
		{
			if ( InvokeRequired )
			{
				Invoke(new Action<int>(SetProgress), value);
				return;
			}
			c3a70ae5bb95dcdf9f06d6624563a2cba.Value = value == -1 ? 0 : value;
		}

		/// <summary>Undoes what starting a job hid or disabled, and clears the stop flag.</summary>
		private void RestoreControls()
		{
			if ( InvokeRequired )
			{
				Invoke(new MethodInvoker(RestoreControls));
				return;
			}
			c8537d8db83e175345a434103016c62dc.Enabled = true;
			ccb2a76ddb76f32db039b057f851f6e62.Visible = true;
			ca059a0846c79d9198e4389cbbebc86ed.Visible = true;
			ca059a0846c79d9198e4389cbbebc86ed.Enabled = true;
			ce8bc7dc5e216cfdd1905d0ab18b29ee0.Enabled = true;
			c1583ce55637d453524fcb27881e3528c.Enabled = true;
			c5db9dea64629595fe361da59a7cc77a2.Enabled = true;
			ShowLanguageTexts();
			c8ec10d4875f14b60ff9789fde65eb0e6 = false;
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
			ce051b2b321b44e6e7e8d942e02a9a925 = Path.Combine(clientFolder, profile.Substring("Path=".Length), "Mail", "Local Folders");
			cdd627ab68b7c2cb7fe0b9932958ffd3b = Directory.Exists(ce051b2b321b44e6e7e8d942e02a9a925);
		}
	}
}
