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
		/// Handles Next, Start, Stop and Convert from one button. A step index of 4 or more (value
		/// plus one reaching 5) starts a conversion. While a job runs, the same button asks whether
		/// to stop it instead of starting another.
		/// </summary>
		private void NextButton_Click(object sender, System.EventArgs e)
		{
			// On the step whose index plus one is 4, an empty source tree blocks moving on. A null
			// tree does not block here, and because this branch is taken, none of the later steps
			// run either.
			if ( ( cb7ca99747b91f2ee45b369c0c20f66de + 1 == 4 ) && ( cc48c3ebf5aa328be67efb0681bba00ce != null && cc48c3ebf5aa328be67efb0681bba00ce.Nodes.Count == 0 ) )
			{
				c3ce05861e5f8b931154599e9ace3340f.SelectedTab.Text = ResourceStrings.Get(659);
				string message = ResourceStrings.Get(688);
				System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK;
				System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(message,c248b8ff0fbedeb79792d771494026bce,buttons,System.Windows.Forms.MessageBoxIcon.Exclamation);
			}
			else
			{
				if ( cb7ca99747b91f2ee45b369c0c20f66de + 1 >= 5 )
				{
					try
					{
						// The button caption is the only running-state check. When it shows the
						// running text, this click asks about stopping and never starts a second
						// job.
						if ( cb836b39b6d8ae9fc35ed06cda824318a.Text == ResourceStrings.Get(763) )
						{
							// The worker thread is suspended while the question is open, so it
							// makes no progress before the user answers. It is resumed afterwards
							// whichever answer is given.
							if ( cc8e7aa2c361939bb1d09b92058b60e42 != null && cc8e7aa2c361939bb1d09b92058b60e42.IsAlive )
								cc8e7aa2c361939bb1d09b92058b60e42.Suspend();
							string message = ResourceStrings.Get(772);
							System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.YesNo;
							System.Windows.Forms.DialogResult answer = System.Windows.Forms.MessageBox.Show(message,c248b8ff0fbedeb79792d771494026bce,buttons,System.Windows.Forms.MessageBoxIcon.Question);
							// Only the flag is set here. The running job must read it to stop,
							// because nothing in this method ends the thread.
							if ( answer == System.Windows.Forms.DialogResult.Yes )
								c8ec10d4875f14b60ff9789fde65eb0e6 = true;
							else
								c8ec10d4875f14b60ff9789fde65eb0e6 = false;
							if ( cc8e7aa2c361939bb1d09b92058b60e42 != null && cc8e7aa2c361939bb1d09b92058b60e42.IsAlive )
								cc8e7aa2c361939bb1d09b92058b60e42.Resume();
						}
						else
						{
							c8c44b3d4a6279ee061404267121aa30d = string.Empty;
							// The progress bar maximum is set before the empty check, so with zero
							// files the maximum becomes 0 and no job starts.
							c3a70ae5bb95dcdf9f06d6624563a2cba.Maximum = srcMboxFiles.Count;
							if ( srcMboxFiles.Count == 0 )
							{
								string message = ResourceStrings.Get(835);
								System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK;
								System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(message,c248b8ff0fbedeb79792d771494026bce,buttons,System.Windows.Forms.MessageBoxIcon.Exclamation);
								return;
							}
							try
							{
								string logPath = c0ae1cf8e88ed69c4ed6dda3406174b12 + ResourceStrings.Get(872);
								// When the log file already exists, two blank lines separate this
								// run's header from earlier runs. A new file starts directly with
								// the header.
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
								// Each conversion type from 0 to 28 writes its own description
								// line under the header. Any other value writes only the header.
								if ( cdc12ead8848d9e7354ac12f0e0a0129f == 0 )
									WriteLog(ResourceStrings.Get(1133));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 1 )
									WriteLog(ResourceStrings.Get(1168));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 2 )
									WriteLog(ResourceStrings.Get(1203));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 3 )
									WriteLog(ResourceStrings.Get(1238));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 4 )
									WriteLog(ResourceStrings.Get(1275));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 5 )
									WriteLog(ResourceStrings.Get(1310));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 6 )
									WriteLog(ResourceStrings.Get(1347));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 7 )
									WriteLog(ResourceStrings.Get(1384));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 8 )
									WriteLog(ResourceStrings.Get(1419));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 9 )
									WriteLog(ResourceStrings.Get(1454));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 10 )
									WriteLog(ResourceStrings.Get(1489));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 11 )
									WriteLog(ResourceStrings.Get(1524));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 12 )
									WriteLog(ResourceStrings.Get(1587));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 13 )
									WriteLog(ResourceStrings.Get(1622));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 14 )
									WriteLog(ResourceStrings.Get(1657));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 15 )
									WriteLog(ResourceStrings.Get(1708));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 16 )
									WriteLog(ResourceStrings.Get(1749));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 17 )
									WriteLog(ResourceStrings.Get(1792));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 18 )
									WriteLog(ResourceStrings.Get(1843));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 19 )
									WriteLog(ResourceStrings.Get(1914));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 20 )
									WriteLog(ResourceStrings.Get(1953));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 21 )
									WriteLog(ResourceStrings.Get(2004));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 22 )
									WriteLog(ResourceStrings.Get(2043));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 23 )
									WriteLog(ResourceStrings.Get(2092));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 24 )
									WriteLog(ResourceStrings.Get(2151));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 25 )
									WriteLog(ResourceStrings.Get(2224));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 26 )
									WriteLog(ResourceStrings.Get(2267));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 27 )
									WriteLog(ResourceStrings.Get(2314));
								else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 28 )
									WriteLog(ResourceStrings.Get(2373));
							}
							catch
							{}
							SetProgress (-1);
							// Types 19 to 28 run on the BackgroundWorker rather than a dedicated
							// thread. For these types the target text box holds a start timestamp
							// instead of an output folder, and the empty-target check below does
							// not apply to them.
							if ( ( cdc12ead8848d9e7354ac12f0e0a0129f == 19 ) || ( cdc12ead8848d9e7354ac12f0e0a0129f == 20 ) || ( cdc12ead8848d9e7354ac12f0e0a0129f == 21 ) || ( cdc12ead8848d9e7354ac12f0e0a0129f == 22 ) || ( cdc12ead8848d9e7354ac12f0e0a0129f == 23 ) || ( cdc12ead8848d9e7354ac12f0e0a0129f == 24 ) || ( cdc12ead8848d9e7354ac12f0e0a0129f == 25 ) || ( cdc12ead8848d9e7354ac12f0e0a0129f == 26 ) || ( cdc12ead8848d9e7354ac12f0e0a0129f == 27 ) || ( cdc12ead8848d9e7354ac12f0e0a0129f == 28 ) )
							{
								System.DateTime now = System.DateTime.Now;
								string stamp = now.ToString(ResourceStrings.Get(901));
								cc8e49433fdf973446488b2b8e98131b5.Text = stamp;
								cb836b39b6d8ae9fc35ed06cda824318a.Text = ResourceStrings.Get(763);
								c1583ce55637d453524fcb27881e3528c.Enabled = false;
								c5db9dea64629595fe361da59a7cc77a2.Enabled = false;
								// Client is cleared so the worker starts without a client object
								// left from an earlier run.
								Client = null;
								try
								{
									// Surrounding spaces are trimmed from the two field values
									// before the worker reads them. The fields are disabled first,
									// so their values cannot change during the run.
									c1583ce55637d453524fcb27881e3528c.Text = c1583ce55637d453524fcb27881e3528c.Text.Trim();
									c5db9dea64629595fe361da59a7cc77a2.Text = c5db9dea64629595fe361da59a7cc77a2.Text.Trim();
								}
								catch
								{}
								cc8516826d40dc85af5705e9f3701bd98.RunWorkerAsync();
							}
							else if ( cc8e49433fdf973446488b2b8e98131b5.Text.Trim() != string.Empty )
							{
								// One source mode handles types 1 to 18. Another handles only
								// types 0 and 14.
								if ( ce1c08718ec72f171b78668df9099b308 == ResourceStrings.Get(2410) )
								{
									// The output folder is created ahead of time for every type
									// except 17, which builds its own target path further down.
									if ( ! (Directory.Exists(cc8e49433fdf973446488b2b8e98131b5.Text)) && ! (cdc12ead8848d9e7354ac12f0e0a0129f == 17) )
										Directory.CreateDirectory(cc8e49433fdf973446488b2b8e98131b5.Text);
									if ( ( cdc12ead8848d9e7354ac12f0e0a0129f == 2 ) || ( cdc12ead8848d9e7354ac12f0e0a0129f == 3 ) )
									{
										cc8e7aa2c361939bb1d09b92058b60e42 = new System.Threading.Thread(ConvertJob2);
									}
									else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 1 )
									{
										cc8e7aa2c361939bb1d09b92058b60e42 = new System.Threading.Thread(ConvertJob1);
									}
									else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 4 )
									{
										cc8e7aa2c361939bb1d09b92058b60e42 = new System.Threading.Thread(ConvertJob4);
									}
									else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 5 )
									{
										cc8e7aa2c361939bb1d09b92058b60e42 = new System.Threading.Thread(ConvertJob5);
									}
									else if ( ( cdc12ead8848d9e7354ac12f0e0a0129f == 6 ) || ( cdc12ead8848d9e7354ac12f0e0a0129f == 7 ) )
									{
										cc8e7aa2c361939bb1d09b92058b60e42 = new System.Threading.Thread(ConvertJob6);
									}
									else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 8 )
									{
										cc8e7aa2c361939bb1d09b92058b60e42 = new System.Threading.Thread(ConvertJob8);
									}
									else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 9 )
									{
										cc8e7aa2c361939bb1d09b92058b60e42 = new System.Threading.Thread(ConvertJob9);
									}
									else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 10 )
									{
										cc8e7aa2c361939bb1d09b92058b60e42 = new System.Threading.Thread(ConvertJob10);
									}
									// This chain starts a new if rather than continuing the one
									// above. It only ever assigns for types 11 to 18, so it does
									// not overwrite the thread chosen for types 1 to 10.
									if ( cdc12ead8848d9e7354ac12f0e0a0129f == 11 )
									{
										cc8e7aa2c361939bb1d09b92058b60e42 = new System.Threading.Thread(ConvertJob2);
									}
									else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 12 )
									{
										cc8e7aa2c361939bb1d09b92058b60e42 = new System.Threading.Thread(ConvertJob12);
									}
									else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 13 )
									{
										cc8e7aa2c361939bb1d09b92058b60e42 = new System.Threading.Thread(ConvertJob13);
									}
									else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 15 )
									{
										// For type 15, a timestamped name is kept in a separate
										// field built from the original target path. The target
										// text box then gets a suffix, and that subfolder is
										// created.
										System.DateTime now = System.DateTime.Now;
										string stamp = now.ToString(ResourceStrings.Get(2427));
										c59b62122693802310b77266ccc5e3d6c = cc8e49433fdf973446488b2b8e98131b5.Text;
										c59b62122693802310b77266ccc5e3d6c = c59b62122693802310b77266ccc5e3d6c + ResourceStrings.Get(2448) + stamp + ResourceStrings.Get(2451);
										cc8e49433fdf973446488b2b8e98131b5.Text = cc8e49433fdf973446488b2b8e98131b5.Text + ResourceStrings.Get(2460);
										DirectoryInfo createdDirectory = Directory.CreateDirectory(cc8e49433fdf973446488b2b8e98131b5.Text);
										cc8e7aa2c361939bb1d09b92058b60e42 = new System.Threading.Thread(ConvertJob15);
									}
									else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 16 )
									{
										cc8e7aa2c361939bb1d09b92058b60e42 = new System.Threading.Thread(ConvertJob16);
									}
									else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 17 )
									{
										ccb2a76ddb76f32db039b057f851f6e62.Visible = false;
										ca059a0846c79d9198e4389cbbebc86ed.Visible = false;
										ca059a0846c79d9198e4389cbbebc86ed.Enabled = false;
										// Type 17 refuses to start unless the prerequisite flag is
										// set. It returns before any thread is created.
										if ( ! (cdd627ab68b7c2cb7fe0b9932958ffd3b) )
										{
											string message = ResourceStrings.Get(2475);
											System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK;
											System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(message,c248b8ff0fbedeb79792d771494026bce,buttons,System.Windows.Forms.MessageBoxIcon.Exclamation);
											return;
										}
										if ( ! (Directory.Exists(ce051b2b321b44e6e7e8d942e02a9a925)) )
										{
											try
											{
												Directory.CreateDirectory(ce051b2b321b44e6e7e8d942e02a9a925);
											}
											catch
											{}
										}
										System.DateTime now = System.DateTime.Now;
										string stamp = now.ToString(ResourceStrings.Get(901));
										// Type 17 creates a timestamped file and then a folder
										// whose path is that name plus a suffix. The folder
										// becomes the new target.
										c94dfeda9062e344b57c7bef984dd7293 = ce051b2b321b44e6e7e8d942e02a9a925 + ResourceStrings.Get(2448) + ResourceStrings.Get(2663) + stamp;
										// The returned FileStream is closed at once, so the file is
										// not left locked.
										System.IO.FileStream createdFile = File.Create(c94dfeda9062e344b57c7bef984dd7293);
										createdFile.Dispose();
										c94dfeda9062e344b57c7bef984dd7293 = ce051b2b321b44e6e7e8d942e02a9a925 + ResourceStrings.Get(2448) + ResourceStrings.Get(2663) + stamp + ResourceStrings.Get(2682);
										System.IO.DirectoryInfo createdDirectory = Directory.CreateDirectory(c94dfeda9062e344b57c7bef984dd7293);
										cc8e49433fdf973446488b2b8e98131b5.Text = c94dfeda9062e344b57c7bef984dd7293;
										cc8e7aa2c361939bb1d09b92058b60e42 = new System.Threading.Thread(ConvertJob17);
									}
									else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 18 )
									{
										cc8e7aa2c361939bb1d09b92058b60e42 = new System.Threading.Thread(ConvertJob18);
									}
									// Controls are locked and the job started only when a new
									// thread was chosen. A type with no matching job leaves the
									// field null or holding a finished thread, and starts nothing.
									if ( cc8e7aa2c361939bb1d09b92058b60e42 != null && cc8e7aa2c361939bb1d09b92058b60e42.ThreadState == System.Threading.ThreadState.Unstarted )
									{
										cb836b39b6d8ae9fc35ed06cda824318a.Text = ResourceStrings.Get(763);
										c8537d8db83e175345a434103016c62dc.Enabled = false;
										ccb2a76ddb76f32db039b057f851f6e62.Visible = false;
										ca059a0846c79d9198e4389cbbebc86ed.Visible = false;
										ca059a0846c79d9198e4389cbbebc86ed.Enabled = false;
										ce8bc7dc5e216cfdd1905d0ab18b29ee0.Enabled = false;
										cc8e7aa2c361939bb1d09b92058b60e42.Start();
									}
								}
								else if ( ce1c08718ec72f171b78668df9099b308 == ResourceStrings.Get(2691) )
								{
									if ( cdc12ead8848d9e7354ac12f0e0a0129f == 0 )
										cc8e7aa2c361939bb1d09b92058b60e42 = new System.Threading.Thread(ConvertJob0);
									else if ( cdc12ead8848d9e7354ac12f0e0a0129f == 14 )
										cc8e7aa2c361939bb1d09b92058b60e42 = new System.Threading.Thread(ConvertJob14);
									// The thread field keeps its old value between runs, so a
									// finished thread from an earlier run is not started again.
									if ( cc8e7aa2c361939bb1d09b92058b60e42 != null && cc8e7aa2c361939bb1d09b92058b60e42.ThreadState == System.Threading.ThreadState.Unstarted )
									{
										cb836b39b6d8ae9fc35ed06cda824318a.Text = ResourceStrings.Get(763);
										ccb2a76ddb76f32db039b057f851f6e62.Visible = false;
										ca059a0846c79d9198e4389cbbebc86ed.Visible = false;
										ca059a0846c79d9198e4389cbbebc86ed.Enabled = false;
										ce8bc7dc5e216cfdd1905d0ab18b29ee0.Enabled = false;
										cc8e7aa2c361939bb1d09b92058b60e42.Start();
									}
								}
							}
							else
							{
								// The target path is empty for a non-worker type, so the controls
								// are restored and the user is told before returning.
								RestoreControls();
								string message = ResourceStrings.Get(2704);
								System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK;
								System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(message,c248b8ff0fbedeb79792d771494026bce,buttons,System.Windows.Forms.MessageBoxIcon.Exclamation);
								return;
							}
						}
					}
					catch ( System.Exception error )
					{
						// Any exception from the steps above is shown in full in a plain message
						// box instead of closing the form.
						System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(error.ToString());
					}
				}
				else
				{
					cb7ca99747b91f2ee45b369c0c20f66de++;
					ShowStep(cb7ca99747b91f2ee45b369c0c20f66de);
				}
			}
		}

		/// <summary>
		/// While a job thread exists, Back only warns the user and does not go back. The thread is
		/// paused while the message is open and resumed afterwards only if it is still alive.
		/// </summary>
		private void BackButton_Click(object sender, System.EventArgs e)
		{
			if ( cc8e7aa2c361939bb1d09b92058b60e42 != null )
			{
				if ( cc8e7aa2c361939bb1d09b92058b60e42 != null && cc8e7aa2c361939bb1d09b92058b60e42.IsAlive )
					cc8e7aa2c361939bb1d09b92058b60e42.Suspend();
				string message = ResourceStrings.Get(2757);
				System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OK;
				System.Windows.Forms.MessageBox.Show(message,c248b8ff0fbedeb79792d771494026bce,buttons,System.Windows.Forms.MessageBoxIcon.Exclamation);
				if ( cc8e7aa2c361939bb1d09b92058b60e42 != null && cc8e7aa2c361939bb1d09b92058b60e42.IsAlive )
					cc8e7aa2c361939bb1d09b92058b60e42.Resume();
			}
			else
			{
				string message = ResourceStrings.Get(2939);
				System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.YesNo;
				System.Windows.Forms.DialogResult answer = System.Windows.Forms.MessageBox.Show(message,c248b8ff0fbedeb79792d771494026bce,buttons,System.Windows.Forms.MessageBoxIcon.Question);
				if ( answer == System.Windows.Forms.DialogResult.Yes )
				{
					// Going back one step happens only after the user confirms.
					cb7ca99747b91f2ee45b369c0c20f66de--;
					ShowStep(cb7ca99747b91f2ee45b369c0c20f66de);
				}
			}
		}

		private void HelpLink_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(ResourceStrings.Get(3034));
			Process.Start(startInfo);
		}

		/// <summary>
		/// Builds a one-level tree with the machine name as root and one folder node holding a
		/// single placeholder child. The placeholder probably stands in for the folder's contents
		/// until the folder is expanded.
		/// </summary>
		private void BuildSourceTree()
		{
			c677e3de71c0906e589213ee840819825 = new System.Windows.Forms.TreeNode(Environment.MachineName,0,0) { Name = Environment.MachineName };
			System.Windows.Forms.TreeNode folderNode;
			// GetCheckedFiles cuts each name at its last backslash, so the folder's name ends with one.
			System.Windows.Forms.TreeNode nodBelow2 = new System.Windows.Forms.TreeNode { Text = c4a1676559f600053bda44b26555092f4.Text, Name = c4a1676559f600053bda44b26555092f4.Text + @"\", Tag = c4a1676559f600053bda44b26555092f4.Text, ImageIndex = 2, SelectedImageIndex = 2 };
			folderNode = nodBelow2; folderNode.Text = c4a1676559f600053bda44b26555092f4.Text;
			System.Windows.Forms.TreeNode nodBelow3 = folderNode.Nodes.Add(ResourceStrings.Get(3137));
			c677e3de71c0906e589213ee840819825.Nodes.Add(folderNode);
			// The tree is shown through Invoke because this method can run off the UI thread.
			// Invoke blocks until the form has shown the tree.
			this.Invoke ( new MethodInvoker(ShowSourceTree));
		}

	}
}
