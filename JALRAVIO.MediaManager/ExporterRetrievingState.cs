/*
 * Copies the selected files into a new folder using FileAccess, then either returns to idle or
 * hands the folder to the burning state. Burning happens only when every file was copied, the
 * target is a CD/DVD drive and IMAPI is available. The running FileAccess is kept so that Cancel
 * can stop it between files.
 */
using System;
using System.Collections.Generic;
using JALRAVIO.Common;
using System.IO;
using System.Windows.Forms;
using JALRAVIO.IMAPIv2Wrapper;

namespace JALRAVIO.MediaManager.MediaManager
{
    class ExporterRetrievingState : ExporterState
    {
        /// <summary>
        /// Does nothing until Execute has stored the retriever, for example after an early failure.
        /// </summary>
        public override void Cancel(MediaExporterPresenter exporter)
        {
            if (_fileAccess != null)
            {
                _fileAccess.Cancel();
            }
        }

        public override bool IsBusy
        {
            get { return true; }
        }

        public override bool SupportCancel
        {
            get { return true; }
        }

        /// <summary>
        /// Base staging folder used when the target is a CD/DVD drive; the burning state deletes
        /// the staged folder once the burn ends.
        /// </summary>
        const string _defaultTargetFolder = @"C:\Temp";

        private FileAccess _fileAccess; 

        /// <summary>
        /// Steps run in order: compute the root folder, get the file list from the presenter, and
        /// create the folder. An empty list or a folder that cannot be created shows a message and
        /// returns to idle before any retriever is stored. After that, the events are wired and
        /// BeginRetrieve returns at once, while the copying continues on its worker.
        /// </summary>
        public void Execute(MediaExporterPresenter exporter, string path)
        {
            string rootDir = GetRootDir(path);


            List<RetrieveFileInfo> fileList = exporter.GetFileList(rootDir);
            if (fileList.Count == 0)
            {
                exporter.State = new ExporterIdleState();
                MessageBox.Show(
                        "There is nothing to export. Please select items to export.".Tr(),
                        "Error".Tr());
                exporter.State = new ExporterIdleState();
                return;
            }
            
            FileAccess retriever = new FileAccess(exporter.IsJapan(), exporter.CreateDicomDir());

            retriever.RootDir = rootDir;
            retriever.Instances = fileList;
            try
            {
                LongDirectory.Create(rootDir);
            }
            catch (Exception e)
            {
                string message = "Failed to create directory:";
                Globals.Log.Error(message + rootDir, e);
                MessageBox.Show(
                        message.Tr() + rootDir,
                        "Error".Tr());
                exporter.State = new ExporterIdleState();
                return;
            }

            _fileAccess = retriever;

            retriever.InstanceCompleted += ((string status, double percentage) =>
                {
                    exporter.UpdateStatus(status, percentage);
                });

            // succeeded is true only when the run was not cancelled, raised no error and counted
            // every instance. In every other case the exporter simply returns to idle.
            retriever.Completed += ((string status, bool succeeded) =>
                {
                    exporter.UpdateStatus(status, 0);
                    if (succeeded && Globals.IsCDRom(path) && ImapiUtil.IsImapiAvailable)
                    {
                        ExporterBurningState burningState = new ExporterBurningState();
                        exporter.State = burningState;
                        burningState.Execute(exporter, path, rootDir);
                    }
                    else
                    {
                        exporter.State = new ExporterIdleState();
                    }
                });

            retriever.BeginRetrieve();
        }

        /// <summary>
        /// For a CD/DVD drive, returns a GUID-named folder under the staging base; the "N" format
        /// gives 32 hex digits with no hyphens. For any other target, returns a timestamped folder
        /// under the chosen path.
        /// </summary>
        private static string GetRootDir(string path)
        {
            string rootDir = string.Empty;
            if (Globals.IsCDRom(path))
            {
                rootDir = LongPath.Combine(_defaultTargetFolder, Guid.NewGuid().ToString("N"));
            }
            else
            {
                rootDir = LongPath.Combine(path, "Dalrilio-" + Globals.GetTimeStamp());
            }
            return rootDir;
        }
    }
}
