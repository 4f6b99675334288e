using ClearCanvas.Dicom;
using ClearCanvas.Dicom.Utilities.Anonymization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace JALRAVIO.Dicom.Modify
{
    /// <summary>
    /// Wraps the ClearCanvas DicomAnonymizer around one profile of Item elements. Setup runs once
    /// per instance, and the profile defaults are cached per Specific Character Set value. Dispose
    /// does nothing, so the temp folder stays until DeleteTempFiles_ is called.
    /// </summary>
    public class ClearCanvasAnony : IDisposable
    {
        /// <summary>
        /// Default output folder under the temp path. EditPatientData and AnonymizeData_ replace it
        /// when given a non-empty outDir.
        /// </summary>
        private string _outDir = string.Format("{0}\\AnonyTemp", Path.GetTempPath());
        private string _descriptionKeywordsFile = string.Format("{0}\\DescriptionKeywords.xml",
            Path.GetDirectoryName(typeof(ClearCanvasAnony).Assembly.GetModules()[0].FullyQualifiedName));

        /// <summary>
        /// anonymizer
        /// </summary>        
        private DicomAnonymizer _ccAnony;

        /// <summary>
        /// all kind of data from ClearCanvas anonymizer
        /// </summary>
        private StudyData _studyData = new StudyData();

        /// <summary>
        /// all kind of data from ClearCanvas anonymizer
        /// </summary>
        private SeriesData _seriesData = new SeriesData();

        /// <summary>
        /// anonymize profile
        /// </summary>
        private XmlNode _profile = null;

        /// <summary>
        /// mapping data from DcmServer to ClearCanvas
        /// </summary>
        private List<anonyData> _anonyDataMap = new List<anonyData>();

        /// <summary>
        /// contains necessary data of processed file
        /// </summary>
        private List<InstanceInfo> _outFiles = new List<InstanceInfo>();

        /// <summary>
        /// Strings that get encoded into dicom by the anonymizer, that may
        /// use different character sets.
        /// </summary>
        private List<String> _stringsToEncode = new List<String>();

        /// <summary>
        /// the private DICOM tag value that need to be saved
        /// </summary>
        private List<DicomTagValue> _retainedDicomTagValueList = new List<DicomTagValue>();

        /// <summary>
        /// A list of keywords that identify which study/series descriptions can retain their original value while anonymizing
        /// </summary>
        private List<string> _descriptionKeywords = new List<string>();

        /// <summary>
        /// VRs that may encode stuff into a DICOM tag that might not work with the
        /// original specific character set, but is representable by unicode
        /// </summary>
        public static DicomVr[] VRsToEncode = { DicomVr.SHvr, DicomVr.LOvr, DicomVr.STvr, DicomVr.LTvr, DicomVr.UTvr, DicomVr.PNvr };

        /// <summary>
        /// Whether retain private tags in the file when anonymize
        /// </summary>
        private bool _retainPrivateTags = false;

        /// <summary>
        /// the DICOM tags that keep their original values when anonymizing for Dalrilio
        /// </summary>
        private static List<uint> _retainedDalrilioDicomTags = new List<uint>();

        /// <summary>
        /// retained tag values of the profile per specific character set
        /// </summary>
        private Dictionary<string, List<DicomTagValue>> RetainedTagsMap = new Dictionary<string, List<DicomTagValue>>();

        /// <summary>
        /// tags that already known must be reserved
        /// </summary>
        static ClearCanvasAnony()
        {
            // Static list, filled once and shared by every instance. Entries given as raw numbers
            // are tag values in group-element form and are used as written.
            _retainedDalrilioDicomTags.Add(DicomTags.PatientsSex);
            _retainedDalrilioDicomTags.Add(0x00101010);
            _retainedDalrilioDicomTags.Add(0x001021B0);
            _retainedDalrilioDicomTags.Add(DicomTags.StudyId);
            _retainedDalrilioDicomTags.Add(0x00080090);
            _retainedDalrilioDicomTags.Add(0x00080080);
            _retainedDalrilioDicomTags.Add(DicomTags.SeriesNumber);
        }

        /// <summary>
        /// Setup relationships
        /// </summary>
        private void SetupMapping(XmlNode anony)
        {
            _anonyDataMap.Clear();
            XmlDocument doc = new XmlDocument();
            // The node is reparsed into its own document so the "Profile/..." paths resolve from a
            // document root, whatever node was passed in.
            doc.LoadXml(anony.OuterXml);
            var tmpNode = doc.SelectSingleNode("Profile/RetainPrivateTags");
            if (tmpNode != null)
            {
                // GetNamedItem returns null when the attribute is absent, so a RetainPrivateTags
                // element without a value attribute throws here.
                string retainPrivateTagsValue = tmpNode.Attributes.GetNamedItem("value").Value;
                if (!string.IsNullOrEmpty(retainPrivateTagsValue))
                {
                    if (retainPrivateTagsValue.Equals("Yes", StringComparison.InvariantCultureIgnoreCase) ||
                        retainPrivateTagsValue.Equals("True", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Nothing sets this back to false, so once a profile turns it on, it stays
                        // on for the instance.
                        _retainPrivateTags = true;
                    }
                }
            }

            XmlNodeList items = doc.SelectNodes("Profile/Item");
            foreach (XmlNode node in items)
            {
                anonyData data = new anonyData();
                XmlAttributeCollection atts = node.Attributes;
                // Each Item must carry Group, Element, Name and Default; a missing one throws
                // NullReferenceException. PreSetupProfile skips such items instead.
                data.group = atts.GetNamedItem("Group").Value;
                data.element = atts.GetNamedItem("Element").Value;
                data.name = atts.GetNamedItem("Name").Value;
                data.value = atts.GetNamedItem("Default").Value;
                _anonyDataMap.Add(data);
            }
        }

        /// <summary>
        /// Set ClearCanvas anonymizer required data
        /// </summary>
        private void SetStudySeriesInfo()
        {
            // Tags the profile does not list become "". An empty study or series description makes
            // RetainDescriptions keep the keyword-reduced original instead.
            _studyData.AccessionNumber = GetMappingValue(DicomTags.AccessionNumber);
            _studyData.StudyDateRaw = GetMappingValue(DicomTags.StudyDate);
            _studyData.StudyDescription = GetMappingValue(DicomTags.StudyDescription);
            _studyData.StudyId = GetMappingValue(DicomTags.StudyId);
            _studyData.PatientsNameRaw = GetMappingValue(DicomTags.PatientsName);
            _studyData.PatientId = GetMappingValue(DicomTags.PatientId);
            _studyData.PatientsBirthDateRaw = GetMappingValue(DicomTags.PatientsBirthDate);
            _studyData.PatientsSex = GetMappingValue(DicomTags.PatientsSex);

            _seriesData.ProtocolName = GetMappingValue(DicomTags.ProtocolName);
            _seriesData.SeriesDescription = GetMappingValue(DicomTags.SeriesDescription);
            _seriesData.SeriesNumber = GetMappingValue(DicomTags.SeriesNumber);
        }

        /// <summary>
        /// Get relationship value by input tag
        /// </summary>
        /// <param name="tag">tag value</param>
        /// <returns>corresponding value</returns>
        private string GetMappingValue(uint tag)
        {
            // Returns "" when no profile item matches, and the first matching item wins if a tag
            // is listed twice. The comparison is in hex, so "0010"/"0020" matches group 0x10,
            // element 0x20.
            string value = "";
            foreach (var item in _anonyDataMap)
            {
                if (DicomTagDictionary.GetDicomTag(tag).Group == Convert.ToUInt32(item.group, 16) &&
                    DicomTagDictionary.GetDicomTag(tag).Element == Convert.ToUInt32(item.element, 16))
                {
                    return item.value;
                }
            }
            return value;
        }

        public void Dispose()
        {
        }

        public void DeleteTempFiles_()
        {
            // Removes the folder and everything in it; Directory.Delete throws if the folder does
            // not exist.
            Directory.Delete(_outDir, true);
        }

        public string Profile
        {
            set
            {
                // Setting the profile twice throws. Invalid XML throws from LoadXml before
                // _profile is assigned, so a later valid value is still accepted.
                if (_profile != null)
                {
                    throw new ApplicationException("Profile is already set. It's never allowed to reset it.");
                }
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(value);
                _profile = doc;
                Globals.Logger.Debug("Setup profile: " + value);
            }
        }

        private bool _hasSetupProfile = false;

        public void EditPatientData(string outDir, FileInfo[] dcmFiles, XmlNode edit)
        {
            Globals.Logger.Debug("Enter EditPatientData...");
            Globals.Logger.Debug("Edit patient data with profile: " + edit.OuterXml);

            // An empty outDir keeps the temp-folder default. A null outDir replaces it, and
            // CreateDirectory then throws ArgumentNullException.
            if (outDir != "")
            {
                this._outDir = outDir;
            }
            Directory.CreateDirectory(this._outDir);

            // No anonymizer runs here. Each file only gets the profile defaults for its charset,
            // and then the charset is updated.
            foreach (var fileInfo in dcmFiles)
            {
                this._retainedDicomTagValueList.Clear();
                var dcmFile = new ClearCanvas.Dicom.DicomFile(fileInfo.FullName);
                dcmFile.Load();

                // The edit profile is taken from the first file of the first call only. Later
                // calls on the same instance ignore their edit argument.
                if (!this._hasSetupProfile)
                {
                    _profile = edit;
                    SetupMapping(_profile);
                    this._hasSetupProfile = true;
                }
                if (!RetainedTagsMap.ContainsKey(dcmFile.DataSet.SpecificCharacterSet))
                {
                    RetainedTagsMap[dcmFile.DataSet.SpecificCharacterSet] = PreSetupProfile(dcmFile.DataSet.SpecificCharacterSet);
                }

                this.SetRetainedDicomTagValuesInAnonymizedFile(dcmFile);
                this.UpdateSpecificCharacterSet(dcmFile);

                // Output files are named by SOP Instance UID, so two inputs sharing one UID
                // overwrite each other.
                dcmFile.Save(this._outDir + "\\" + (string)dcmFile.DataSet[DicomTags.SopInstanceUid]);
            }
        }

        public MemoryStream EditData(Stream fileStream)
        {
            DicomFile file = new DicomFile();
            file.Load(fileStream);
            EditData(file);
            MemoryStream memoryStream = new MemoryStream();
            // Returns null when saving fails. On success the stream is rewound so callers read
            // from the start.
            if (!file.Save(memoryStream, DicomWriteOptions.Default))
            {
                Globals.Logger.Error("Could not save file");
                return null;
            }
            memoryStream.Seek(0, SeekOrigin.Begin);

            return memoryStream;
        }

        public void EditData(DicomFile dcmFile)
        {
            try
            {
                this._retainedDicomTagValueList.Clear();
                if (!this._hasSetupProfile)
                {
                    this.SetupProfile();
                    this._hasSetupProfile = true;
                    // Clearing on first setup discards any charset entries cached before the
                    // profile was loaded.
                    RetainedTagsMap.Clear();
                }
                // Must encode private tags that retain their original values with the correct charset
                if (!RetainedTagsMap.ContainsKey(dcmFile.DataSet.SpecificCharacterSet))
                {
                    RetainedTagsMap.Add(dcmFile.DataSet.SpecificCharacterSet, PreSetupProfile(dcmFile.DataSet.SpecificCharacterSet));
                }
                this.SetRetainedDicomTagValuesInAnonymizedFile(dcmFile);
                this.UpdateSpecificCharacterSet(dcmFile);
            }
            catch (Exception ex)
            {
                Globals.Logger.Error(string.Format("Could not edit: {0}", ex));
                throw;
            }
        }

        public List<InstanceInfo> GetAnonymizedFileInfo()
        {
            return this._outFiles;
        }

        /// <summary>
        /// Setup ClearCanvas anonymizer
        /// </summary>
        private void SetupProfile()
        {
            if (_profile != null)
            {
                ReadDescriptionKeywordsFromFile();
                SetupMapping(_profile);
                SetStudySeriesInfo();
                _ccAnony = new DicomAnonymizer();
                _ccAnony.StudyDataPrototype = _studyData;
                _ccAnony.SeriesDataPrototype = _seriesData;
                _ccAnony.ValidationOptions = ValidationOptions.RelaxAllChecks;
            }
            else
            {
                Globals.Logger.Error("A null Anonymization Profile passed in");
                return;
            }
        }

        /// <summary>
        /// Set specific anonymize adding anonymizing data in the DicomFile
        /// </summary>
        /// <param name="dcmFile">dicom file</param>
        public void AnonymizeData(DicomFile dcmFile)
        {
            Globals.Logger.Debug("Enter AnonymizeData...");
            // Setup happens once per instance. Later calls reuse the mapping, keywords and
            // anonymizer.
            if (!this._hasSetupProfile)
            {
                this.SetupProfile();
                this._hasSetupProfile = true;
            }
            // The profile defaults are pre-encoded once per Specific Character Set value and
            // cached, so files sharing a charset reuse one list.
            if (!RetainedTagsMap.ContainsKey(dcmFile.DataSet.SpecificCharacterSet))
            {
                RetainedTagsMap.Add(dcmFile.DataSet.SpecificCharacterSet, PreSetupProfile(dcmFile.DataSet.SpecificCharacterSet));
            }

            // Clearing drops values from the previous file. Every capture below must happen after
            // this and before Anonymize, which changes the data set in place.
            this._retainedDicomTagValueList.Clear();
            if (_retainPrivateTags)
            {
                GetPrivateDicomTagValues(dcmFile);
            }
            else
            {
                //save whitelisted private data
                GetWhitelistedPrivateTagValues(dcmFile);
            }

            // Descriptions, dates and times are captured here, before the anonymizer overwrites
            // them, and are written back after it.
            this.RetainDescriptions(dcmFile);
            this.AdjustedDateTimes(dcmFile);

            try
            {
                // The anonymizer is built here only when SetupProfile did not build it, as when no
                // profile was set. It then uses whatever study and series prototypes the instance
                // currently holds.
                if (this._ccAnony == null)
                {
                    this._ccAnony = new DicomAnonymizer();
                    this._ccAnony.StudyDataPrototype = this._studyData;
                    this._ccAnony.SeriesDataPrototype = this._seriesData;
                    this._ccAnony.ValidationOptions = ValidationOptions.RelaxAllChecks;
                }
                this._ccAnony.Anonymize(dcmFile);
                // Anonymize writes profile strings that may not fit the declared charset. The
                // Specific Character Set is therefore updated straight after it, before the
                // retained values go back.
                this.UpdateSpecificCharacterSet(dcmFile);
            }
            catch (DicomAnonymizerException dex)
            {
                Globals.Logger.Error(string.Format("Could not anonymize: {0}", dex));
                throw;
            }
            catch (Exception ex)
            {
                Globals.Logger.Error(string.Format("Could not anonymize: {0}", ex));
                throw;
            }

            // Retained values are written back only after anonymization. EditTagsPostAnon then
            // runs last, so a profile item with a non-empty Default overrides both the anonymizer
            // and the retained values for any tag still present.
            SetRetainedDicomTagValuesInAnonymizedFile(dcmFile);
            //some special process
            EditTagsPostAnon(dcmFile);
        }

        public void AnonymizeDataForDalrilio(DicomFile dcmFile)
        {
            Globals.Logger.Debug("Enter AnonymizeDataForDalrilio...");
            // Copies are taken before AnonymizeData changes the data set in place. Because they
            // are restored after everything else, these tags override the profile defaults as
            // well.
            List<DicomAttribute> dicomAttributes = new List<DicomAttribute>();
            foreach (uint i in _retainedDalrilioDicomTags)
            {
                dicomAttributes.Add(dcmFile.DataSet[i].Copy());
            }

            AnonymizeData(dcmFile);

            foreach (DicomAttribute dicomAttribute in dicomAttributes)
            {
                // A tag with no original value is not restored and keeps whatever anonymization
                // left.
                if (dicomAttribute.Values != null)
                {
                    dcmFile.DataSet[dicomAttribute.Tag].Values = dicomAttribute.Values;
                }
            }
        }

        public MemoryStream AnonymizeData(Stream fileStream)
        {
            DicomFile file = new DicomFile();
            file.Load(fileStream);
            AnonymizeData(file);
            MemoryStream memoryStream = new MemoryStream();
            // Returns null when saving fails. On success the stream is rewound so callers read
            // from the start.
            if (!file.Save(memoryStream, DicomWriteOptions.Default))
            {
                Globals.Logger.Error("Could not save file");
                return null;
            }
            memoryStream.Seek(0, SeekOrigin.Begin);

            return memoryStream;
        }

        /// <summary>
        /// Anonymize the given dicom files and save them into the output directory.
        /// </summary>
        /// <param name="outDir">output directory</param>
        /// <param name="dcmFiles">dicom files</param>
        /// <param name="anony">anonymize profile</param>
        public void AnonymizeData_(string outDir, FileInfo[] dcmFiles, XmlNode anony)
        {
            // A null array logs and returns; an empty array processes nothing.
            if (dcmFiles == null)
            {
                Globals.Logger.Error("No valid .dcm files found");
                return;
            }
            //check output directory
            if (outDir != "")
            {
                _outDir = outDir;
            }
            Directory.CreateDirectory(_outDir);

            //Setup
            this._studyData = new StudyData();
            // The prototypes are rebuilt from the anony argument on every call.
            this._seriesData = new SeriesData();
            SetupMapping(anony);
            SetStudySeriesInfo();

            foreach (var fileInfo in dcmFiles)
            {
                var dcmFile = new ClearCanvas.Dicom.DicomFile(fileInfo.FullName);
                dcmFile.Load();
                AnonymizeData(dcmFile);
                dcmFile.Save(_outDir + "\\" + (string)dcmFile.DataSet[DicomTags.SopInstanceUid]);

                //construct out file data
                InstanceInfo ii = new InstanceInfo();
                ii.filePath = dcmFile.Filename;
                ii.sopClassUID = dcmFile.SopClass.Uid;
                ii.transferSyntax = dcmFile.TransferSyntax.UidString;
                ii.sopInstanceUID = dcmFile.DataSet[DicomTags.SopInstanceUid].GetString(0, "");
                // _outFiles grows across calls and is never cleared; GetAnonymizedFileInfo returns
                // this same list.
                this._outFiles.Add(ii);
            }

            return;
        }

        /// <summary>
        /// Get private DICOM tag values to be retained after execution of DicomAnonymizer
        /// </summary>
        /// <param name="dicomFile">dicom file</param>
        private void GetPrivateDicomTagValues(DicomFile dicomFile)
        {
            // Making sure the tag values are written with the original values, using the original character set
            foreach (DicomAttribute dicomAttribute in dicomFile.DataSet)
            {
                // Every private attribute is captured with its values as loaded, to be written
                // back after anonymization.
                if (dicomAttribute.Tag.IsPrivate)
                {
                    DicomTagValue dicomTagValue = new DicomTagValue();
                    dicomTagValue.tag = dicomAttribute.Tag;
                    dicomTagValue.value = dicomAttribute.Values;
                    this._retainedDicomTagValueList.Add(dicomTagValue);
                }
            }
        }

        /// <summary>
        /// Get whitelisted private DICOM tag values to be retained after execution of DicomAnonymizer
        /// </summary>
        /// <param name="dicomFile">dicom file</param>
        private void GetWhitelistedPrivateTagValues(DicomFile dicomFile)
        {
            foreach (var item in _anonyDataMap)
            {
                ushort group = Convert.ToUInt16(item.group, 16);
                ushort element = Convert.ToUInt16(item.element, 16);

                var tag = DicomTag.GetTagValue(group, element);
                // Only profile items that name a private tag present in the file are kept. Their
                // original values are captured before Anonymize runs.
                if (dicomFile.DataSet.Contains(tag) && dicomFile.DataSet[tag].Tag.IsPrivate)
                {
                    var dicomAttribute = dicomFile.DataSet[tag];
                    DicomTagValue dicomTagValue = new DicomTagValue();
                    dicomTagValue.tag = dicomAttribute.Tag;
                    dicomTagValue.value = dicomAttribute.Values;
                    this._retainedDicomTagValueList.Add(dicomTagValue);
                }
            }
        }

        /// <summary>
        /// Edit some tags after ClearCanvas anonymizer execution.
        /// Some tags need to be edited with special setting.
        /// </summary>
        /// <param name="dicomFile">Dicom file</param>
        private void EditTagsPostAnon(DicomFile dicomFile)
        {
            //Some tags need to be edited with some special value
            foreach (var item in _anonyDataMap)
            {
                ushort group = Convert.ToUInt16(item.group, 16);
                ushort element = Convert.ToUInt16(item.element, 16);

                var tag = DicomTag.GetTagValue(group, element);
                //need not rewrite retained tag data
                if (dicomFile.DataSet.Contains(tag) && !string.IsNullOrEmpty(item.value))
                {
                    try
                    {
                        dicomFile.DataSet[DicomTag.GetTagValue(group, element)].SetStringValue(item.value);
                    }
                    catch (Exception ex)
                    {
                        Globals.Logger.Error(string.Format("Skipping: group{0}/element{1}: {2}, error: {3}", item.group, item.element, item.name, ex));
                    }
                }
            }
        }

        /// <summary>
        /// Add Description to retainedDicomTagValueList if it should be retained while anonymizing
        /// </summary>
        private void RetainDescriptions(DicomFile dicomFile)
        {
            var description = string.Empty;

            // STUDY DESCRIPTION RETENTION
            // If the profile provides no study description, retain the keywords of the original one using _descriptionKeywords
            if (string.IsNullOrEmpty(this._studyData.StudyDescription))
            {
                description = dicomFile.DataSet[DicomTags.StudyDescription].GetString(0, "");
                DicomTagValue studyDescriptionValue = new DicomTagValue();
                studyDescriptionValue.tag = dicomFile.DataSet[DicomTags.StudyDescription].Tag;
                studyDescriptionValue.value = GetDescriptionHelper(description, _descriptionKeywords);
                this._retainedDicomTagValueList.Add(studyDescriptionValue);
            }

            // SERIES DESCRIPTION RETENTION
            // If the profile provides no series description, retain the keywords of the original one using _descriptionKeywords
            if (string.IsNullOrEmpty(this._seriesData.SeriesDescription))
            {
                description = dicomFile.DataSet[DicomTags.SeriesDescription].GetString(0, "");
                DicomTagValue SeriesDescriptionValue = new DicomTagValue();
                SeriesDescriptionValue.tag = dicomFile.DataSet[DicomTags.SeriesDescription].Tag;
                SeriesDescriptionValue.value = GetDescriptionHelper(description, _descriptionKeywords);
                this._retainedDicomTagValueList.Add(SeriesDescriptionValue);
            }

            // Protocol Name
            description = dicomFile.DataSet[DicomTags.ProtocolName].GetString(0, "");
            // Protocol Name and Body Part Examined are always reduced to keywords, whatever the
            // profile says. A non-empty profile default for them is still written later.
            DicomTagValue protocolNameValue = new DicomTagValue();
            protocolNameValue.tag = dicomFile.DataSet[DicomTags.ProtocolName].Tag;
            protocolNameValue.value = GetDescriptionHelper(description, _descriptionKeywords);
            this._retainedDicomTagValueList.Add(protocolNameValue);

            // Body Part Examined
            description = dicomFile.DataSet[DicomTags.BodyPartExamined].GetString(0, "");
            DicomTagValue bodyPartExaminedValue = new DicomTagValue();
            bodyPartExaminedValue.tag = dicomFile.DataSet[DicomTags.BodyPartExamined].Tag;
            bodyPartExaminedValue.value = GetDescriptionHelper(description, _descriptionKeywords);
            this._retainedDicomTagValueList.Add(bodyPartExaminedValue);
        }

        /// <summary>
        /// Find match keywords in description and add them to retained return 
        /// </summary>
        /// <param name="description">string to search in</param>
        /// <param name="keywords">search terms</param>
        /// <returns>list of matched keywords</returns>
        public static string GetDescriptionHelper(string description, List<string> keywords)
        {
            // Example: "CT CHEST W CONTRAST" with the keywords CHEST, HEAD, CONTRAST gives "CHEST
            // CONTRAST ", in keyword-list order with a trailing space. Matching is by substring
            // and ignores case. No match, or no keywords, gives "", and a null description throws.
            var retainedTags = string.Empty;
            foreach (var keyWord in keywords)
            {
                if (description.IndexOf(keyWord, StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
                    retainedTags += keyWord + " ";
                }
            }
            return retainedTags;
        }

        public void AdjustedDateTimes(DicomFile dicomFile)
        {
            //0008,0020 StudyDate             Study Date  会被修改
            //0008,0021 SeriesDate            Series Date  会被修改
            //0008,0022 AcquisitionDate       Acquisition Date  会被修改
            //0008,0023 ContentDate           Image Date  会被修改
            //0008,0032 AcquisitionTime       Acquisition Time  不会被修改
            //0008,0033 ContentTime           Image Time  不会被修改

            ushort group = Convert.ToUInt16("0008", 16);
            // The four dates are replaced with the local machine date as yyyyMMdd. The two times
            // are captured with their original strings so they survive the anonymizer.
            ushort element = Convert.ToUInt16("0020", 16);
            DicomTagValue studyDateValue = new DicomTagValue();
            studyDateValue.tag = dicomFile.DataSet[DicomTag.GetTagValue(group, element)].Tag;
            studyDateValue.value = DateTime.Now.ToString("yyyyMMdd"); //本机系统日期
            this._retainedDicomTagValueList.Add(studyDateValue);

            element = Convert.ToUInt16("0021", 16);
            DicomTagValue seriesDateValue = new DicomTagValue();
            seriesDateValue.tag = dicomFile.DataSet[DicomTag.GetTagValue(group, element)].Tag;
            seriesDateValue.value = DateTime.Now.ToString("yyyyMMdd"); //本机系统日期
            this._retainedDicomTagValueList.Add(seriesDateValue);

            element = Convert.ToUInt16("0022", 16);
            DicomTagValue acquisitionDateValue = new DicomTagValue();
            acquisitionDateValue.tag = dicomFile.DataSet[DicomTag.GetTagValue(group, element)].Tag;
            acquisitionDateValue.value = DateTime.Now.ToString("yyyyMMdd"); //本机系统日期
            this._retainedDicomTagValueList.Add(acquisitionDateValue);

            element = Convert.ToUInt16("0023", 16);
            DicomTagValue contentDateValue = new DicomTagValue();
            contentDateValue.tag = dicomFile.DataSet[DicomTag.GetTagValue(group, element)].Tag;
            contentDateValue.value = DateTime.Now.ToString("yyyyMMdd"); //本机系统日期
            this._retainedDicomTagValueList.Add(contentDateValue);

            element = Convert.ToUInt16("0032", 16);
            DicomTagValue acquisitionTimeValue = new DicomTagValue();
            acquisitionTimeValue.tag = dicomFile.DataSet[DicomTag.GetTagValue(group, element)].Tag;
            acquisitionTimeValue.value = dicomFile.DataSet[DicomTag.GetTagValue(group, element)].GetString(0, "");
            this._retainedDicomTagValueList.Add(acquisitionTimeValue);

            element = Convert.ToUInt16("0033", 16);
            DicomTagValue contentTimeValue = new DicomTagValue();
            contentTimeValue.tag = dicomFile.DataSet[DicomTag.GetTagValue(group, element)].Tag;
            contentTimeValue.value = dicomFile.DataSet[DicomTag.GetTagValue(group, element)].GetString(0, "");
            this._retainedDicomTagValueList.Add(contentTimeValue);
        }

        /// <summary>
        /// Set some specific DICOM tag values in the anonymized dicom file.
        /// </summary>
        /// <param name="dicomFile">The anonymized dicomFile</param>
        public void SetRetainedDicomTagValuesInAnonymizedFile(DicomFile dicomFile)
        {
            // The profile defaults for this file's character set are appended after the values
            // captured earlier, and entries are written in list order. So for a tag listed twice,
            // the profile default is written last and replaces a captured original or a
            // keyword-reduced description.
            if (RetainedTagsMap.ContainsKey(dicomFile.DataSet.SpecificCharacterSet))
            {
                _retainedDicomTagValueList.AddRange(RetainedTagsMap[dicomFile.DataSet.SpecificCharacterSet]);
            }
            foreach (DicomTagValue dicomTagValue in this._retainedDicomTagValueList)
            {
                var attTemp = dicomTagValue.tag.CreateDicomAttribute();
                dicomFile.DataSet[dicomTagValue.tag] = attTemp.Copy();
                //the anonymized old attribute being overwritten still exists in memory
                //The following code will set the Dirty property bit to true, to make sure 
                // new attribute is written to output file
                dicomFile.DataSet[dicomTagValue.tag].Values = dicomTagValue.value;
            }
        }

        /// <summary>
        /// Read in the description keywords from Xml file while 
        /// creates a global list of string _descriptionKeywords
        /// </summary>
        private void ReadDescriptionKeywordsFromFile()
        {
            try
            {
                var doc = new XmlDocument();
                // The file sits beside the assembly's main module. Any failure is logged at Info
                // level and leaves whatever was added before it, without removing duplicates.
                doc.Load(this._descriptionKeywordsFile);
                //Populate the descriptionKeywords array with the values in the xml file _descriptionKeywordsFile
                foreach (var line in XElement.Parse(doc.DocumentElement.OuterXml).Elements("Item").Select(x => (string)x.Attribute("value")).ToList())
                {
                    // Pieces are not trimmed, so "CHEST, HEAD" yields " HEAD" with its leading
                    // space, while the empty pieces from ",," are dropped. An Item without a value
                    // attribute throws and ends loading.
                    foreach (var word in line.Split(','))
                    {
                        if (!string.IsNullOrEmpty(word))
                        {
                            this._descriptionKeywords.Add(word);
                        }
                    }
                }
                //remove any duplicates
                this._descriptionKeywords = this._descriptionKeywords.Distinct().ToList();
            }
            catch (Exception e)
            {
                Globals.Logger.Info(string.Format("Unable to parse xml file containing study/series description keywords because of exception: {0}", e.Message));
            }
        }

        /// <summary>
        /// Setup profile as required
        /// </summary>
        /// <param name="specificCharacterSetSpecified">Expected character set</param>
        /// <remarks>
        /// Decodes the original characters (if required) and stores in _stringsToEncode
        /// which can be encoded with the correct character set when writing out the dicom file.
        ///
        /// The other option is to specify encoding rules in the profile, but this wouldn't work
        /// for both ShiftJIS and KS_X_1001, e.g.
        /// </remarks>
        private List<DicomTagValue> PreSetupProfile(string specificCharacterSetSpecified)
        {
            List<DicomTagValue> retainedDicomTagValueList = new List<DicomTagValue>();
            Globals.Logger.Debug("Enter PreSetupProfile...");
            Globals.Logger.Debug("Setup profile. The original specific character set is " + specificCharacterSetSpecified);

            if (_profile != null)
            {
                _stringsToEncode.Clear();

                foreach (XmlElement element in _profile.SelectNodes("/Profile/Item"))
                {
                    var nameAtt = element.Attributes["Name"];
                    var groupAtt = element.Attributes["Group"];
                    var elemAtt = element.Attributes["Element"];
                    var defaultAtt = element.Attributes["Default"];
                    var oldValAtt = element.Attributes["OldValue"]; //Just data from the profile for help in determining whether to retain the tag's value

                    // An item missing, or empty in, any of Name, Group, Element or Default is
                    // skipped. An empty Default therefore never produces a retained value here.
                    if (nameAtt == null || string.IsNullOrEmpty(nameAtt.Value) ||
                        groupAtt == null || string.IsNullOrEmpty(groupAtt.Value) ||
                        elemAtt == null || string.IsNullOrEmpty(elemAtt.Value) ||
                        defaultAtt == null || string.IsNullOrEmpty(defaultAtt.Value))
                    {
                        continue;
                    }

                    // An item whose OldValue equals its Default is left out, since writing it
                    // would change nothing. A missing OldValue always counts as a change.
                    if (oldValAtt == null || oldValAtt.Value == null || defaultAtt.Value != oldValAtt.Value)
                    {
                        // Group and element are hex text: "0010" and "0020" become 0x0010 and
                        // 0x0020. Text above FFFF throws OverflowException.
                        var dicomTag = DicomTagDictionary.GetDicomTag(Convert.ToUInt16(groupAtt.Value, 16), Convert.ToUInt16(elemAtt.Value, 16));

                        // Non-text VRs keep the raw Default string. Only the VRs in VRsToEncode
                        // are converted for the target character set.
                        if (!VRsToEncode.Contains(dicomTag.VR))
                        {
                            retainedDicomTagValueList.Add(new DicomTagValue { tag = dicomTag, value = defaultAtt.Value });
                            continue;
                        }

                        // Raw defaults are kept so UpdateSpecificCharacterSet can work out which
                        // repertoires they need. The list is rebuilt on every call, but it holds
                        // the same profile strings each time.
                        _stringsToEncode.Add(defaultAtt.Value);
                        var encodedValue = SpecificCharacterSetParserForAnonymization.Unparse(specificCharacterSetSpecified, defaultAtt.Value);

                        retainedDicomTagValueList.Add(new DicomTagValue { tag = dicomTag, value = encodedValue });
                    }
                }

                Globals.Logger.Debug(string.Format("Anonymized study with profile: {0}", _profile.InnerText));
            }
            return retainedDicomTagValueList;
        }

        /// <summary>
        /// Update the character set based on the global strings in _stringsToEncode (which will be encoded with the correct character set when writing the dicom file out).
        /// </summary>
        /// <remarks>
        /// If you set a string with a different character set than the one in the file for DICOM tags (which is what DicomAnonymizer.Anonymize(file)  does), then you need to call this
        /// after that so the charset remains correct.
        /// </remarks>
        private void UpdateSpecificCharacterSet(DicomFile file)
        {
            // With no text-VR defaults, the Specific Character Set tag is left as it is.
            if (_stringsToEncode.Count == 0)
            {
                return;
            }
            string newCharacterSet = GetSpecificCharacterSet(_stringsToEncode, file.DataSet.SpecificCharacterSet);
            Globals.Logger.Debug("Set new specific character set: " + newCharacterSet);

            file.DataSet[DicomTags.SpecificCharacterSet].SetStringValue(newCharacterSet);
        }

        /// <summary>
        /// Get an appropriate specific character set for this file given the strings you want to encode in
        /// it and the specific character set in the dicom file
        /// </summary>
        /// <param name="stringsToEncode">Strings that should be encoded into the file with UTF-8</param>
        /// <param name="specificCharsetInDicom">The specific character set specified by the Dicom file for header tags (those loaded and not changed by the anonymizer)</param>
        public static string GetSpecificCharacterSet(List<String> stringsToEncode, String specificCharsetInDicom)
        {
            // When none of the strings needs an extra repertoire, the file's own value is returned
            // unchanged.
            string newCharacterSet = specificCharsetInDicom;

            List<String> newCharsets = new List<string>();

            // Get the charsets we MUST encode these strings with if we want to encode them with UTF-8
            foreach (String s in stringsToEncode)
            {
                if (!String.IsNullOrEmpty(s))
                {
                    List<String> newCharsetsTmp = null;
                    SpecificCharacterSetParserForAnonymization.Unparse(newCharacterSet, s, out newCharsetsTmp);
                    if (newCharsetsTmp != null && newCharsetsTmp.Count > 0)
                    {
                        newCharsets.AddRange(newCharsetsTmp);
                    }
                }
            }

            // If the strings we want to encode require a different specific character set
            if (newCharsets.Count > 0)
            {
                // Add the required codes to the original character set so as to append the new ones
                List<String> existingCharsets = new List<string>(newCharacterSet.Split('\\'));
                // New repertoires are appended after the existing ones in the order reported,
                // skipping any already listed. Example: "ISO_IR 100" plus a required "ISO 2022 IR
                // 87" gives "ISO_IR 100\ISO 2022 IR 87" before renaming.
                foreach (String s in newCharsets)
                {
                    if (!existingCharsets.Contains(s))
                    {
                        existingCharsets.Add(s);

                        //Ideally, the specific character set Code Element should have the lengths match the Value Length of the
                        //Value Field of the related attribute
                        newCharacterSet = String.Format("{0}\\{1}", newCharacterSet, s);
                    }
                }

                // If it needs to use a non-extensible encoding scheme, just use that encoding scheme.
                // This is a bug that would be fixed if we used a dicom parser which could handle encoding
                // with non-base charsets with :all" charsets. We then wouldn't have to deal with this here.
                foreach (String charset in Globals.MultiByteCharsetsWithoutCodeExtensions)
                {
                    // If any listed charset appears in
                    // Globals.MultiByteCharsetsWithoutCodeExtensions, that one alone is returned
                    // and every other repertoire is dropped. The first match in that global list
                    // wins.
                    if (existingCharsets.Contains(charset))
                    {
                        newCharacterSet = charset;
                        return newCharacterSet;
                    }
                }

                // Fix the charsets names and re-order them since ClearCanvas re-orders them incorrectly and generates invalid names

                // If there are multiple charsets, order them and fix the names (or else clearcanvas reorders them and they become invalid names)
                if (existingCharsets.Count > 1)
                {
                    // Store the strings we cannot reorder from the outset (use an index in the hopes that that is the same in both the
                    // dicom and ClearCanvas.
                    Dictionary<string, int> cannotReorderMap = new Dictionary<string, int>();
                    // Each non-empty entry without "2022" is recorded by its first index. An
                    // original value naming the same term twice makes Add throw ArgumentException.
                    foreach (string s in existingCharsets)
                    {
                        int indexInList = existingCharsets.IndexOf(s);
                        if (!String.IsNullOrEmpty(s) && !s.Contains("2022"))
                        {
                            cannotReorderMap.Add(s, indexInList);
                        }
                    }

                    // ClearCanvas changes the names of charsets to invalid ones and puts them in order - that's the read part
                    if (cannotReorderMap.Count > 0)
                    {
                        foreach (KeyValuePair<string, int> keyValuePair in cannotReorderMap)
                        {
                            // Only entries containing "ISO_IR " are renamed; for example, "ISO_IR
                            // 100" becomes "ISO 2022 IR 100". An entry lacking it stops the loop,
                            // and entries not yet visited keep their names.
                            if (keyValuePair.Key.Contains("ISO_IR "))
                            {
                                String name = "ISO 2022 IR " + keyValuePair.Key.Substring("ISO_IR ".Length);
                                existingCharsets[keyValuePair.Value] = name;
                            }
                            else
                            {
                                Globals.Logger.Error("Expected value ISO_IR not found in non-extensible charset: " + keyValuePair.Key + ". Stopping charset fix.");
                                break;
                            }
                        }
                    }

                    // Reorder them according to https://dicom.innolitics.com/ciods/breast-tomosynthesis-image/general-image/00082000
                    newCharacterSet = "";
                    // With "ISO_IR 100" first, the result is "ISO 2022 IR 100\ISO 2022 IR 87".
                    // With an empty original value, the list is "" then "ISO 2022 IR 87". The
                    // empty first entry leaves newCharacterSet empty, so the second entry is
                    // treated as first and gets a leading backslash: "\ISO 2022 IR 87".
                    foreach (String charsetString in existingCharsets)
                    {
                        // If this is the first character set, we have to use the values defined in
                        // Table C.12.1-4 Defined Terms for Specific Character Set, beginning with a specific
                        // character set and are those where both code extension techniques are specified
                        if (String.IsNullOrEmpty(newCharacterSet) || existingCharsets.IndexOf(charsetString) == 0)
                        {
                            String cs = charsetString;
                            // Underscores become spaces only for the comparison; the term that is
                            // written keeps its own spelling.
                            cs = cs.Replace("_", " ");

                            if (String.Equals(cs, "ISO 2022 IR 13", StringComparison.InvariantCultureIgnoreCase)
                                || String.Equals(cs, "ISO 2022 IR 87", StringComparison.InvariantCultureIgnoreCase)
                                || String.Equals(cs, "ISO 2022 IR 149", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // These defined terms require a \ in front.
                                newCharacterSet = String.Format("\\{0}", charsetString);
                            }
                            else
                            {
                                newCharacterSet = charsetString;
                            }
                        }
                        else
                        {
                            // When the character set is not the first one listed, i.e. the one written and
                            // listed in tag 0008,0005, We have to use the terms defined in Table C.12.1-3
                            // Code Elements for Repertoires

                            newCharacterSet = String.Format("{0}\\{1}", newCharacterSet, charsetString);
                        }
                    }
                }
            }

            return newCharacterSet;
        }

        // used in AnonymizeData_
        public class InstanceInfo
        {
            /// <summary>
            /// study file path
            /// </summary>
            public string filePath;
            /// <summary>
            /// instance sop class uid
            /// </summary>
            public string sopClassUID;
            /// <summary>
            /// instance transfer syntax
            /// </summary>
            public string transferSyntax;
            /// <summary>
            /// instance sop instance uid
            /// </summary>
            public string sopInstanceUID;
        }

        // used in anonymize
        private class anonyData
        {
            public string group;
            public string element;
            public string name;
            public string value;
        }

        // used in anonymize
        public class DicomTagValue
        {
            /// <summary>
            /// tag value
            /// </summary>
            public ClearCanvas.Dicom.DicomTag tag;
            /// <summary>
            /// tag attribute value
            /// </summary>
            public object value;
        }
    }
}
