/*
 * Drives MainWindow as a user would: each test opens a window through Open, clicks Next and Back
 * with PerformClick, and reads or sets the window's private fields by name through reflection.
 * Answering uses a timer to answer message boxes and collect their texts, and Convert pumps events
 * until the job thread or the account worker has ended. Texts compare against entry numbers,
 * because ResourceStrings.Get returns the entry as text. Each test works in its own temporary
 * folder, which Dispose removes after closing every window that was opened. The log file lies
 * beside the assembly and is shared, so a test deletes it before reading it. The account tests
 * expect an IMAP server on localhost port 993 that accepts the account tester.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MailKit;
using MailKit.Net.Imap;
using Xunit;

namespace ZalleNex.Tests
{
	/// <summary>Drives the wizard through its controls, as the program starts it.</summary>
	public class MainWindowTests : IDisposable
	{
		/// <summary>
		/// Names of private MainWindow fields that Get reads by reflection; renaming such a field
		/// in MainWindow breaks every test that uses its name here.
		/// </summary>
		const string Step = "currentStep", Tabs = "stepTabControl", NextButton = "nextButton",
			BackButton = "backButton", HelpLink = "helpLinkLabel", Language = "languageDropDownButton",
			TypeList = "conversionTypeListBox", FolderBox = "sourceFolderTextBox", Tree = "sourceTreeView",
			TargetBox = "targetFolderTextBox", UserBox = "userTextBox", PasswordBox = "passwordTextBox",
			JobThread = "jobThread", Worker = "accountWorker", CheckedFiles = "srcMboxFiles";
		/// <summary>
		/// WriteLog appends to the file named by entry 872 in the assembly's folder, and that name
		/// reads as the number 872.
		/// </summary>
		static readonly string LogPath = Path.Combine(Path.GetDirectoryName(typeof(MainWindow).Assembly.Location), "872");
		/// <summary>
		/// xUnit builds one instance per test, so each test gets its own fresh folder for sources
		/// and targets.
		/// </summary>
		readonly string temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
		/// <summary>
		/// Holds every window that Open made, including those opened only to read the saved source
		/// folder, so that Dispose can close them all.
		/// </summary>
		readonly List<MainWindow> windows = new List<MainWindow>();

		public void Dispose()
		{
			foreach (MainWindow window in windows)
			{
				// An open drop-down outlives its window under Mono and breaks the next window's handle.
				Get<ToolStripDropDownButton>(window, Language).HideDropDown();
				window.Dispose();
			}
			Directory.Delete(temp, true);
		}

		MainWindow Open()
		{
			// As Application.Run does, so that the worker reports back on this thread.
			SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
			MainWindow window = new MainWindow();
			windows.Add(window);
			window.Show();
			// Pumps pending messages so that handlers queued by Show, such as Shown, have run
			// before the test goes on.
			Application.DoEvents();
			return window;
		}

		/// <summary>
		/// Reads a private instance field by name. A wrong name gives a null FieldInfo, and the
		/// call then throws.
		/// </summary>
		static T Get<T>(MainWindow window, string field) => (T)typeof(MainWindow).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
		/// <summary>
		/// Clicks as a user would, so the wizard's handlers and any message boxes they show run on
		/// this thread.
		/// </summary>
		static void Next(MainWindow window) => Get<Button>(window, NextButton).PerformClick();
		static void Back(MainWindow window) => Get<Button>(window, BackButton).PerformClick();

		/// <summary>Runs the action, answering every message box it shows; returns their texts.</summary>
		static List<string> Answering(DialogResult answer, Action action)
		{
			List<string> texts = new List<string>();
			// A WinForms timer ticks on this thread, so it fires only while a modal box or WaitFor
			// pumps messages inside the action.
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
			{
				timer.Tick += delegate
				{
					// Forms are matched by type name. Every box that is open at a tick is
					// answered, and its private text field is recorded first.
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(form => form.GetType().Name == "MessageBoxForm").ToList())
					{
						texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
						// Setting DialogResult on a modal form closes it, which lets the
						// MessageBox.Show call inside the action return.
						box.DialogResult = answer;
					}
				};
				timer.Start();
				action();
			}
			return texts;
		}

		static void WaitFor(Func<bool> done)
		{
			// The wait is one minute in all, so a job that never ends fails the test instead of
			// hanging it.
			DateTime end = DateTime.Now.AddMinutes(1);
			while (!done())
			{
				Assert.True(DateTime.Now < end, "timed out");
				// Pumping messages lets the job thread's Invoke calls, the worker's completion and
				// the timer in Answering run.
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		/// <summary>Clicks Next on the last step and waits until the job has ended.</summary>
		static List<string> Convert(MainWindow window) => Answering(DialogResult.Yes, () =>
		{
			Next(window);
			// The job counts as done when Next no longer shows 763, the worker is idle, and any
			// job thread has ended. A type that starts no thread leaves jobThread null, which
			// counts as ended.
			WaitFor(() => Get<Button>(window, NextButton).Text != "763" && !Get<System.ComponentModel.BackgroundWorker>(window, Worker).IsBusy
				&& !(Get<Thread>(window, JobThread)?.IsAlive ?? false));
		});

		/// <summary>Opens the program, chooses the type and the source mode, and types the source folder on step 3.</summary>
		MainWindow OpenAtMailboxes(string folder, int type = 1, bool folders = false)
		{
			MainWindow window = Open();
			Get<ListBox>(window, TypeList).SelectedIndex = type;
			Get<RadioButton>(window, folders ? "foldersRadioButton" : "filesRadioButton").Checked = true;
			// The type and source mode are set first; three clicks from step 0 then reach step 3,
			// where the source tree is shown.
			Next(window);
			Next(window);
			Next(window);
			// Typing raises TextChanged, which saves last_used_directory and rebuilds the tree
			// from it.
			Get<TextBox>(window, FolderBox).Text = folder;
			return window;
		}

		/// <summary>Expands the source tree along the path below the source folder and checks the last node.</summary>
		static void Check(MainWindow window, params string[] path)
		{
			// Nodes[0] is the root and its first child is the source folder, so the path is read
			// below that folder. With no path, the folder itself is checked.
			TreeNode node = Get<TreeView>(window, Tree).Nodes[0].Nodes[0];
			foreach (string name in path)
			{
				// Expanding replaces the placeholder child with the folder's entries, keyed by
				// file name, which Nodes[name] then finds.
				node.Expand();
				node = node.Nodes[name];
			}
			node.Checked = true;
		}

		/// <summary>
		/// Builds mbox text of count messages. Each message starts with a From separator line and
		/// has the subject Message n and the body Body n.
		/// </summary>
		static string Mbox(int count) => string.Concat(Enumerable.Range(1, count).Select(number =>
			"From sender@example.com Mon Jan  1 00:00:00 2024\nFrom: sender@example.com\nTo: user@example.com\nSubject: Message " + number + "\n\nBody " + number + "\n\n"));

		/// <summary>Two mailboxes of 3 and 2 messages and a text file.</summary>
		string Sources()
		{
			string folder = Directory.CreateDirectory(Path.Combine(temp, "source")).FullName;
			File.WriteAllText(Path.Combine(folder, "one.mbox"), Mbox(3));
			File.WriteAllText(Path.Combine(folder, "two.mbox"), Mbox(2));
			// This file has no mbox separator, so the parser rejects it and the log reports the
			// failure.
			File.WriteAllText(Path.Combine(folder, "note.txt"), "not a mailbox\n");
			return folder;
		}

		/// <summary>Checks the two mailboxes, goes to the last step and sets the target.</summary>
		MainWindow ReadyToConvert(int type, string target)
		{
			MainWindow window = OpenAtMailboxes(Sources(), type);
			Check(window, "one.mbox");
			Check(window, "two.mbox");
			// Moves to step 4, where ShowStep collects the checked entries into srcMboxFiles.
			Next(window);
			Get<TextBox>(window, TargetBox).Text = target;
			return window;
		}

		[Fact]
		public void StartShowsStepZeroWithTheLanguagesOpen()
		{
			MainWindow window = Open();
			Assert.Equal(0, Get<TabControl>(window, Tabs).SelectedIndex);
			Assert.False(Get<Button>(window, BackButton).Enabled);
			// The drop-down is expected to be open right after the window is shown.
			Assert.True(Get<ToolStripDropDownButton>(window, Language).DropDown.Visible);
		}

		[Fact]
		public void LanguageItemShowsItsTexts()
		{
			MainWindow window = Open();
			ToolStripDropDownButton language = Get<ToolStripDropDownButton>(window, Language);
			// Before any item is clicked, Back shows 25051.
			Assert.Equal("25051", Get<Button>(window, BackButton).Text);
			language.DropDownItems[1].PerformClick();
			// Language 1 leaves the drop-down's own caption as language 0 set it.
			Assert.Equal(new[] { "25180", "25217", "25254", "25281", "25149" },
				new[] { Get<Button>(window, BackButton).Text, Get<Button>(window, NextButton).Text, Get<LinkLabel>(window, HelpLink).Text, window.Text, language.Text });
		}

		[Fact]
		public void NextAndBackMoveThroughTheSteps()
		{
			MainWindow window = Open();
			Next(window);
			Get<ListBox>(window, TypeList).SelectedIndex = 5;
			Next(window);
			Get<RadioButton>(window, "foldersRadioButton").Checked = true;
			Assert.Equal(2, Get<TabControl>(window, Tabs).SelectedIndex);
			Assert.Equal(5, Get<int>(window, "conversionType"));
			// sourceMode takes the text of the checked radio button, here entry 2691.
			Assert.Equal("2691", Get<string>(window, "sourceMode"));
			Assert.False(Get<bool>(window, "filesMode"));
			// Back from step 2 asks first. Answering No keeps the step, and exactly one box
			// appears, with the text 2939.
			Assert.Equal(new[] { "2939" }, Answering(DialogResult.No, () => Back(window)));
			Assert.Equal(2, Get<int>(window, Step));
			// When every question is answered Yes, two clicks reach step 0, where ShowStep
			// disables Back.
			Answering(DialogResult.Yes, () => { Back(window); Back(window); });
			Assert.Equal(0, Get<TabControl>(window, Tabs).SelectedIndex);
			Assert.False(Get<Button>(window, BackButton).Enabled);
		}

		[Fact]
		public void BackIsRefusedWhileAJobThreadExists()
		{
			MainWindow window = Open();
			Next(window);
			// Any non-null jobThread counts, even a thread that was never started, so the refusal
			// depends on the field alone.
			typeof(MainWindow).GetField(JobThread, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window, new Thread(() => { }));
			Assert.Equal(new[] { "2757" }, Answering(DialogResult.OK, () => Back(window)));
			Assert.Equal(1, Get<int>(window, Step));
		}

		[Fact]
		public void CheckedMailboxesOfTheTypedFolderReachTheLastStep()
		{
			Directory.CreateDirectory(Path.Combine(temp, "sub"));
			foreach (string name in new[] { "a.mbox", "b.mbox", "sub/c.mbox" })
				File.WriteAllText(Path.Combine(temp, name), Mbox(1));
			MainWindow window = OpenAtMailboxes(temp);
			Check(window, "a.mbox");
			Check(window, "b.mbox");
			// A mailbox in a subfolder counts too; Check expands sub to reach it.
			Check(window, "sub", "c.mbox");
			Next(window);
			List<string> files = Get<List<string>>(window, CheckedFiles);
			// The collected entries must be real paths, not tree captions.
			Assert.All(files, file => Assert.True(File.Exists(file)));
			// Separators are turned into slashes before the name is taken, since the collected
			// paths may contain backslashes.
			Assert.Equal(new[] { "a.mbox", "b.mbox", "c.mbox" }, files.Select(file => Path.GetFileName(file.Replace('\\', '/'))).OrderBy(name => name));
			// The next start shows the same folder.
			Assert.Equal(temp, Get<TextBox>(Open(), FolderBox).Text);
			// A folder typed with backslashes, as on Windows, keeps its checked mailboxes.
			window = OpenAtMailboxes(temp.Replace('/', '\\'));
			Check(window, "a.mbox");
			Next(window);
			// With a folder typed using backslashes, the single collected path must still name an
			// existing file.
			Assert.True(File.Exists(Assert.Single(Get<List<string>>(window, CheckedFiles))));
		}

		[Fact]
		public void FoldersModeReturnsTheCheckedFolders()
		{
			Directory.CreateDirectory(Path.Combine(temp, "sub"));
			MainWindow window = OpenAtMailboxes(temp, 0, true);
			Check(window);
			Check(window, "sub");
			Next(window);
			// In folders mode each checked folder comes back as a path with a backslash appended,
			// the source folder first.
			Assert.Equal(new[] { temp + "\\", temp + "\\sub\\" }, Get<List<string>>(window, CheckedFiles));
		}

		[Fact]
		public void NextIsBlockedOnStepThreeWhenTheFolderDoesNotExist()
		{
			MainWindow window = OpenAtMailboxes(Path.Combine(temp, "missing"));
			// A missing folder leaves the tree empty, as LoadTreeView does.
			Assert.Empty(Get<TreeView>(window, Tree).Nodes);
			// Next refuses with one box, with the text 688, and the wizard stays on step 3.
			Assert.Equal(new[] { "688" }, Answering(DialogResult.OK, () => Next(window)));
			Assert.Equal(3, Get<int>(window, Step));
			Assert.Equal("659", Get<TabControl>(window, Tabs).SelectedTab.Text);
		}

		[Fact]
		public void DroppingOneFolderShowsItAndTwoAreRefused()
		{
			string other = Directory.CreateDirectory(Path.Combine(temp, "other")).FullName;
			MainWindow window = OpenAtMailboxes(temp);
			TreeView tree = Get<TreeView>(window, Tree);
			// Calls the private drop handler by reflection with a FileDrop data object that holds
			// the given folders.
			Action<string[]> drop = folders => typeof(MainWindow).GetMethod("SourceTree_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(window, new object[] { tree, new DragEventArgs(new DataObject(DataFormats.FileDrop, folders), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
			// The refusal text is read from Text_Items, not from the string table.
			string refusal = (string)typeof(MainWindow).Assembly.GetType("ZalleNex.Text_Items").GetField("error_only_one_folder").GetValue(null);
			// Two folders are refused, and the tree keeps showing temp.
			Assert.Equal(new[] { refusal }, Answering(DialogResult.OK, () => drop(new[] { other, temp })));
			Assert.Equal(temp, tree.Nodes[0].Nodes[0].Text);
			drop(new[] { other });
			Assert.Equal(other, tree.Nodes[0].Nodes[0].Text);
			// A new window shows the dropped folder, so the drop saved it as the last used
			// directory.
			Assert.Equal(other, Get<TextBox>(Open(), FolderBox).Text);
		}

		[Fact]
		public void FileTypeWritesOneFilePerMessageAndLogsTheFileThatIsNoMailbox()
		{
			string target = Path.Combine(temp, "target");
			MainWindow window = OpenAtMailboxes(Sources());
			Check(window, "one.mbox");
			Check(window, "note.txt");
			Check(window, "two.mbox");
			Next(window);
			Get<TextBox>(window, TargetBox).Text = target;
			// Deleting the log first makes its first lines belong to this conversion.
			File.Delete(LogPath);
			Assert.Empty(Convert(window));
			Assert.Equal(3, Directory.GetFiles(Path.Combine(target, "one")).Length);
			Assert.Contains("Subject: Message 2", File.ReadAllText(Path.Combine(target, "two", "2.eml")));
			string[] log = File.ReadAllLines(LogPath);
			// The log opens with four entry-number lines; the lines for the mailboxes follow.
			Assert.Equal(new[] { "975", "934901", "975", "1168" }, log.Take(4));
			Assert.Contains(log, line => line.EndsWith("one.mbox: 3 messages"));
			Assert.Contains(log, line => line.EndsWith("two.mbox: 2 messages"));
			// The text file fails in the parser, and the log line ends with the parser's message
			// after the path. The other mailboxes still convert.
			Assert.EndsWith("note.txt: Failed to find mbox From marker.", log.Single(line => line.Contains("note.txt")));
		}

		[Fact]
		public void FolderTypeConvertsTheFilesOfTheCheckedFolder()
		{
			string target = Path.Combine(temp, "target");
			MainWindow window = OpenAtMailboxes(Sources(), 0, true);
			Check(window);
			Next(window);
			Get<TextBox>(window, TargetBox).Text = target;
			Assert.Empty(Convert(window));
			Assert.Equal(3, Directory.GetFiles(Path.Combine(target, "one")).Length);
			Assert.Equal(2, Directory.GetFiles(Path.Combine(target, "two")).Length);
			// The folders type in the files mode has no job, so nothing starts.
			window = ReadyToConvert(14, target);
			Assert.Empty(Convert(window));
			// jobThread stays null, so no thread was made.
			Assert.Null(Get<Thread>(window, JobThread));
		}

		[Fact]
		public void Type15PacksTheMessagesIntoOneFile()
		{
			string target = Path.Combine(temp, "target");
			Assert.Empty(Convert(ReadyToConvert(15, target)));
			// The packed file lies at the target path with 244824272451 appended, and it holds all
			// five messages of the two mailboxes.
			using (ZipArchive zip = ZipFile.OpenRead(target + "244824272451"))
				Assert.Equal(5, zip.Entries.Count(entry => entry.Name.EndsWith(".eml")));
		}

		[Fact]
		public void Type17CopiesTheMailboxesBesideLocalFoldersAndIsRefusedWithoutThem()
		{
			// Under Mono the application-data folder follows XDG_CONFIG_HOME, so GetAccountInfo
			// searches below temp.
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(temp, "config"));
			try
			{
				// With no profiles.ini no Local Folders are found, and the job is refused with one
				// box, with the text 2475.
				Assert.Equal(new[] { "2475" }, Convert(ReadyToConvert(17, "unused")));
				string profiles = Directory.CreateDirectory(Path.Combine(temp, "config", "Thunderbird")).FullName;
				Directory.CreateDirectory(Path.Combine(profiles, "Profiles", "p.default", "Mail", "Local Folders"));
				// GetAccountInfo takes the first Path= line, so the profile resolves to
				// Profiles/p.default below the client folder.
				File.WriteAllText(Path.Combine(profiles, "profiles.ini"), "[Profile0]\nName=default\nPath=Profiles/p.default\n");
				MainWindow window = ReadyToConvert(17, "unused");
				Assert.Empty(Convert(window));
				string folder = Get<string>(window, "importFolderPath");
				// File.Copy keeps the mailbox unchanged, and MailboxName drops the extension from
				// its name in importFolderPath.
				Assert.Equal(File.ReadAllText(Path.Combine(temp, "source", "two.mbox")), File.ReadAllText(Path.Combine(folder, "two")));
			}
			finally
			{
				// The variable is restored even when an assertion fails, so later tests see the
				// usual folder.
				Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
			}
		}

		[Fact]
		public void StopEndsTheJobEarly()
		{
			string target = Path.Combine(temp, "target");
			MainWindow window = OpenAtMailboxes(Directory.CreateDirectory(Path.Combine(temp, "source")).FullName);
			// 5000 messages give the second click time to arrive while the job still runs.
			File.WriteAllText(Path.Combine(temp, "source", "large.mbox"), Mbox(5000));
			Check(window, "large.mbox");
			Next(window);
			Get<TextBox>(window, TargetBox).Text = target;
			File.Delete(LogPath);
			// The second click asks whether to stop; the answer is Yes.
			Assert.Equal(new[] { "772" }, Answering(DialogResult.Yes, () =>
			{
				Next(window);
				Next(window);
				// The test waits on the thread itself, since the stop question is answered within
				// this same Answering call.
				WaitFor(() => !Get<Thread>(window, JobThread).IsAlive);
				Application.DoEvents();
			}));
			string[] written = Directory.Exists(Path.Combine(target, "large")) ? Directory.GetFiles(Path.Combine(target, "large")) : new string[0];
			// ReadMailboxes logs how many messages it handed over before the stop. Each of them
			// became one file, so the two counts match.
			Assert.Contains("large.mbox: stopped after " + written.Length + " messages", File.ReadAllText(LogPath));
			// RestoreControls clears the flag once the job ends.
			Assert.False(Get<bool>(window, "stopRequested"));
		}

		[Fact]
		public void AccountTypeUploadsTheMessagesIntoANewFolder()
		{
			// Type 19 uploads to the server in Settings, localhost port 993 by default, into a
			// folder named by the target box.
			MainWindow window = ReadyToConvert(19, "");
			Get<TextBox>(window, UserBox).Text = "tester";
			Get<TextBox>(window, PasswordBox).Text = "secret";
			Assert.Empty(Convert(window));
			using (ImapClient client = new ImapClient())
			{
				// This connection, used only for the check, accepts any certificate.
				client.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
				client.Connect("localhost", 993);
				client.Authenticate("tester", "secret");
				// The new folder sits under the first personal namespace, where
				// AccountWorker_DoWork creates it.
				IMailFolder folder = client.GetFolder(client.PersonalNamespaces[0]).GetSubfolder(Get<TextBox>(window, TargetBox).Text);
				folder.Open(FolderAccess.ReadOnly);
				string[] subjects = Enumerable.Range(0, folder.Count).Select(index => folder.GetMessage(index).Subject).OrderBy(subject => subject).ToArray();
				folder.Close();
				// The folder is deleted so that a later run can create it again.
				folder.Delete();
				// Both mailboxes arrive, three messages from one and two from two.
				Assert.Equal(new[] { "Message 1", "Message 1", "Message 2", "Message 2", "Message 3" }, subjects);
			}
			// The check that the window set up refuses a certificate that failed the system's checks.
			Assert.False(ServicePointManager.ServerCertificateValidationCallback(window, null, null, SslPolicyErrors.RemoteCertificateChainErrors));
		}

		[Fact]
		public void WrongPasswordIsShownAndLoggedAndTheControlsComeBack()
		{
			MainWindow window = ReadyToConvert(19, "");
			Get<TextBox>(window, UserBox).Text = "tester";
			Get<TextBox>(window, PasswordBox).Text = "wrong";
			File.Delete(LogPath);
			// The failed login ends the worker with an error, which RunWorkerCompleted both logs
			// and shows in exactly one box.
			string error = Assert.Single(Convert(window));
			Assert.Contains(error, File.ReadAllText(LogPath));
			// RestoreControls has run: the account boxes are enabled again, and Next shows 25086.
			Assert.True(Get<TextBox>(window, UserBox).Enabled);
			Assert.Equal("25086", Get<Button>(window, NextButton).Text);
		}
	}
}
