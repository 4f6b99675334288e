// Stand-in for ClearCanvas.Dicom.DicomDirectory (ClearCanvas DICOM library), written from the project's callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ClearCanvas.Dicom
{
    /// <summary>
    /// A DICOMDIR: PATIENT / STUDY / SERIES / IMAGE directory records, loaded from a file (following the record
    /// offsets) or built with AddFile, and saved as a Part-10 file with the offsets filled in.
    /// </summary>
    public class DicomDirectory : IDisposable
    {
        internal const uint DirectoryRecordSequence = 0x00041220;
        private const uint FileSetId = 0x00041130;
        private const uint FirstRootRecordOffset = 0x00041200;
        private const uint LastRootRecordOffset = 0x00041202;
        private const uint FileSetConsistencyFlag = 0x00041212;
        private const uint NextRecordOffset = 0x00041400;
        private const uint RecordInUseFlag = 0x00041410;
        private const uint LowerLevelRecordOffset = 0x00041420;
        private const uint TransferSyntaxUid = 0x00020010;
        private const uint SourceApplicationEntityTitle = 0x00020016;
        private const string MediaStorageDirectoryStorageUid = "1.2.840.10008.1.3.10";

        private static readonly uint[] _patientKeys = { DicomTags.PatientsName, DicomTags.PatientId, DicomTags.PatientsBirthDate, DicomTags.PatientsSex };
        private static readonly uint[] _studyKeys = { DicomTags.StudyDate, DicomTags.StudyTime, DicomTags.StudyDescription, DicomTags.StudyInstanceUid, DicomTags.StudyId, DicomTags.AccessionNumber };
        private static readonly uint[] _seriesKeys = { DicomTags.Modality, DicomTags.SeriesInstanceUid, DicomTags.SeriesNumber, DicomTags.SeriesDate, DicomTags.SeriesTime, DicomTags.SeriesDescription };
        private static readonly uint[] _imageKeys = { DicomTags.InstanceNumber };

        private readonly string _aeTitle;
        private readonly List<DirectoryRecordSequenceItem> _rootRecords = new List<DirectoryRecordSequenceItem>();
        private string _sopInstanceUid = DicomUid.Generate();

        public DicomDirectory(string aeTitle)
        {
            _aeTitle = aeTitle;
        }

        public IEnumerable<DirectoryRecordSequenceItem> RootDirectoryRecordCollection => _rootRecords;

        public void Load(string path)
        {
            var file = new DicomFile(path);
            file.Load();
            if (file.MetaInfo[DicomTags.MediaStorageSopClassUid].GetString(0, string.Empty) != MediaStorageDirectoryStorageUid)
            {
                throw new DicomException(path + " is not a DICOMDIR.");
            }

            var records = (file.DataSet[DirectoryRecordSequence] as DicomAttributeSQ)?.Items.OfType<DirectoryRecordSequenceItem>().ToList()
                ?? new List<DirectoryRecordSequenceItem>();
            var byOffset = records.ToDictionary(r => r.Offset);
            _rootRecords.Clear();
            _rootRecords.AddRange(Chain(byOffset, Offset(file.DataSet, FirstRootRecordOffset)));
            foreach (var record in records)
            {
                record.LowerLevelRecords.AddRange(Chain(byOffset, Offset(record, LowerLevelRecordOffset)));
            }

            _sopInstanceUid = file.MetaInfo[DicomTags.MediaStorageSopInstanceUid].GetString(0, _sopInstanceUid);
        }

        /// <summary>
        /// Adds the file under its patient, study and series records (made when missing).
        /// <paramref name="optionalDicomDirFileLocation"/> is the file's path in the file set, "\" between folders.
        /// </summary>
        public void AddFile(DicomFile file, string optionalDicomDirFileLocation)
        {
            var dataSet = file.DataSet;
            foreach (var required in new[] { DicomTags.StudyInstanceUid, DicomTags.SeriesInstanceUid, DicomTags.SopInstanceUid })
            {
                if (string.IsNullOrEmpty(dataSet[required].GetString(0, null)))
                {
                    throw new DicomException(string.Format("{0} has no {1}.", file.Filename, dataSet[required].Tag.VariableName));
                }
            }

            var patient = FindOrAdd(_rootRecords, "PATIENT", dataSet, _patientKeys, DicomTags.PatientId, DicomTags.PatientsName);
            var study = FindOrAdd(patient.LowerLevelRecords, "STUDY", dataSet, _studyKeys, DicomTags.StudyInstanceUid);
            var series = FindOrAdd(study.LowerLevelRecords, "SERIES", dataSet, _seriesKeys, DicomTags.SeriesInstanceUid);

            var sopInstanceUid = dataSet[DicomTags.SopInstanceUid].GetString(0, string.Empty);
            if (series.LowerLevelRecords.Any(r => r[DicomTags.ReferencedSopInstanceUidInFile].GetString(0, null) == sopInstanceUid))
            {
                return;
            }

            var image = NewRecord(series.LowerLevelRecords, "IMAGE", dataSet, _imageKeys);
            var location = optionalDicomDirFileLocation ?? Path.GetFileName(file.Filename) ?? string.Empty;
            image[DicomTags.ReferencedFileId].Values = location.Split('\\');
            image[DicomTags.ReferencedSopClassUidInFile].SetStringValue(file.SopClass.Uid);
            image[DicomTags.ReferencedSopInstanceUidInFile].SetStringValue(sopInstanceUid);
            image[DicomTags.ReferencedTransferSyntaxUidInFile].SetStringValue(file.TransferSyntax.UidString);
        }

        public void Save(string path)
        {
            var file = new DicomFile();
            file.MetaInfo[DicomTags.MediaStorageSopClassUid].SetStringValue(MediaStorageDirectoryStorageUid);
            file.MetaInfo[DicomTags.MediaStorageSopInstanceUid].SetStringValue(_sopInstanceUid);
            file.MetaInfo[TransferSyntaxUid].SetStringValue(TransferSyntax.ExplicitVrLittleEndianUid);
            file.MetaInfo[SourceApplicationEntityTitle].SetStringValue(_aeTitle);
            file.DataSet[FileSetId].SetEmptyValue();
            file.DataSet[FileSetConsistencyFlag].Values = new ushort[] { 0 };

            var records = new List<DirectoryRecordSequenceItem>();
            Flatten(_rootRecords, records);
            file.DataSet[DirectoryRecordSequence].Values = records.ToArray();

            // Offsets depend on where records land in the file; their own values have a fixed size,
            // so a first write places the records and the second writes the offsets.
            var stream = new MemoryStream();
            for (int pass = 0; pass < 2; pass++)
            {
                SetOffset(file.DataSet, FirstRootRecordOffset, _rootRecords.FirstOrDefault());
                SetOffset(file.DataSet, LastRootRecordOffset, _rootRecords.LastOrDefault());
                SetLinks(_rootRecords);
                stream = new MemoryStream();
                file.Save(stream, DicomWriteOptions.Default);
            }

            // Unlike the ClearCanvas library, which uses the path as given, this stub turns "\"
            // into "/" in the path where "/" separates folders.
            File.WriteAllBytes(DicomFile.LocalPath(path), stream.ToArray());
        }

        public void Dispose()
        {
            _rootRecords.Clear();
        }

        private static DirectoryRecordSequenceItem FindOrAdd(List<DirectoryRecordSequenceItem> records, string type,
            DicomAttributeCollection dataSet, uint[] keys, params uint[] identity)
        {
            return records.FirstOrDefault(r => identity.All(t => r[t].ToString() == dataSet[t].ToString()))
                ?? NewRecord(records, type, dataSet, keys);
        }

        private static DirectoryRecordSequenceItem NewRecord(List<DirectoryRecordSequenceItem> records, string type,
            DicomAttributeCollection dataSet, uint[] keys)
        {
            var record = new DirectoryRecordSequenceItem();
            record[DicomTags.DirectoryRecordType].SetStringValue(type);
            record[RecordInUseFlag].Values = new ushort[] { 0xFFFF };
            if (dataSet.Contains(DicomTags.SpecificCharacterSet))
            {
                record.Add(dataSet[DicomTags.SpecificCharacterSet].Copy());
            }

            foreach (var key in keys)
            {
                record.Add(dataSet[key].Copy());
            }

            records.Add(record);
            return record;
        }

        private static void Flatten(List<DirectoryRecordSequenceItem> records, List<DirectoryRecordSequenceItem> all)
        {
            foreach (var record in records)
            {
                all.Add(record);
                Flatten(record.LowerLevelRecords, all);
            }
        }

        private static void SetLinks(List<DirectoryRecordSequenceItem> records)
        {
            for (int i = 0; i < records.Count; i++)
            {
                SetOffset(records[i], NextRecordOffset, i + 1 < records.Count ? records[i + 1] : null);
                SetOffset(records[i], LowerLevelRecordOffset, records[i].LowerLevelRecords.FirstOrDefault());
                SetLinks(records[i].LowerLevelRecords);
            }
        }

        private static void SetOffset(DicomAttributeCollection collection, uint tag, DicomSequenceItem target)
        {
            collection[tag].Values = new[] { target == null ? 0u : (uint)target.Offset };
        }

        private static uint Offset(DicomAttributeCollection collection, uint tag)
        {
            var values = collection[tag].Values as uint[];
            return values != null && values.Length > 0 ? values[0] : 0;
        }

        private static IEnumerable<DirectoryRecordSequenceItem> Chain(Dictionary<long, DirectoryRecordSequenceItem> records, uint offset)
        {
            var seen = new HashSet<uint>();
            DirectoryRecordSequenceItem record;
            while (offset != 0 && seen.Add(offset) && records.TryGetValue(offset, out record))
            {
                yield return record;
                offset = Offset(record, NextRecordOffset);
            }
        }
    }
}
