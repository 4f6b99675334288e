/*
 * The idle state of the importer's state machine; unlike the busy states, it accepts Refresh and
 * Import. Refresh scans a directory with a DicomDirParser, and Import sends instances to a DICOM
 * server with a StoreScuImp. Each first swaps the form into a busy state that holds the worker, so
 * Cancel can reach it, and the worker's completion handler puts a fresh idle state back. Progress
 * and errors reach the form through event handlers wired before the work starts. When
 * anonymization is on, Import also asks the reporting web service to drop draft reports for the
 * affected studies.
 */
using System;
using Translator;
using JALRAVIO.Common;
using JALRAVIO.Dicom.Modify;
using JALRAVIO.VW.MediaImporter;
using System.Xml;
using ClearCanvas.Dicom.Network.Scu;
using ClearCanvas.Dicom.Utilities.Xml;
using System.Net;
using System.Collections.Generic;

namespace JALRAVIO.MediaManager.MediaManager
{
    internal class ImporterIdleState : ImporterState
    {
        public override bool IsBusy
        {
            get { return false; }
        }

        /// <summary>
        /// A null, empty or nonexistent directory is only logged, and the form stays idle.
        /// </summary>
        public override void Refresh(MediaImporterForm importer, string path, bool scanDicomDirOnly)
        {
            if (string.IsNullOrEmpty(path) || !LongDirectory.Exists(path))
            {
                Globals.Log.ErrorFormat("The input directory {0} is empty or does not exist", path);
                return;
            }

            DicomDirParser dicomDirParser = new DicomDirParser();
            // The busy state is set before the scan starts, so a Cancel issued during the scan
            // reaches this parser.
            importer.SetState(new ImporterRefreshingState(dicomDirParser));

            dicomDirParser.InstanceCompleted += (string instance, string status, double percentage) =>
            {
                importer.SetStatus(status, percentage);
            };

            // Completion shows the final status with a zeroed bar, hands the DICOMDIR to the tree
            // and returns the form to idle. The error handler below only shows a message and
            // changes no state.
            dicomDirParser.Completed += (string dicomDir, string status) =>
            {
                importer.SetStatus(status, 0);
                importer.UpdateDicomDirTree(dicomDir);
                importer.SetState(new ImporterIdleState());
            };

            dicomDirParser.Error += (string message) =>
            {
                importer.ShowErrorMessage(message);
            };

            // "*.*" makes the scan consider every file, whatever its extension.
            dicomDirParser.ScanFileExtension = "*.*";

            dicomDirParser.GetDicomDirFromDicomFiles(path, scanDicomDirOnly);
        }

        public override void Import(MediaImporterForm importer, string instances, string studies, DicomServer dicomServer)
        {
            StoreScuImp storeScu = new StoreScuImp();
            List<string> anonymizedFiles = new List<string>();
            // The flag is read once here, so toggling it mid-import does not affect this run.
            // Draft reports are removed before any instance is sent.
            bool enableAnonymize = importer.EnableAnonymization;
            if (enableAnonymize)
                DeleteDraftReports(studies);
            bool isSetupProfileAnony = true;
            ClearCanvasAnony anony = new ClearCanvasAnony();
            storeScu.Completed += (string status) =>
            {
                importer.SetStatus(status, 0);
                importer.SetState(new ImporterIdleState());
            };

            storeScu.InstanceCompleted += (string instance, string status, double percentage) =>
            {
                importer.SetStatus(status, percentage);
                if (anonymizedFiles.IndexOf(instance) != -1)
                {
                    LongFile.Delete(instance);
                    anonymizedFiles.Remove(instance);
                }
            };

            storeScu.InstanceStarted += (ClearCanvas.Dicom.Network.Scu.StorageInstance instance) =>
            {
                var file = instance.LoadFile();
                if (enableAnonymize)
                {
                    // The profile is loaded into the shared ClearCanvasAnony only when the first
                    // instance starts.
                    if (isSetupProfileAnony)
                    {
                        importer.SetupProfile(anony);
                        isSetupProfileAnony = false;
                    }
                    var xmlDoc = new XmlDocument();
                    // The current profile is re-read for each instance. A Type attribute
                    // containing "edit" in any case selects editing; anything else, including a
                    // missing Type, selects full anonymization.
                    var profileNode = importer.GetCurrentProfile();
                    xmlDoc.AppendChild(xmlDoc.ImportNode(profileNode, true));
                    if (xmlDoc.DocumentElement.GetAttribute("Type").ToLowerInvariant().Contains("edit"))
                    {
                        anony.EditData(file);
                    }
                    else
                        anony.AnonymizeData(file);
                }
            };

            // The busy state goes in before sending, so Cancel reaches this StoreScuImp. Idle is
            // restored by the Completed handler or, if ImportInstances throws, by the catch below.
            importer.SetState(new ImporterImportingState(storeScu));
            try
            {
                storeScu.ImportInstances(instances, dicomServer.Aet, dicomServer.Host, dicomServer.Port);
            }
            catch (Exception ex)
            {
                string errorString = "Bad DICOM encountered - Cancelling.".Tr();
                Globals.Log.Error("Exception caught during instance load: " + ex.Message);
                importer.SetStatus(errorString, 0);
                importer.SetState(new ImporterIdleState());
            }
        }

        /// <summary>
        /// Drafts are deleted for each Study element with a non-empty StudyInstanceUID. A parse
        /// error in the studies XML ends the loop and is only logged, so the import still goes
        /// ahead.
        /// </summary>
        private void DeleteDraftReports(string studies)
        {
            try
            {
                var studiesDoc = new XmlDocument();
                studiesDoc.LoadXml(studies);
                foreach (XmlNode studyNode in studiesDoc.GetElementsByTagName("Study"))
                {
                    var studyInstanceUidAttr = studyNode.Attributes["StudyInstanceUID"];
                    if (studyInstanceUidAttr != null && !String.IsNullOrEmpty(studyInstanceUidAttr.Value))
                    {
                        DeleteDraftReport(studyInstanceUidAttr.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                Globals.Log.Error($"Error orrcurred when deleting draft reports. Error: {ex.Message}");
            }
        }

        /// <summary>
        /// Sends a GET to the reporting client service with the current Windows credentials. A
        /// failed request is logged and swallowed, so the remaining studies are still processed.
        /// </summary>
        private void DeleteDraftReport(string studyInstanceUid)
        {
            if (string.IsNullOrEmpty(studyInstanceUid))
                throw new ArgumentNullException("Study instance UID cannot be empty.", "studyInstanceUid");

            string urlParameter = $"/vital/reportingclient/clientservice.asmx/RemoveSuperDropDownItem?id=draftsave:{studyInstanceUid}";
            var url = CommunicationSettings.Instance.FormatUrl(urlParameter);

            using (var webClient = new System.Net.WebClient())
            {
                webClient.UseDefaultCredentials = true;
                try
                {
                    var response = webClient.DownloadString(url);
                    Globals.Log.Debug($"Delete draft report request returned \"{response}\"");
                }
                catch (Exception ex)
                {
                    Globals.Log.Error($"Error occurred when deleting draft report. Error: {ex.Message}");
                }
            }
        }
    }
}
