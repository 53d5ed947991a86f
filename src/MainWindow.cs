/*
 * Drives the converter wizard's buttons. Next moves a step counter through ShowStep until the last
 * step, where it logs a run header, checks the inputs and starts the job chosen by conversionType.
 * Types 19 to 28 start on accountWorker; the other types start a new jobThread. Once a job has
 * started, Next asks whether to stop it. Back pauses a live thread to show a message, or asks
 * before going back a step. currentStep, jobThread, stopRequested and the Next button's caption
 * are the state shared between these handlers.
 */
using System;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;

namespace ZalleNex
{
	public partial class MainWindow : System.Windows.Forms.Form
	{

		/// <summary>
		/// Uses currentStep + 1 as the step being entered. For example, with currentStep at 2 it
		/// becomes 3 and ShowStep(3) runs. With currentStep at 3 and an empty tree, the step stays
		/// at 3. A null sourceTreeView lets that move go through. Entering step 5 or beyond never
		/// changes currentStep; it starts or stops a job instead.
		/// </summary>
		private void NextButton_Click(object sender, System.EventArgs e)
		{
			if ( ( currentStep + 1 == 4 ) && ( sourceTreeView != null && sourceTreeView.Nodes.Count == 0 ) )
			{
				// Only the selected tab's caption changes here; currentStep stays the same.
				stepTabControl.SelectedTab.Text = ResourceStrings.Get(659);
				string message = ResourceStrings.Get(688);
				System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK;
				System.Windows.Forms.MessageBox.Show(message,messageBoxCaption,buttons,System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
			else
			{
				if ( currentStep + 1 >= 5 )
				{
					try
					{
						// The caption set when a job starts acts as the running marker, so the
						// next press of the button lands in this stop branch.
						if ( nextButton.Text == ResourceStrings.Get(763) )
						{
							// The thread is paused only while the modal question is open and is
							// resumed whatever the answer is. The answer is just stored in
							// stopRequested; nothing here ends the thread.
							if ( jobThread != null && jobThread.IsAlive )
								jobThread.Suspend();
							string message = ResourceStrings.Get(772);
							System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.YesNo;
							System.Windows.Forms.DialogResult answer = System.Windows.Forms.MessageBox.Show(message,messageBoxCaption,buttons,System.Windows.Forms.MessageBoxIcon.Question);
							if ( answer == System.Windows.Forms.DialogResult.Yes )
								stopRequested = true;
							else
								stopRequested = false;
							if ( jobThread != null && jobThread.IsAlive )
								jobThread.Resume();
						}
						else
						{
							c8c44b3d4a6279ee061404267121aa30d = string.Empty;
							// The progress maximum is the source file count. A count of zero
							// refuses the run before anything is logged, and this holds for the
							// account types 19 to 28 as well.
							progressBar.Maximum = srcMboxFiles.Count;
							if ( srcMboxFiles.Count == 0 )
							{
								string message = ResourceStrings.Get(835);
								System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK;
								System.Windows.Forms.MessageBox.Show(message,messageBoxCaption,buttons,System.Windows.Forms.MessageBoxIcon.Exclamation);
								return;
							}
							try
							{
								// When the log file already exists, two blank lines are written to
								// separate this run from earlier entries. Any logging error is
								// swallowed by the empty catch below, so the run still goes ahead.
								string logPath = logFolder + ResourceStrings.Get(872);
								if ( File.Exists(logPath) )
								{
									WriteLog(@"");
									WriteLog(@"");
								}
								System.DateTime now = System.DateTime.Now;
								string stamp = now.ToString(ResourceStrings.Get(901));
								string header = ResourceStrings.Get(934) + stamp;
								WriteLog(ResourceStrings.Get(975));
								WriteLog(header);
								WriteLog(ResourceStrings.Get(975));
								// Logs one line for each conversionType from 0 to 28; any other
								// value adds no type line.
								if ( conversionType == 0 )
									WriteLog(ResourceStrings.Get(1133));
								else if ( conversionType == 1 )
									WriteLog(ResourceStrings.Get(1168));
								else if ( conversionType == 2 )
									WriteLog(ResourceStrings.Get(1203));
								else if ( conversionType == 3 )
									WriteLog(ResourceStrings.Get(1238));
								else if ( conversionType == 4 )
									WriteLog(ResourceStrings.Get(1275));
								else if ( conversionType == 5 )
									WriteLog(ResourceStrings.Get(1310));
								else if ( conversionType == 6 )
									WriteLog(ResourceStrings.Get(1347));
								else if ( conversionType == 7 )
									WriteLog(ResourceStrings.Get(1384));
								else if ( conversionType == 8 )
									WriteLog(ResourceStrings.Get(1419));
								else if ( conversionType == 9 )
									WriteLog(ResourceStrings.Get(1454));
								else if ( conversionType == 10 )
									WriteLog(ResourceStrings.Get(1489));
								else if ( conversionType == 11 )
									WriteLog(ResourceStrings.Get(1524));
								else if ( conversionType == 12 )
									WriteLog(ResourceStrings.Get(1587));
								else if ( conversionType == 13 )
									WriteLog(ResourceStrings.Get(1622));
								else if ( conversionType == 14 )
									WriteLog(ResourceStrings.Get(1657));
								else if ( conversionType == 15 )
									WriteLog(ResourceStrings.Get(1708));
								else if ( conversionType == 16 )
									WriteLog(ResourceStrings.Get(1749));
								else if ( conversionType == 17 )
									WriteLog(ResourceStrings.Get(1792));
								else if ( conversionType == 18 )
									WriteLog(ResourceStrings.Get(1843));
								else if ( conversionType == 19 )
									WriteLog(ResourceStrings.Get(1914));
								else if ( conversionType == 20 )
									WriteLog(ResourceStrings.Get(1953));
								else if ( conversionType == 21 )
									WriteLog(ResourceStrings.Get(2004));
								else if ( conversionType == 22 )
									WriteLog(ResourceStrings.Get(2043));
								else if ( conversionType == 23 )
									WriteLog(ResourceStrings.Get(2092));
								else if ( conversionType == 24 )
									WriteLog(ResourceStrings.Get(2151));
								else if ( conversionType == 25 )
									WriteLog(ResourceStrings.Get(2224));
								else if ( conversionType == 26 )
									WriteLog(ResourceStrings.Get(2267));
								else if ( conversionType == 27 )
									WriteLog(ResourceStrings.Get(2314));
								else if ( conversionType == 28 )
									WriteLog(ResourceStrings.Get(2373));
							}
							catch
							{}
							SetProgress (-1);
							// The account types skip the target folder check. The target text box
							// is filled with a timestamp in the same format as the log header, and
							// the work runs on accountWorker rather than jobThread.
							if ( ( conversionType == 19 ) || ( conversionType == 20 ) || ( conversionType == 21 ) || ( conversionType == 22 ) || ( conversionType == 23 ) || ( conversionType == 24 ) || ( conversionType == 25 ) || ( conversionType == 26 ) || ( conversionType == 27 ) || ( conversionType == 28 ) )
							{
								System.DateTime now = System.DateTime.Now;
								string stamp = now.ToString(ResourceStrings.Get(901));
								targetFolderTextBox.Text = stamp;
								nextButton.Text = ResourceStrings.Get(763);
								userTextBox.Enabled = false;
								passwordTextBox.Enabled = false;
								Client = null;
								try
								{
									// The trimmed credentials are written back into the boxes,
									// which were disabled above.
									userTextBox.Text = userTextBox.Text.Trim();
									passwordTextBox.Text = passwordTextBox.Text.Trim();
								}
								catch
								{}
								// If the worker is still busy, RunWorkerAsync throws
								// InvalidOperationException, and the outer catch shows that error.
								accountWorker.RunWorkerAsync();
							}
							else if ( targetFolderTextBox.Text.Trim() != string.Empty )
							{
								// A sourceMode equal to neither resource string starts nothing and
								// gives no message.
								if ( sourceMode == ResourceStrings.Get(2410) )
								{
									// Type 17 is left out because it builds its own folder under
									// localFoldersPath further down.
									if ( ! (Directory.Exists(targetFolderTextBox.Text)) && ! (conversionType == 17) )
										Directory.CreateDirectory(targetFolderTextBox.Text);
									// Types 2, 3 and 11 share ConvertJob2, and types 6 and 7 share
									// ConvertJob6. Types 0 and 14 have no job in this mode.
									if ( ( conversionType == 2 ) || ( conversionType == 3 ) )
									{
										jobThread = new System.Threading.Thread(ConvertJob2);
									}
									else if ( conversionType == 1 )
									{
										jobThread = new System.Threading.Thread(ConvertJob1);
									}
									else if ( conversionType == 4 )
									{
										jobThread = new System.Threading.Thread(ConvertJob4);
									}
									else if ( conversionType == 5 )
									{
										jobThread = new System.Threading.Thread(ConvertJob5);
									}
									else if ( ( conversionType == 6 ) || ( conversionType == 7 ) )
									{
										jobThread = new System.Threading.Thread(ConvertJob6);
									}
									else if ( conversionType == 8 )
									{
										jobThread = new System.Threading.Thread(ConvertJob8);
									}
									else if ( conversionType == 9 )
									{
										jobThread = new System.Threading.Thread(ConvertJob9);
									}
									else if ( conversionType == 10 )
									{
										jobThread = new System.Threading.Thread(ConvertJob10);
									}
									// This is a fresh if chain. For the types picked above none of
									// its conditions match, so the thread chosen earlier is kept.
									if ( conversionType == 11 )
									{
										jobThread = new System.Threading.Thread(ConvertJob2);
									}
									else if ( conversionType == 12 )
									{
										jobThread = new System.Threading.Thread(ConvertJob12);
									}
									else if ( conversionType == 13 )
									{
										jobThread = new System.Threading.Thread(ConvertJob13);
									}
									else if ( conversionType == 15 )
									{
										// packedFilePath gets its own timestamp format. The target
										// text box is then changed to a subfolder, which is
										// created, so later readers of the box see that subfolder.
										System.DateTime now = System.DateTime.Now;
										string stamp = now.ToString(ResourceStrings.Get(2427));
										packedFilePath = targetFolderTextBox.Text + ResourceStrings.Get(2448) + stamp + ResourceStrings.Get(2451);
										targetFolderTextBox.Text = targetFolderTextBox.Text + ResourceStrings.Get(2460);
										Directory.CreateDirectory(targetFolderTextBox.Text);
										jobThread = new System.Threading.Thread(ConvertJob15);
									}
									else if ( conversionType == 16 )
									{
										jobThread = new System.Threading.Thread(ConvertJob16);
									}
									else if ( conversionType == 17 )
									{
										// These controls are hidden before the localFoldersFound
										// check, so an early return leaves them hidden.
										helpLinkLabel.Visible = false;
										languageToolStrip.Visible = false;
										languageToolStrip.Enabled = false;
										if ( ! (localFoldersFound) )
										{
											string message = ResourceStrings.Get(2475);
											System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK;
											System.Windows.Forms.MessageBox.Show(message,messageBoxCaption,buttons,System.Windows.Forms.MessageBoxIcon.Exclamation);
											return;
										}
										if ( ! (Directory.Exists(localFoldersPath)) )
										{
											// A failure here is ignored. If the folder is still
											// missing, the File.Create below throws
											// DirectoryNotFoundException, which the outer catch
											// reports.
											try
											{
												Directory.CreateDirectory(localFoldersPath);
											}
											catch
											{}
										}
										System.DateTime now = System.DateTime.Now;
										string stamp = now.ToString(ResourceStrings.Get(901));
										// One timestamp names both a file and, with an added
										// suffix, a folder beside it. The file is created first,
										// and the text box ends up holding the folder path.
										importFolderPath = localFoldersPath + ResourceStrings.Get(2448) + ResourceStrings.Get(2663) + stamp;
										// The returned FileStream is closed at once, so the file is
										// not left locked.
										System.IO.FileStream createdFile = File.Create(importFolderPath);
										createdFile.Dispose();
										importFolderPath = localFoldersPath + ResourceStrings.Get(2448) + ResourceStrings.Get(2663) + stamp + ResourceStrings.Get(2682);
										Directory.CreateDirectory(importFolderPath);
										targetFolderTextBox.Text = importFolderPath;
										jobThread = new System.Threading.Thread(ConvertJob17);
									}
									else if ( conversionType == 18 )
									{
										jobThread = new System.Threading.Thread(ConvertJob18);
									}
									// Controls are locked and the job started only when a new
									// thread was chosen. A type with no matching job leaves the
									// field null or holding a finished thread, and starts nothing.
									if ( jobThread != null && jobThread.ThreadState == System.Threading.ThreadState.Unstarted )
									{
										// The Back button and the type list are disabled, but Next
										// stays enabled and its new caption turns it into the stop
										// control.
										nextButton.Text = ResourceStrings.Get(763);
										conversionTypeListBox.Enabled = false;
										helpLinkLabel.Visible = false;
										languageToolStrip.Visible = false;
										languageToolStrip.Enabled = false;
										backButton.Enabled = false;
										jobThread.Start();
									}
								}
								else if ( sourceMode == ResourceStrings.Get(2691) )
								{
									// This branch leaves conversionTypeListBox enabled while the
									// job runs.
									if ( conversionType == 0 )
										jobThread = new System.Threading.Thread(ConvertJob0);
									else if ( conversionType == 14 )
										jobThread = new System.Threading.Thread(ConvertJob14);
									// The thread field keeps its old value between runs, so a
									// finished thread from an earlier run is not started again.
									if ( jobThread != null && jobThread.ThreadState == System.Threading.ThreadState.Unstarted )
									{
										nextButton.Text = ResourceStrings.Get(763);
										helpLinkLabel.Visible = false;
										languageToolStrip.Visible = false;
										languageToolStrip.Enabled = false;
										backButton.Enabled = false;
										jobThread.Start();
									}
								}
							}
							else
							{
								// Reached when the target box is empty or holds only whitespace,
								// since Trim is applied before the comparison.
								RestoreControls();
								string message = ResourceStrings.Get(2704);
								System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK;
								System.Windows.Forms.MessageBox.Show(message,messageBoxCaption,buttons,System.Windows.Forms.MessageBoxIcon.Exclamation);
								return;
							}
						}
					}
					catch ( System.Exception error )
					{
						// Catches errors from both the run branch and the stop branch and shows
						// the full exception text; currentStep is left unchanged.
						System.Windows.Forms.MessageBox.Show(error.ToString());
					}
				}
				else
				{
					currentStep++;
					ShowStep(currentStep);
				}
			}
		}

		/// <summary>
		/// Whether jobThread is null decides the path. This method never clears the field, so after
		/// any job thread has been assigned, Back only shows a message, even once the thread has
		/// finished.
		/// </summary>
		private void BackButton_Click(object sender, System.EventArgs e)
		{
			if ( jobThread != null )
			{
				if ( jobThread != null && jobThread.IsAlive )
					jobThread.Suspend();
				string message = ResourceStrings.Get(2757);
				System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK;
				System.Windows.Forms.MessageBox.Show(message,messageBoxCaption,buttons,System.Windows.Forms.MessageBoxIcon.Exclamation);
				if ( jobThread != null && jobThread.IsAlive )
					jobThread.Resume();
			}
			else
			{
				string message = ResourceStrings.Get(2939);
				System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.YesNo;
				// currentStep drops by one only on Yes; No leaves the wizard where it is.
				System.Windows.Forms.DialogResult answer = System.Windows.Forms.MessageBox.Show(message,messageBoxCaption,buttons,System.Windows.Forms.MessageBoxIcon.Question);
				if ( answer == System.Windows.Forms.DialogResult.Yes )
				{
					currentStep--;
					ShowStep(currentStep);
				}
			}
		}

		private void HelpLink_Click(object sender, System.EventArgs e)
		{
			// Starts a process from the string in resource 3034. No exception is caught here, so a
			// failed start propagates out of the click handler.
			System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(ResourceStrings.Get(3034));
			Process.Start(startInfo);
		}

		/// <summary>
		/// Builds a one-level tree with the machine name as root and one folder node holding a
		/// single placeholder child. The placeholder stands in for the folder's contents
		/// until the folder is expanded.
		/// </summary>
		private void BuildSourceTree()
		{
			// The root uses image 0 and the folder uses image 2. rootNode is fully built before
			// the Invoke below, so ShowSourceTree sees the finished tree.
			rootNode = new System.Windows.Forms.TreeNode(Environment.MachineName,0,0) { Name = Environment.MachineName };
			// GetCheckedFiles cuts each name at its last backslash, so the folder's name ends with one.
			System.Windows.Forms.TreeNode folderNode = new System.Windows.Forms.TreeNode { Text = sourceFolderTextBox.Text, Name = sourceFolderTextBox.Text + @"\", Tag = sourceFolderTextBox.Text, ImageIndex = 2, SelectedImageIndex = 2 };
			// Because of this child, the folder node shows an expand marker before its contents
			// are read.
			folderNode.Nodes.Add(ResourceStrings.Get(3137));
			rootNode.Nodes.Add(folderNode);
			// Invoke runs ShowSourceTree on the thread that owns the form and waits until it
			// returns, so this method can be called from a worker thread.
			this.Invoke ( new MethodInvoker(ShowSourceTree));
		}

	}
}
