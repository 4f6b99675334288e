using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using JALRAVIO.MediaManager.AnonymizationOptions;

namespace JALRAVIO.MediaManager.MediaManager
{
    /// <summary>
    /// The MediaManager ActiveX object the host page scripts: opens the importer and the staged exporter.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None), Guid("3C1B8A52-6E0F-4D27-9B8E-5A7D2F4C9E61")]
    public class MediaManagerImpl : IMediaManager, IObjectSafety
    {
        public void ImportMedia(string importInfo)
        {
            ShowModal(() =>
            {
                MediaImporterForm importer = new MediaImporterForm();
                importer.SetImportInfo(importInfo);
                return importer;
            });
        }

        public void ExportMedia(string exportInfo)
        {
            // Only logs; the calling script gets no error back.
            Globals.Log.Error("ExportMedia is not supported: " + exportInfo);
        }

        public void SaveReport(string serverIp, string studyUid, string patientName, string institutionName, string patientId,
            string modality, string scanDate, string scanTime, string reportDate, string stduyDescription, string patientDob,
            string examType, string reportPages)
        {
            Globals.Log.ErrorFormat("SaveReport is not supported (study {0} on {1}).", studyUid, serverIp);
        }

        public void SetSkin(string skinName)
        {
            WinFormExtensions.SkinName = skinName;
        }

        public void ExportStagedMedia(string recipe, string cleanupURL, string launchParams)
        {
            ShowModal(() =>
            {
                MediaExporterForm exporter = new MediaExporterForm();
                exporter.SetStagedExportInfo(recipe, cleanupURL, Translator.isJapanese());
                return exporter;
            });
        }

        public int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions)
        {
            Globals.Log.Info("ActiveX: querying interface for initialization and scripting safety");
            // Reports no safety options as supported or enabled, yet still returns S_OK.
            pdwSupportedOptions = 0;
            pdwEnabledOptions = 0;
            return 0;
        }

        public int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {
            // not safe for untrusted callers or data: a page scripts it only where its zone allows unmarked controls
            Globals.Log.Info("ActiveX: refusing to mark interface safe for initialization and scripting");
            // Returns S_OK only when no requested option bit is also enabled, otherwise E_FAIL;
            // mask 1 with enabled 1 fails, mask 1 with enabled 0 succeeds.
            return (dwOptionSetMask & dwEnabledOptions) == 0 ? 0 : unchecked((int)0x80004005);
        }

        /// <summary>
        /// Creates the form and shows it modally in the skin set, on the calling thread if it is an STA thread with a
        /// message loop to come, otherwise on a new STA thread; returns when the form is closed and passes on what the form threw.
        /// </summary>
        private static void ShowModal(Func<Form> createForm)
        {
            ThreadStart show = () =>
            {
                // The form is disposed once its loop or dialog ends.
                using (Form form = createForm())
                {
                    form.UpdateSkin();
                    // With a loop already running on this thread, Application.Run would throw, so
                    // a nested modal loop is used instead.
                    if (Application.MessageLoop)
                    {
                        form.ShowDialog();
                    }
                    else
                    {
                        // the loop's end raises Application.ApplicationExit, on which the exporter has the stager clean up
                        Application.Run(form);
                    }
                }
            };
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                show();
                return;
            }
            // Captured on the worker and rethrown on the caller, since an exception left unhandled
            // on the worker thread would end the process.
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    show();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            // Windows Forms needs an STA thread, and the apartment can only be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Blocks the caller until the form closes, so both paths return only after the dialog
            // is done.
            thread.Join();
            if (error != null)
            {
                throw error;
            }
        }
    }
}
