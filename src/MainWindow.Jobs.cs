using System;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using MailKit;
using MailKit.Net.Imap;
using MimeKit;

namespace ZalleNex
{
	public partial class MainWindow
	{
		private void ConvertJob0() { ConvertMailboxes(false, false); }
		private void ConvertJob1() { ConvertMailboxes(false, false); }
		private void ConvertJob2() { ConvertMailboxes(false, false); }
		private void ConvertJob4() { ConvertMailboxes(false, false); }
		private void ConvertJob5() { ConvertMailboxes(false, false); }
		private void ConvertJob6() { ConvertMailboxes(false, false); }
		private void ConvertJob8() { ConvertMailboxes(false, false); }
		private void ConvertJob9() { ConvertMailboxes(false, false); }
		private void ConvertJob10() { ConvertMailboxes(false, false); }
		private void ConvertJob12() { ConvertMailboxes(false, false); }
		private void ConvertJob13() { ConvertMailboxes(false, false); }
		private void ConvertJob14() { ConvertMailboxes(false, false); }
		private void ConvertJob16() { ConvertMailboxes(false, false); }
		private void ConvertJob18() { ConvertMailboxes(false, false); }

		/// <summary>Converts into the subfolder that NextButton_Click made, then packs it into one file.</summary>
		private void ConvertJob15() { ConvertMailboxes(false, true); }

		/// <summary>Copies the mailboxes unchanged into the new folder beside the mail client's Local Folders.</summary>
		private void ConvertJob17() { ConvertMailboxes(true, false); }

		/// <summary>
		/// Body of the job threads: writes the messages of each checked mailbox as numbered .eml files
		/// into a folder named after the mailbox inside the target folder, or copies each mailbox there
		/// unchanged. Restores the controls at the end.
		/// </summary>
		private void ConvertMailboxes(bool copyMailboxes, bool packTarget)
		{
			string target = (string)Invoke(new Func<string>(() => targetFolderTextBox.Text));
			try
			{
				Directory.CreateDirectory(target);
				if ( copyMailboxes )
					ReadMailboxes((mailbox, number, message) => { }, mailbox => File.Copy(mailbox, Path.Combine(target, MailboxName(mailbox))));
				else
					ReadMailboxes(delegate (string mailbox, int number, MimeMessage message)
					{
						string folder = Path.Combine(target, MailboxName(mailbox));
						Directory.CreateDirectory(folder);
						message.WriteTo(Path.Combine(folder, number + ".eml"));
					}, null);
				if ( packTarget && ! stopRequested )
					ZipFile.CreateFromDirectory(target, packedFilePath);
			}
			catch ( Exception error )
			{
				WriteLog(error.Message);
			}
			RestoreControls();
		}

		/// <summary>
		/// Reads every checked mailbox (in the folders mode, every file of each checked folder) and
		/// hands each message to storeMessage, then the mailbox to storeMailbox. Writes one log line
		/// per mailbox, advances the progress per checked entry, and ends once the stop flag is set.
		/// </summary>
		private void ReadMailboxes(Action<string, int, MimeMessage> storeMessage, Action<string> storeMailbox)
		{
			int done = 0;
			foreach ( string entry in srcMboxFiles )
			{
				foreach ( string mailbox in filesMode ? new[] { entry } : Directory.GetFiles(entry) )
				{
					int count = 0;
					try
					{
						using ( FileStream stream = File.OpenRead(mailbox) )
						{
							MimeParser parser = new MimeParser(stream, MimeFormat.Mbox);
							while ( ! stopRequested && ! parser.IsEndOfStream )
								storeMessage(mailbox, ++count, parser.ParseMessage());
						}
						if ( stopRequested )
						{
							WriteLog(mailbox + ": stopped after " + count + " messages");
							return;
						}
						if ( storeMailbox != null )
							storeMailbox(mailbox);
						WriteLog(mailbox + ": " + count + " messages");
					}
					catch ( Exception error )
					{
						WriteLog(mailbox + ": " + error.Message);
					}
				}
				SetProgress(++done);
			}
		}

		/// <summary>The mailbox's file name without extension; GetCheckedFiles joins paths with backslashes.</summary>
		private static string MailboxName(string mailbox)
		{
			return Path.GetFileNameWithoutExtension(mailbox.Replace('\\', Path.DirectorySeparatorChar));
		}

		/// <summary>Uploads the checked mailboxes into a new folder, named by the target box, of the account.</summary>
		private void AccountWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			string[] account = (string[])Invoke(new Func<string[]>(() => new[] { userTextBox.Text, passwordTextBox.Text, targetFolderTextBox.Text }));
			Client = new ImapClient();
			try
			{
				Client.Connect(Properties.Settings.Default.imap_server, Properties.Settings.Default.imap_port);
				Client.Authenticate(account[0], account[1]);
				IMailFolder folder = Client.GetFolder(Client.PersonalNamespaces[0]).Create(account[2], true);
				ReadMailboxes((mailbox, number, message) => folder.Append(message), null);
			}
			finally
			{
				Client.Disconnect(true);
			}
		}

		private void AccountWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			RestoreControls();
			if ( e.Error != null )
			{
				WriteLog(e.Error.Message);
				MessageBox.Show(e.Error.Message, messageBoxCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>Accepts only a certificate that passed the system's checks.</summary>
		private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
		{
			return errors == SslPolicyErrors.None;
		}
	}
}
