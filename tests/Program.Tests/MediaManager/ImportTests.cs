/*
 * Imports generated DICOM files through ImporterWindow and checks the results on a storescp
 * process started per test. The constructor writes the anonymization profiles the importer loads
 * from the VIMS folder and creates the CD/IMAGES folder that TwoImages or a test fills. A typical
 * test scans with the search button, waits for the status text, and then imports. The tests check
 * the tree, the stored files and the recorded HTTP requests. Two tests change static state: the
 * translation flag and the skin name. Each resets it in a finally block so that later window tests
 * see the defaults.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JALRAVIO;
using JALRAVIO.MediaManager.AnonymizationOptions;
using JALRAVIO.MediaManager.MediaManager;
using Program.Tests.Dicom;
using Xunit;

namespace Program.Tests.MediaManager
{
    /// <summary>
    /// Importing a folder of DICOM files into the PACS (dcmtk's storescp) through the importer the host page opens. The
    /// importer reaches the VIMS server (profiles, draft reports) on its fixed HTTP port 80, where the collection's stand-in listens.
    /// </summary>
    [Collection(MediaManagerWindows.Name)]
    public class ImportTests : IDisposable
    {
        /// <summary>
        /// The study UID; series UID is StudyUid.1 and instance n is StudyUid.1.n, as MakeImage
        /// writes them.
        /// </summary>
        private const string StudyUid = "1.2.826.0.1.3680043.10.272.1";

        /// <summary>
        /// An EDIT profile with two user-editable fields, patient name and patient ID. The options
        /// dialog lists these fields.
        /// </summary>
        private const string Profiles = "<Profiles><Profile Name=\"IMPORT_EDIT\" Type=\"EDIT\">" +
            "<Item Group=\"0010\" Element=\"0010\" Name=\"PatientsName\" Default=\"\" SystemGenerated=\"NO\" Nullable=\"NO\" UserEditable=\"YES\"/>" +
            "<Item Group=\"0010\" Element=\"0020\" Name=\"PatientId\" Default=\"\" SystemGenerated=\"NO\" Nullable=\"NO\" UserEditable=\"YES\"/>" +
            "</Profile></Profiles>";

        /// <summary>Import info that names no source folder.</summary>
        private const string NoPathImportInfo = "<ImportInfo ServerIP=\"127.0.0.1\" Source=\"DalrilioVIMS\" AET=\"PACS\" Port=\"104\"/>";

        /// <summary>
        /// A unique folder per test instance; Dispose deletes it with the generated images.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "import-" + Guid.NewGuid().ToString("N"));

        private readonly VimsStandInProcess _vims;

        public ImportTests(MediaManagerWindows windows)
        {
            _vims = windows.Vims;
            // Rewritten for each test, because one test replaces it with an empty profile list.
            File.WriteAllText(Path.Combine(_vims.Folder, "AnonymizationProfiles.xml"), Profiles);
            Directory.CreateDirectory(Path.Combine(_folder, "CD", "IMAGES"));
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void TheFolderScannedOnRefreshAppearsInTheTreeAndImportStoresEveryInstanceInThePacs()
        {
            // storescp picks its own port, and TwoImages writes that port into the import info so
            // the importer stores to it.
            using (StoreScpProcess pacs = new StoreScpProcess())
            using (ImporterWindow importer = new ImporterWindow(TwoImages(pacs.Port)))
            {
                // the Options group's row scales with the form, so the tree keeps the larger part of the panel
                Assert.True(importer.Height("_dicomDirTreeView") > importer.Height("Options"));
                importer.Click("_searchButton");
                importer.WaitForStatus("Scan completed.");
                // Each tree level is indented by two more spaces; the series line counts its
                // instances.
                Assert.Equal(new[]
                {
                    "Source: " + Path.Combine(_folder, "CD"),
                    "  Patient: Doe^John",
                    "    Study: CHEST",
                    "      Series1: CT, 2 instances"
                }, importer.Tree);

                importer.Click("_importButton");
                importer.WaitForStatus("Import completed.");
                // storescp names each file with a modality prefix and the SOP instance UID, so
                // sorting gives instance 1 before instance 2.
                Assert.Equal(new[] { "CT." + StudyUid + ".1.1", "CT." + StudyUid + ".1.2" }, pacs.StoredFiles.Select(Path.GetFileName).OrderBy(name => name));
            }
        }

        [Fact]
        public void EditStudyOnImportStoresThePatientNameEditedInTheOptionsAndDeletesTheStudysDraftReport()
        {
            using (StoreScpProcess pacs = new StoreScpProcess())
            using (ImporterWindow importer = new ImporterWindow(TwoImages(pacs.Port)))
            {
                importer.Click("_searchButton");
                importer.WaitForStatus("Scan completed.");
                // Edit on import must be checked before the options button opens the profile
                // dialog.
                importer.Check("_editStudyOnImportCheckBox");
                importer.Click("_importOptionsButton");
                Form options = importer.WaitForDialog("SingleProfileAnonymizationOptionsForm");
                // The dialog has its own handle, so it is driven through its own Invoke.
                options.Invoke((MethodInvoker)(() =>
                {
                    ListView values = (ListView)options.Controls.Find("_profileListView", true).Single();
                    // The row is found by sub-item 1 holding the field name, not by position.
                    int row = values.Items.Cast<ListViewItem>().Single(item => item.SubItems[1].Text == "PatientsName").Index;
                    // Raising OnAfterLabelEdit through reflection makes the list view treat the
                    // row as edited to Roe^Jane.
                    typeof(ListView).GetMethod("OnAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(values, new object[] { new LabelEditEventArgs(row, "Roe^Jane") });
                    ((Button)options.Controls.Find("_okButton", true).Single()).PerformClick();
                }));
                // The import starts only after the dialog has closed, so the edited value has been
                // taken.
                ImporterWindow.WaitFor(() => options.IsDisposed ? options : null);

                importer.Click("_importButton");
                importer.WaitForStatus("Import completed.");
                // dcmdump prints the PatientName line. The value is the text between the first "["
                // and "]", and both stored instances must carry it.
                Assert.Equal(new[] { "Roe^Jane", "Roe^Jane" }, pacs.StoredFiles.Select(file => ClearCanvasTestFiles.Run("dcmdump", $"-q +P PatientName \"{file}\"").Split('[', ']')[1]));
                // The importer asks the VIMS server to remove the study's draft report.
                Assert.Contains("GET /vital/reportingclient/clientservice.asmx/RemoveSuperDropDownItem?id=draftsave:" + StudyUid, _vims.Requests);
            }
        }

        [Fact]
        public void EditStudyOnImportInATranslatedInterfaceEditsTheStudyAndKeepsItsUids()
        {
            // The private static flag makes Tr return translated text. It is shared by every test,
            // so finally turns it off again.
            FieldInfo translated = typeof(JALRAVIO.Translator).GetField("tweakTranslation", BindingFlags.NonPublic | BindingFlags.Static);
            translated.SetValue(null, true);
            try
            {
                using (StoreScpProcess pacs = new StoreScpProcess())
                using (ImporterWindow importer = new ImporterWindow(TwoImages(pacs.Port)))
                {
                    importer.Click("_searchButton");
                    // Status texts are compared through Tr because the interface shows the
                    // translated strings while the flag is set.
                    importer.WaitForStatus("Scan completed.".Tr());
                    importer.Check("_editStudyOnImportCheckBox");
                    importer.Click("_importButton");
                    importer.WaitForStatus("Import completed.".Tr());
                    // With edit on and no options changed, the stored files keep their SOP
                    // instance UIDs, so the names match the plain import.
                    Assert.Equal(new[] { "CT." + StudyUid + ".1.1", "CT." + StudyUid + ".1.2" }, pacs.StoredFiles.Select(Path.GetFileName).OrderBy(name => name));
                }
            }
            finally
            {
                translated.SetValue(null, false);
            }
        }

        [Fact]
        public void ConfigureAfterTheProfilesFailedToLoadLeavesTheImporterRunning()
        {
            // An empty profile list makes the scan end with errors. Port 104 is written into the
            // import info, but nothing is imported.
            File.WriteAllText(Path.Combine(_vims.Folder, "AnonymizationProfiles.xml"), "<Profiles/>");
            using (ImporterWindow importer = new ImporterWindow(TwoImages(104)))
            {
                importer.Click("_searchButton");
                importer.WaitForStatus("Scan completed with errors.");
                importer.Check("_editStudyOnImportCheckBox");
                Button configure = (Button)importer.Form.Controls.Find("_importOptionsButton", true).Single();
                importer.Form.Invoke((MethodInvoker)(() => configure.PerformClick()));
                // After configure is clicked the status is unchanged, so the importer window is
                // still running.
                Assert.Equal("Scan completed with errors.", importer.Status);
            }
        }

        [Fact]
        public void TheMediaManagerDoesNotClaimToBeSafeForScriptingOrInitializationByAnyPage()
        {
            MediaManagerImpl mediaManager = new MediaManagerImpl();
            Guid iid = typeof(IMediaManager).GUID;
            int supported, enabled;
            // The interface id is the GUID of IMediaManager. The call reports which IObjectSafety
            // options are supported and which are enabled.
            mediaManager.GetInterfaceSafetyOptions(ref iid, out supported, out enabled);
            Assert.Equal(0, enabled);
            // 3 combines the two option bits 1 and 2; a nonzero HRESULT means the request was
            // refused.
            Assert.NotEqual(0, mediaManager.SetInterfaceSafetyOptions(ref iid, 3, 3));
        }

        [Fact]
        public void AFolderWithoutDicomFilesIsScannedIntoASourceWithoutPatients()
        {
            // The only file is plain text, so the scan finds no DICOM data.
            File.WriteAllText(Path.Combine(_folder, "CD", "IMAGES", "README.TXT"), "not DICOM");
            using (ImporterWindow importer = new ImporterWindow(NoPathImportInfo))
            {
                // The import info names no path, so the source folder is typed into the box before
                // scanning.
                importer.Type("_sourceTextBox", Path.Combine(_folder, "CD"));
                importer.Click("_searchButton");
                importer.WaitForStatus("Scan completed.");
                Assert.Equal(new[] { "Source: " + Path.Combine(_folder, "CD") }, importer.Tree);
            }
        }

        [Fact]
        public void TheSolvimexSkinSetByTheHostDarkensTheImporter()
        {
            try
            {
                // The second argument is the skin name the host sets; the test expects dark grey
                // background and light grey text.
                using (ImporterWindow importer = new ImporterWindow(NoPathImportInfo, "solvimex"))
                {
                    Form form = importer.Form;
                    Assert.Equal(new[] { Color.FromArgb(68, 68, 68), Color.FromArgb(214, 214, 214) },
                        (Color[])form.Invoke((Func<Color[]>)(() => new[] { form.BackColor, form.ForeColor })));
                }
            }
            finally
            {
                // the skin is the forms' shared setting: the other window tests keep the default look
                WinFormExtensions.SkinName = null;
            }
        }

        /// <summary>Makes two CT images of one series in the CD folder; returns the import info naming it and the PACS.</summary>
        private string TwoImages(int port)
        {
            // Both images share study and series and differ only in instance number and file name.
            MakeImage("IM1", "1");
            MakeImage("IM2", "2");
            // AET and port point at this test's storescp, and Path at the CD folder that the scan
            // starts from.
            return $"<ImportInfo ServerIP=\"127.0.0.1\" Source=\"DalrilioVIMS\" AET=\"{StoreScpProcess.Aet}\" Port=\"{port}\" Path=\"{Path.Combine(_folder, "CD")}\"/>";
        }

        private void MakeImage(string name, string instance)
        {
            // A minimal CT instance: patient, study and series identifiers plus a 2 by 2
            // MONOCHROME2 image. The image has 16 bits allocated, 12 bits stored and high bit 11,
            // with four OW pixel values.
            string dump = string.Join("\n",
                "(0008,0016) UI [1.2.840.10008.5.1.4.1.1.2]",
                $"(0008,0018) UI [{StudyUid}.1.{instance}]",
                "(0008,0060) CS [CT]",
                "(0008,1030) LO [CHEST]",
                "(0010,0010) PN [Doe^John]",
                "(0010,0020) LO [P1]",
                "(0010,0030) DA [19700101]",
                $"(0020,000d) UI [{StudyUid}]",
                $"(0020,000e) UI [{StudyUid}.1]",
                "(0020,0011) IS [1]",
                $"(0020,0013) IS [{instance}]",
                "(0028,0002) US 1",
                "(0028,0004) CS [MONOCHROME2]",
                "(0028,0010) US 2",
                "(0028,0011) US 2",
                "(0028,0100) US 16",
                "(0028,0101) US 12",
                "(0028,0102) US 11",
                "(0028,0103) US 0",
                "(7fe0,0010) OW 0001\\0002\\0003\\0004");
            // dump2dcm writes into the test folder, and the file is then moved to CD/IMAGES under
            // a name without an extension.
            File.Move(ClearCanvasTestFiles.Dump2Dcm(_folder, name, dump, "-g"), Path.Combine(_folder, "CD", "IMAGES", name));
        }
    }
}
