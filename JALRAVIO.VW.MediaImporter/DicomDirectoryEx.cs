using System;
using System.Security;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;

using ClearCanvas.Dicom;
using JALRAVIO.Common;

namespace JALRAVIO.VW.MediaImporter
{
    /// <summary>
    /// Wraps a ClearCanvas DicomDirectory that the caller assigns and this class disposes. It is
    /// either filled file by file through AddFile, or read from an existing DICOMDIR, and
    /// PopulateDicomDir renders it as XML.
    /// </summary>
    public sealed class DicomDirectoryEx : IDisposable
    {
        private bool _alreadyDisposed;
        public string RootDirectory { get; set; }
        public SourceType Source { get; set; }

        private readonly string _directoryRecordTypePatient = "PATIENT";
        private readonly string _directoryRecordTypeStudy = "STUDY";
        private readonly string _directoryRecordTypeSeries = "SERIES";
        private readonly string _directoryRecordTypeImage = "IMAGE";
        private readonly string _directoryRootNode = "DICOMDIR";
        private readonly string _dicomDirFileDirectory = "DICOMDIRDirectory";

        /// <summary>
        /// Maps the numeric location each added file is stored under to the file's path relative to
        /// RootDirectory. GetSequenceItem puts the path back into ReferencedFileId when writing
        /// XML.
        /// </summary>
        private Dictionary<string, string> _dicomDirLocationToPath = new Dictionary<string, string>();

        public DicomDirectory DicomDirectory { get; set; }

        /// <summary>
        /// Supplies the locations "0", "1", "2" and so on. It advances before the file is loaded,
        /// so a file that AddFile then rejects still uses up a number.
        /// </summary>
        private uint _fileIndex;

        /// <summary>
        /// Running byte total of the files AddFile has accepted. It never stays above
        /// Globals.MaximumImportLimit.
        /// </summary>
        private long _totalSize;

        #region Events
        /// <summary>
        /// Returning false stops PopulateDicomDir, which then returns an empty string.
        /// </summary>
        public delegate bool InstanceCompletedHandler(string status, int percentage);
        private event InstanceCompletedHandler _instanceCompleted;

        public event InstanceCompletedHandler InstanceCompleted
        {
            add { _instanceCompleted += value; }
            remove { _instanceCompleted -= value; }
        }
        #endregion

        #region Constructor
        public DicomDirectoryEx()
        {
            RootDirectory = string.Empty;
            Source = SourceType.Unknown;
        }
        #endregion

        #region Public methods
        /// <summary>
        /// A second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (_alreadyDisposed)
            {
                return;
            }

            if (DicomDirectory != null)
            {
                DicomDirectory.Dispose();
            }

            _alreadyDisposed = true;
        }

        /// <summary>
        /// Throws when Source is DicomDir. The file is loaded and its patient checked before its
        /// size is counted, so a file rejected by those steps does not use up any of the size
        /// budget.
        /// </summary>
        public void AddFile(string path, bool verifyPatientId)
        {
            if (Source == SourceType.DicomDir)
            {
                throw new ApplicationException("Tried to add file to DICOMDIR.");
            }

            string dicomDirFileLocation = _fileIndex++.ToString();

            DicomReadOptions options = DicomReadOptions.ReadNonPart10Files | DicomReadOptions.StorePixelDataReferences;
            DicomFile dicomFile = new DicomFile(path);
            dicomFile.Load(options);

            if (verifyPatientId && !VerifyPatientId(dicomFile))
            {
                throw new MultiPatientsIdsInSingleStudyException();
            }

            long fileSize = LongFile.GetFileSize(path);
            // Added first and taken back on overflow. With 49 GB accepted, a 2 GB file gives 51
            // GB, which is over 50 GB, so the total returns to 49 GB and the call throws.
            _totalSize += fileSize;
            if (_totalSize > Globals.MaximumImportLimit)
            {
                _totalSize -= fileSize;
                throw new ExceedMaxiumImportLimit(string.Format("Failed to add file \"{0}\". The total size exceeds {1}.",
                                                                path, Globals.MaximumImportLimitString));                
            }

            // Throws when the path does not contain RootDirectory. In that case the file is never
            // added to DicomDirectory.
            _dicomDirLocationToPath[dicomDirFileLocation] = GetDicomDirFileLocation(path, RootDirectory);


            // Stored under its numeric location, not its real path. The map above restores the
            // path in the XML.
            DicomDirectory.AddFile(dicomFile, dicomDirFileLocation);
        }

        /// <summary>
        /// Loads the instance's file, using ReferencedFileId relative to RootDirectory, and
        /// compares its PatientId with the patient record's. Multiple values are joined with "\",
        /// so they must match in the same order.
        /// </summary>
        private bool VerifyPatientId(DirectoryRecordSequenceItem instanceRecord, DirectoryRecordSequenceItem patientRecord)
        {
            string path = string.Join(@"\", instanceRecord[DicomTags.ReferencedFileId].Values as string[]);
            string absolutePath = LongPath.Combine(RootDirectory, path);

            DicomReadOptions options = DicomReadOptions.ReadNonPart10Files | DicomReadOptions.StorePixelDataReferences;
            DicomFile dicomFile = new DicomFile(absolutePath);
            dicomFile.Load(options);

            string instancePatientId = string.Join(@"\", dicomFile.DataSet[DicomTags.PatientId].Values as string[]);
            string patientPatientId = string.Join(@"\", patientRecord[DicomTags.PatientId].Values as string[]);

            
            return instancePatientId == patientPatientId;
        }

        /// <summary>
        /// False only when a study already in the directory has this file's StudyInstanceUid under
        /// a different PatientId. An unknown study, or an empty directory, passes.
        /// </summary>
        private bool VerifyPatientId(DicomFile dicomFile)
        {
            string studyInstanceUid = string.Join(@"\", dicomFile.DataSet[DicomTags.StudyInstanceUid].Values as string[]);
            string patientId = string.Join(@"\", dicomFile.DataSet[DicomTags.PatientId].Values as string[]);

            foreach (DirectoryRecordSequenceItem patientItem in DicomDirectory.RootDirectoryRecordCollection)
            {
                foreach (DirectoryRecordSequenceItem studyItem in patientItem.LowerLevelDirectoryRecordCollection)
                {
                    string uid = string.Join(@"\", studyItem[DicomTags.StudyInstanceUid].Values as string[]);
                    
                    if (uid == studyInstanceUid)
                    {
                        // found the study, now verify that the patient id matches
                         uid = string.Join(@"\", patientItem[DicomTags.PatientId].Values as string[]);
                         if (patientId != uid)
                         {
                             return false;
                         }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Builds PATIENT/STUDY/SERIES/IMAGE elements from the record tree. Any stop request from a
        /// handler discards the partial document and returns an empty string.
        /// </summary>
        public string PopulateDicomDir(bool verifyPatientId)
        {
            int numberOfInstances = GetNumberOfInstances();
            int processedFiles = 0;

            XmlDocument dirXml = new XmlDocument();

            XmlNode dec = dirXml.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            dirXml.AppendChild(dec);

            XmlElement root = dirXml.CreateElement("", _directoryRootNode, "");
            root.SetAttribute(_dicomDirFileDirectory, RootDirectory);

            foreach (DirectoryRecordSequenceItem patientSequence in DicomDirectory.RootDirectoryRecordCollection)
            {
                XmlElement patient = dirXml.CreateElement("", _directoryRecordTypePatient, "");

                foreach (DirectoryRecordSequenceItem studySequence in patientSequence.LowerLevelDirectoryRecordCollection)
                {
                    XmlElement study = patient.OwnerDocument.CreateElement("", _directoryRecordTypeStudy, "");

                    foreach (DirectoryRecordSequenceItem seriesSequence in studySequence.LowerLevelDirectoryRecordCollection)
                    {
                        XmlElement series = study.OwnerDocument.CreateElement("", _directoryRecordTypeSeries, "");

                        foreach (DirectoryRecordSequenceItem instanceSequence in seriesSequence.LowerLevelDirectoryRecordCollection)
                        {
                            processedFiles++;
                            // The division only runs inside the instance loop, so
                            // numberOfInstances is at least 1 here. Integer math: the 1st of 3
                            // gives 33 and the 3rd gives 100.
                            int percentage = 100 * processedFiles / numberOfInstances;

                            // A mismatched instance gets no IMAGE element but still advances the
                            // percentage.
                            if (verifyPatientId && !VerifyPatientId(instanceSequence, patientSequence))
                            {
                                if (_instanceCompleted != null)
                                {
                                    bool continueProcessing = _instanceCompleted.Invoke("Multiple Patient IDs detected in a single study.", percentage);

                                    if (!continueProcessing)
                                    {
                                        return string.Empty;
                                    }
                                }

                                // With no handler attached, a mismatched instance is skipped
                                // without notice.
                                continue;
                            }

                            XmlElement image = series.OwnerDocument.CreateElement("", _directoryRecordTypeImage, "");
                            GetImage(instanceSequence, ref image);
                            series.AppendChild(image);

                            if (_instanceCompleted != null)
                            {
                                bool continueProcessing = _instanceCompleted.Invoke("Succedded", percentage);

                                if (!continueProcessing)
                                {
                                    return string.Empty;
                                }
                            }
                        }

                        // When the record type does not match, no attributes are set, but the
                        // element is still appended.
                        GetSeries(seriesSequence, ref series);
                        study.AppendChild(series);
                    }

                    GetStudy(studySequence, ref study);
                    patient.AppendChild(study);
                }

                GetPatient(patientSequence, ref patient);
                root.AppendChild(patient);
            }

            dirXml.AppendChild(root);
            return dirXml.InnerXml;
        }

        /// <summary>
        /// Sets the listed attributes only when DirectoryRecordType is PATIENT, compared without
        /// case. Otherwise it leaves the element alone and returns false. Only the dictionary keys
        /// are used.
        /// </summary>
        private bool GetPatient(DicomSequenceItem sequence, ref XmlElement patient)
        {
            IDictionary<uint, object> tags = new Dictionary<uint, object>();

            tags.Add(DicomTags.PatientsName, null);
            tags.Add(DicomTags.PatientId, null);
            tags.Add(DicomTags.PatientsBirthDate, null);
            tags.Add(DicomTags.PatientsSex, null);
            tags.Add(DicomTags.SpecificCharacterSet, null);

            string attribute = sequence[DicomTags.DirectoryRecordType].GetString(0, string.Empty);

            int result = string.Compare(attribute, _directoryRecordTypePatient, StringComparison.OrdinalIgnoreCase);
            if (result != 0)
            {
                return false;
            }

            GetSequenceItem(sequence, tags, ref patient);

            return true;
        }

        private bool GetStudy(DicomSequenceItem sequence, ref XmlElement study)
        {
            IDictionary<uint, object> tags = new Dictionary<uint, object>();

            tags.Add(DicomTags.StudyInstanceUid, null);
            tags.Add(DicomTags.StudyId, null);
            tags.Add(DicomTags.StudyDate, null);
            tags.Add(DicomTags.StudyTime, null);
            tags.Add(DicomTags.AccessionNumber, null);
            tags.Add(DicomTags.StudyDescription, null);

            string attribute = sequence[DicomTags.DirectoryRecordType].GetString(0, string.Empty);

            int result = string.Compare(attribute, _directoryRecordTypeStudy, StringComparison.OrdinalIgnoreCase);
            if (result != 0)
            {
                return false;
            }

            GetSequenceItem(sequence, tags, ref study);

            return true;
        }

        private bool GetSeries(DicomSequenceItem sequence, ref XmlElement series)
        {
            IDictionary<uint, object> tags = new Dictionary<uint, object>();

            tags.Add(DicomTags.SeriesInstanceUid, null);
            tags.Add(DicomTags.Modality, null);
            tags.Add(DicomTags.SeriesDate, null);
            tags.Add(DicomTags.SeriesTime, null);
            tags.Add(DicomTags.SeriesNumber, null);
            tags.Add(DicomTags.SeriesDescription, null);

            string attribute = sequence[DicomTags.DirectoryRecordType].GetString(0, string.Empty);

            int result = string.Compare(attribute, _directoryRecordTypeSeries, StringComparison.OrdinalIgnoreCase);
            if (result != 0)
            {
                return false;
            }

            GetSequenceItem(sequence, tags, ref series);

            return true;
        }

        /// <summary>
        /// Unlike the other levels, this does not check the record type.
        /// </summary>
        private bool GetImage(DicomSequenceItem sequence, ref XmlElement image)
        {
            IDictionary<uint, object> tags = new Dictionary<uint, object>();

            tags.Add(DicomTags.ReferencedFileId, null);
            tags.Add(DicomTags.ReferencedSopClassUidInFile, null);
            tags.Add(DicomTags.ReferencedSopInstanceUidInFile, null);
            tags.Add(DicomTags.ReferencedTransferSyntaxUidInFile, null);
            tags.Add(DicomTags.InstanceNumber, null);

            GetSequenceItem(sequence, tags, ref image);

            return true;
        }

        /// <summary>
        /// Each tag becomes an attribute named after its dictionary variable name, with all its
        /// values joined by "\". StoreScuImp.ParseInstances reads "ReferencedFileId" and
        /// "ReferencedSopInstanceUidInFile" by these names.
        /// </summary>
        private void GetSequenceItem(DicomSequenceItem sequence, IDictionary<uint, object> tags, ref XmlElement node)
        {
            foreach (uint tag in tags.Keys)
            {
                string key = DicomTagDictionary.GetDicomTag(tag).VariableName;

                string value = string.Join(@"\", sequence[tag].Values as string[]);

                // Encode keys to make them safe to include in an XML string (SetAttribute encodes the values)
                key = SecurityElement.Escape(key);

                // Matches only locations assigned by AddFile. Records read from an existing
                // DICOMDIR keep their stored ReferencedFileId.
                if (tag == DicomTags.ReferencedFileId && _dicomDirLocationToPath.ContainsKey(value))
                {
                    value = _dicomDirLocationToPath[value];
                }

                node.SetAttribute(key, value);
            }
        }

        /// <summary>
        /// Returns the location of the given path relative to the DICOMDIR file.
        /// </summary>
        /// <param name="path">The absolute path to the file.</param>
        /// <param name="rootDirectory">The directory containing the DICOMDIR.</param>
        /// <returns></returns>
        private static string GetDicomDirFileLocation(string path, string rootDirectory)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("Path must be specified.", "path");
            }

            if (string.IsNullOrEmpty(rootDirectory))
            {
                throw new ArgumentException("Root directory must be specified.", "rootDirectory");
            }

            // Normalize to platform directory separator characters
            path = path.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            rootDirectory = rootDirectory.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

            // Remove any leading separator characters
            rootDirectory = rootDirectory.TrimStart(new char[] { Path.DirectorySeparatorChar });

            // Finds the first case-insensitive occurrence anywhere in the path, not only as a
            // prefix. On Windows, "C:\media\IMG\1.dcm" with root "C:\media" yields "IMG\1.dcm".
            int index = path.IndexOf(rootDirectory, StringComparison.OrdinalIgnoreCase);
            if (index == -1)
            {
                throw new ApplicationException("Failed to get DICOM file location because the absolute file path does not contain the given root directory.");
            }

            // Trimming the separator after the root keeps the result relative.
            return path.Substring(index + rootDirectory.Length).TrimStart(new char[] { Path.DirectorySeparatorChar });
        }
        /// <summary>
        /// Copies each patient record's SpecificCharacterSet onto its study records before saving.
        /// Series and image records are left as they are.
        /// </summary>
        public static void Save(DicomDirectory dir, string path)
        {
            foreach (DirectoryRecordSequenceItem root in dir.RootDirectoryRecordCollection)
            {
                // Records without this element are saved unchanged.
                if (root.Contains(DicomTags.SpecificCharacterSet))
                {
                    // this should be the patient sequence

                    string value = string.Join(@"\", root[DicomTags.SpecificCharacterSet].Values as string[]);
                    root.SpecificCharacterSet = value;

                    // after setting the patient specific encoding, the library doesn't 
                    // seem to use it anywhere else. So we need to set it manually 

                    foreach (DirectoryRecordSequenceItem study in root.LowerLevelDirectoryRecordCollection)
                    {
                        study.SpecificCharacterSet = value;
                    }
                }
            }

            dir.Save(path);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Walks the same four levels as PopulateDicomDir, so the last instance there reports 100.
        /// </summary>
        private int GetNumberOfInstances()
        {
            int numberOfInstances = 0;
            foreach (DirectoryRecordSequenceItem patientSequence in DicomDirectory.RootDirectoryRecordCollection)
            {
                foreach (DirectoryRecordSequenceItem studySequence in patientSequence.LowerLevelDirectoryRecordCollection)
                {
                    foreach (DirectoryRecordSequenceItem seriesSequence in studySequence.LowerLevelDirectoryRecordCollection)
                    {
                        foreach (DirectoryRecordSequenceItem instanceSequence in seriesSequence.LowerLevelDirectoryRecordCollection)
                        {
                            numberOfInstances++;
                        }
                    }
                }
            }

            return numberOfInstances;
        }
        #endregion

        #region Public types
        public enum SourceType
        {
            Unknown,
            DicomDir,
            DicomFiles
        }
        #endregion
    }
}
