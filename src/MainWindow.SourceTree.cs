/*
 * Builds the list of checked files or folders from the source tree and handles the window's
 * lifetime and events. GetCheckedFiles walks the tree depth-first. It turns each checked node's
 * chain of names into a path and keeps it or drops it by its file attributes. It fills a
 * caller-supplied list of node tags in the same order as the returned paths. Dropping a single
 * folder on the tree saves it as the last used directory and reloads the tree. Once the window is
 * first shown, it loads account info and the tree, then adds a server certificate validation
 * handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace ZalleNex
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Récupère la liste des fichiers cochés dans un arbre récursif. Le chemin relatif (sans le dernier dossier dans lequel se trouve le fichier) est inséré dans la liste mise en
        /// paramètre.
        /// </summary>
        /// <param name="treeNodeCollection">Nœud parent dont on veut récupérer la liste des enfants cochés.</param>
        /// <param name="relativePath">Liste des chemins relatifs à remplir.</param>
        /// <returns>Liste des fichiers cochés.</returns>
        private List<string> GetCheckedFiles(TreeNodeCollection treeNodeCollection, List<String> relativePath)
        {
            List<string> listOfFiles = new List<string>();

            if (treeNodeCollection != null)
            {
                foreach (TreeNode treeNode in treeNodeCollection)
                {
                    // Unchecked nodes add nothing themselves, but their children are still
                    // searched by the recursive call below.
                    if (treeNode.Checked)
                    {
                        try
                        {
                            List<string> path = new List<string>();
                            path.Clear();
                            path.Add(treeNode.Name);
                            TreeNode parentNode = treeNode.Parent;

                            // Remonte l'arbo
                            while (parentNode != null)
                            {
                                path.Add(parentNode.Name);
                                parentNode = parentNode.Parent;
                            }

                            string relativePathString = string.Empty;

                            // Walks from the root down, because the parent chain was collected
                            // leaf first.
                            for (int i = path.Count - 1; i >= 0; i--)
                            {
                                string node = path[i];
                                try
                                {
                                    // Keeps only the text before the last backslash, so
                                    // "C:\Data\a.txt" becomes "C:\Data". A name without a
                                    // backslash makes LastIndexOf return -1, so Substring throws,
                                    // and the empty catch keeps the name whole.
                                    node = node.Substring(0, node.LastIndexOf("\\"));
                                }
                                catch { }

                                relativePathString += node;

                                if (i != 0)
                                    relativePathString += @"\";
                            }

                            var splitPath = System.Environment.MachineName + @"\";
                            // Strips every occurrence of the machine name followed by a backslash
                            // from the joined path.
                            relativePathString = relativePathString.Replace(splitPath, "");

                            var pathFile = relativePathString;

                            if (pathFile != null)
                            {
                                // Throws for a path that does not exist; the outer catch then
                                // skips this node only, and its children are still searched.
                                FileAttributes pathFileAttribute = File.GetAttributes(pathFile);

                                // With filesMode set, only non-directories are kept; otherwise
                                // only directories are kept, with a trailing backslash.
                                if (filesMode)
                                {
                                    // Il est inutile d'insérer les dossiers.
                                    if ((pathFileAttribute & FileAttributes.Directory) != FileAttributes.Directory)
                                    {
                                        listOfFiles.Add(pathFile);
                                        // Adding the tag right after the path keeps relativePath
                                        // aligned index by index with the returned list.
                                        relativePath.Add(treeNode.Tag.ToString());
                                    }
                                }
                                else
                                {
                                    // Cas reservé à l'option d'insertion de sous-dossiers
                                    if (pathFileAttribute.ToString().IndexOf("Directory") != -1 || (pathFileAttribute == FileAttributes.Directory))
                                    {
                                        listOfFiles.Add(pathFile + @"\");
                                        relativePath.Add(treeNode.Tag.ToString());
                                    }
                                }
                            }
                        }
                        catch { }
                    }

                    // Recursion shares the same relativePath list, so tags from the subtree land
                    // in the same depth-first order as their paths.
                    listOfFiles.AddRange(GetCheckedFiles(treeNode.Nodes, relativePath));
                }
            }

            return listOfFiles;
        }

        /// <summary>
        /// Désinstalle toutes les ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not from the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void MainWindow_Load(object sender, EventArgs e)
        {
        }

        private void SourceTree_DragDrop(object sender, DragEventArgs e)
        {
            string[] paths = (string[])e.Data.GetData(DataFormats.FileDrop, false);

            // Zero or several dropped items are refused with a message; exactly one path is
            // needed.
            if (paths.Length != 1)
            {
                MessageBox.Show(this, Text_Items.error_only_one_folder);
            }
            else
            {
                // Trim removes surrounding whitespace before the path is stored and the tree is
                // rebuilt.
                Properties.Settings.Default.last_used_directory = paths[0].Trim();
                LoadTreeView();
            }
        }

        private void SourceTree_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Copy is only the cursor effect shown to the user; the drop itself happens in
                // SourceTree_DragDrop.
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        public static void AddServerCertificateValidation()
        {
            // The handler is appended to the static, process-wide callback, so each call adds it
            // once more.
            ServicePointManager.ServerCertificateValidationCallback += ValidateServerCertificate;
        }

        private void MainWindow_Shown(object sender, EventArgs e)
        {
            // Account info and the tree load before the language menu opens, and the certificate
            // handler is added last.
            GetAccountInfo();
            LoadTreeView();
            languageDropDownButton.ShowDropDown();

            AddServerCertificateValidation();
        }
    }
}
