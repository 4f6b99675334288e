using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using JALRAVIO.MediaManager.AnonymizationOptions;
using Program.Tests.MediaManager;
using Xunit;
using static Program.Tests.Anonymization.FormDriver;

namespace Program.Tests.Anonymization
{
    /// <summary>
    /// xUnit never runs two tests of one collection at the same time, so the tests that share
    /// MediaManagerWindows open their forms one test after another.
    /// </summary>
    [Collection(MediaManagerWindows.Name)]
    public class AnonymizationOptionsTests : IDisposable
    {
        /// <summary>
        /// An EDIT profile with three items, each with an empty Default. The tests check how these
        /// defaults are filled from OldValues or by an edit.
        /// </summary>
        private const string ImportEdit = "<Profile Name=\"IMPORT_EDIT\" Type=\"EDIT\">" +
            "<Item Group=\"0010\" Element=\"0010\" Name=\"PatientsName\" Default=\"\" SystemGenerated=\"NO\" Nullable=\"NO\" UserEditable=\"YES\" />" +
            "<Item Group=\"0010\" Element=\"0020\" Name=\"PatientId\" Default=\"\" SystemGenerated=\"NO\" Nullable=\"NO\" UserEditable=\"YES\" />" +
            "<Item Group=\"0008\" Element=\"1030\" Name=\"StudyDescription\" Default=\"\" SystemGenerated=\"NO\" Nullable=\"YES\" UserEditable=\"YES\" />" +
            "</Profile>";

        /// <summary>
        /// The attribute names here differ from the item names (PatientName against PatientsName,
        /// PatientID against PatientId), yet the first test finds each value on the matching item.
        /// PatientDOB has no item, so it appears nowhere in the result.
        /// </summary>
        private const string OldValues = "<Profile Name=\"IMPORT_EDIT\" StudyDescription=\"CT HEAD\" PatientName=\"DOE^JOHN\" PatientID=\"12345\" PatientDOB=\"19700101\"/>";

        // the options form writes the local profiles beside the assembly, where the manager reads them
        private static readonly string LocalProfiles =
            Path.Combine(Path.GetDirectoryName(typeof(AnonymizationOptionsImpl).Assembly.Location), "LocalProfiles.xml");

        public AnonymizationOptionsTests()
        {
            // File.Delete does not throw when the file is missing, so this clears a file left by
            // an earlier run without failing on a fresh one.
            File.Delete(LocalProfiles);
        }

        public void Dispose()
        {
            File.Delete(LocalProfiles);
        }

        [Fact]
        public void ServerProfileComesFromTheVimsServerWithTheOldValuesAsItsDefaults()
        {
            using (var server = new VimsStandInProcess())
            {
                // The server folder offers two profiles, so the lookup has to pick IMPORT_EDIT by
                // its name.
                File.WriteAllText(Path.Combine(server.Folder, "AnonymizationProfiles.xml"),
                    "<Profiles><Profile Name=\"ANONYMIZE\" Type=\"ANONYMIZATION\" />" + ImportEdit + "</Profiles>");

                // With true, the profile is asked of the server at this host and port. The lookup
                // at the end of the local-profile test passes false with no host and no port.
                var profile = XElement.Parse(AnonymizationOptionsImpl.GetProfileByName("http", "127.0.0.1", server.Port, "IMPORT_EDIT", OldValues, true));

                Assert.Equal("EDIT", (string)profile.Attribute("Type"));
                // Each item's Default and OldValue are filled in item order: PatientsName gets the
                // old name, PatientId gets 12345, StudyDescription gets CT HEAD.
                Assert.Equal(new[] { "DOE^JOHN", "12345", "CT HEAD" }, profile.Elements("Item").Select(i => (string)i.Attribute("Default")));
                Assert.Equal(new[] { "DOE^JOHN", "12345", "CT HEAD" }, profile.Elements("Item").Select(i => (string)i.Attribute("OldValue")));
                // Exactly one request was made, so the profile list is fetched once and the values
                // are not fetched from the server.
                Assert.Equal(new[] { "GET /vital/anonymization/profiles" }, server.Requests);
            }
        }

        [Fact]
        public void EditProfileReturnsTheEditedProfileOnOkAndTheGivenOneOnCancel()
        {
            // Gives PatientsName a Default and an OldValue, as a profile already has after the
            // server lookup.
            string given = ImportEdit.Replace("Name=\"PatientsName\" Default=\"\"", "Name=\"PatientsName\" Default=\"DOE^JOHN\" OldValue=\"DOE^JOHN\"");

            var edited = XElement.Parse(Run(() => AnonymizationOptionsImpl.EditProfile(given),
                On("SingleProfileAnonymizationOptionsForm", form => { EditValue(form, "PatientsName", "ROE^JANE"); Click(form, "_okButton"); })));
            // Makes the same edit but cancels it; the result is then compared with the given
            // string character for character.
            string cancelled = Run(() => AnonymizationOptionsImpl.EditProfile(given),
                On("SingleProfileAnonymizationOptionsForm", form => { EditValue(form, "PatientsName", "ROE^JANE"); Click(form, "_cancelButton"); }));

            var name = edited.Elements("Item").First();
            Assert.Equal("ROE^JANE", (string)name.Attribute("Default"));
            // The edit changes Default only, while OldValue keeps the value the study had.
            Assert.Equal("DOE^JOHN", (string)name.Attribute("OldValue"));
            // Cancel returns the very string passed in, not the profile written out again.
            Assert.Equal(given, cancelled);
        }

        [Fact]
        public void LocalProfileMadeInTheOptionsFormIsSavedAndFoundAgainByName()
        {
            string chosen = Run(() => AnonymizationOptionsImpl.EditProfile(ImportEdit),
                On("SingleProfileAnonymizationOptionsForm", form =>
                {
                    var selector = Find<ComboBox>(form, "_profileSelector");
                    selector.SelectedIndex = selector.Items.Count - 1; // "New": opens the profile edit form
                }),
                On("ProfileEditForm", form =>
                {
                    Find<TextBox>(form, "_nameBox").Text = "CT";
                    foreach (DataGridViewRow row in Find<DataGridView>(form, "_dicomTagView").Rows)
                    {
                        // Marks exactly the two named rows as selected and unselects all others,
                        // so _addTagBtn adds just those two tags.
                        row.Selected = new[] { "PatientsName", "PatientId" }.Contains(row.Cells[0].Value);
                    }
                    Click(form, "_addTagBtn");
                    // The driver dequeues this step before it runs it. A form that
                    // _addPrivateButton shows modally therefore gets the PrivateTagForm step from
                    // its own message loop, before _okBtn is clicked.
                    Click(form, "_addPrivateButton");
                    Click(form, "_okBtn");
                }),
                On("PrivateTagForm", form =>
                {
                    Find<TextBox>(form, "_nameBox").Text = "VendorName";
                    Find<TextBox>(form, "_groupBox").Text = "0009";
                    Find<TextBox>(form, "_elementBox").Text = "1001";
                    Click(form, "_okButton");
                }),
                On("SingleProfileAnonymizationOptionsForm", form => Click(form, "_okButton")));

            // The name typed as CT comes back as CT_LOCAL.
            Assert.Equal("CT_LOCAL", (string)XElement.Parse(chosen).Attribute("Name"));
            Assert.True(File.Exists(LocalProfiles));
            // Found without a host or port, from the file the options form wrote.
            var found = XElement.Parse(AnonymizationOptionsImpl.GetProfileByName("http", null, 0, "CT_LOCAL", OldValues, false));
            // The profile was made from the EDIT profile ImportEdit, yet the saved one has the
            // type ANONYMIZATION.
            Assert.Equal("ANONYMIZATION", (string)found.Attribute("Type"));
            // Each item is written as group and element, name, [Default], [OldValue], and the
            // lines are sorted, so the order in the file does not matter. For example, PatientId
            // gives "00100020 PatientId [] [12345]". The private tag has no old value, since
            // OldValues has nothing for it.
            Assert.Equal(new[] { "00091001 VendorName [] []", "00100010 PatientsName [] [DOE^JOHN]", "00100020 PatientId [] [12345]" },
                found.Elements("Item").Select(i => $"{i.Attribute("Group")?.Value}{i.Attribute("Element")?.Value} {i.Attribute("Name")?.Value} [{i.Attribute("Default")?.Value}] [{i.Attribute("OldValue")?.Value}]").OrderBy(s => s));
        }

        [Fact]
        public void EditingALocalProfileKeepsItsDefaultsAndSystemGeneratedFlags()
        {
            // A local profile whose only item has a Default and is system generated. Passing it
            // through the edit form unchanged must keep both.
            string local = "<Profile Name=\"CT_LOCAL\" Type=\"EDIT\">" +
                "<Item Group=\"0010\" Element=\"0020\" Name=\"PatientId\" Default=\"ANON-1\" SystemGenerated=\"YES\" Nullable=\"NO\" UserEditable=\"NO\" /></Profile>";

            // Opens the edit form and confirms it with no change, then confirms the options form.
            var item = XElement.Parse(Run(() => AnonymizationOptionsImpl.EditProfile(local),
                On("SingleProfileAnonymizationOptionsForm", form => Click(form, "_editButton")),
                On("ProfileEditForm", form => Click(form, "_okBtn")),
                On("SingleProfileAnonymizationOptionsForm", form => Click(form, "_okButton")))).Element("Item");

            // Joins both values into one string, so a failure shows them side by side.
            Assert.Equal("ANON-1 YES", (string)item.Attribute("Default") + " " + (string)item.Attribute("SystemGenerated"));
        }

        [Fact]
        public void OptionsControlIsNotSafeForUntrustedCallersOrData()
        {
            // Reaches the interface and its methods only by name, through reflection.
            var safety = typeof(AnonymizationOptionsImpl).GetInterface("IObjectSafety");
            var options = new AnonymizationOptionsImpl();
            // Reflection writes out parameters back into this array, so after the call got[1] and
            // got[2] hold the supported and the enabled options.
            var got = new object[] { Guid.Empty, 0, 0 };

            safety.GetMethod("GetInterfaceSafetyOptions").Invoke(options, got);

            // The control reports no enabled options.
            Assert.Equal(0, got[2]);
            // A nonzero HRESULT means the control refuses the request to enable option bit 1.
            Assert.NotEqual(0, safety.GetMethod("SetInterfaceSafetyOptions").Invoke(options, new object[] { Guid.Empty, 1, 1 }));
        }

        // as the list view's in-place edit of a row's value ends
        private static void EditValue(Form form, string field, string value)
        {
            var list = Find<ListView>(form, "_profileListView");
            // Single throws unless exactly one row shows the field name in its second column.
            int row = list.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == field).Index;
            // OnAfterLabelEdit is protected. Calling it raises AfterLabelEdit with the new text
            // for that row, so the form's handler runs with no edit box shown.
            typeof(ListView).GetMethod("OnAfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(list, new object[] { new LabelEditEventArgs(row, value) });
        }
    }
}
