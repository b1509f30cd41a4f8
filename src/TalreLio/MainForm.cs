/*
 * Finds .sfv and .md5 checksum files under chosen folders and shows them in two linked lists, the
 * top one listing the checksum files and the bottom one the entries of the selected file. Folders
 * come from the constructor argument or from the add button, and each AddFolder call appends to
 * the shared sfvFiles list before rebinding the top list. Verify hands a snapshot of that list to
 * a background worker. The worker's progress and completion events rebuild both lists, so the
 * grids show counts and hashes as they change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using BrightIdeasSoftware;
using TalreLio.Classes;

namespace TalreLio
{
    /// <summary>
    /// Lists the checksum files of the added folders, and the entries of the selected one.
    /// </summary>
    public class MainForm : Form
    {
        private readonly List<SFVfile> sfvFiles = new List<SFVfile>();
        private readonly ObjectListView sfvList = new ObjectListView { Dock = DockStyle.Top, Height = 200 };
        private readonly ObjectListView subList = new ObjectListView { Dock = DockStyle.Fill };
        private readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };

        public MainForm(string[] folders)
        {
            Text = "TalreLio";
            Width = 800;
            Height = 600;
            // Each aspect getter casts the row object, so these columns work only while the top
            // list is bound to SFVfile objects.
            sfvList.Columns.AddRange(new ColumnHeader[]
            {
                Column("Path", 300, x => ((SFVfile)x).NicePath),
                Column("Found", 80, x => ((SFVfile)x).PercentFound),
                Column("Integrity", 80, x => ((SFVfile)x).PercentIntegrity + "%"),
                Column("Verified", 80, x => ((SFVfile)x).Verified)
            });
            subList.Columns.AddRange(new ColumnHeader[]
            {
                Column("File", 300, x => ((SFVSubFile)x).FileName),
                Column("Exists", 60, x => ((SFVSubFile)x).Exists),
                Column("Hash", 120, x => ((SFVSubFile)x).Hash),
                Column("File hash", 120, x => ((SFVSubFile)x).FileHash),
                Column("Progress", 60, x => ((SFVSubFile)x).Progress)
            });
            sfvList.SelectedIndexChanged += (s, e) =>
            {
                var sfv = (SFVfile)sfvList.SelectedObject;
                // When nothing is selected, the bottom list is bound to an empty list and is
                // cleared.
                subList.SetObjects(sfv == null ? new List<SFVSubFile>() : sfv.SubFiles);
            };
            var addButton = new Button { Text = "Add folder...", AutoSize = true };
            addButton.Click += (s, e) =>
            {
                var dialog = new FolderBrowserDialog();
                if (dialog.ShowDialog(this) == DialogResult.OK) { AddFolder(dialog.SelectedPath); }
            };
            var verifyButton = new Button { Text = "Verify", AutoSize = true };
            verifyButton.Click += (s, e) =>
            {
                // RunWorkerAsync throws if the worker is already running, so a second click during
                // verification is ignored. Passing an array copy means a folder added mid-run
                // changes sfvFiles without breaking the worker's foreach.
                if (!worker.IsBusy) { worker.RunWorkerAsync(sfvFiles.ToArray()); }
            };
            worker.DoWork += (s, e) =>
            {
                // This runs off the UI thread, so it never touches the lists directly. Each
                // callback raises ProgressChanged on the UI thread, which rebuilds the lists
                // there.
                foreach (var sfv in (SFVfile[])e.Argument) { sfv.Verify(() => worker.ReportProgress(0)); }
            };
            worker.ProgressChanged += RefreshLists;
            worker.RunWorkerCompleted += RefreshLists;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { addButton, verifyButton });
            // Docking is laid out from the last control in the collection back to the first, so
            // buttons sit at the top, sfvList below them, and subList fills the rest.
            Controls.AddRange(new Control[] { subList, sfvList, buttons });
            // Directory.GetFiles throws for a folder that does not exist, so a bad argument fails
            // the form's construction.
            foreach (var folder in folders) { AddFolder(folder); }
        }

        /// <summary>
        /// Lists every .sfv and .md5 file in the folder and its subfolders, under its folder
        /// relative to the added one.
        /// </summary>
        public void AddFolder(string folder)
        {
            // Trimming makes the substring below start at the separator, so C:\data\ with
            // C:\data\sub\b.sfv gives \sub, and a file directly in the folder gives an empty
            // string.
            folder = folder.TrimEnd(Path.DirectorySeparatorChar);
            foreach (var path in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
            {
                // Lower-casing lets X.MD5 or A.SFV match as well.
                var extension = Path.GetExtension(path).ToLower();
                if (extension != ".sfv" && extension != ".md5") { continue; }
                sfvFiles.Add(new SFVfile(path, Path.GetDirectoryName(path).Substring(folder.Length)));
            }
            sfvList.SetObjects(sfvFiles);
        }

        private void RefreshLists(object sender, EventArgs e)
        {
            sfvList.BuildList();
            subList.BuildList();
        }

        private static OLVColumn Column(string title, int width, AspectGetterDelegate aspectGetter)
        {
            return new OLVColumn { Text = title, Width = width, AspectGetter = aspectGetter };
        }
    }
}
