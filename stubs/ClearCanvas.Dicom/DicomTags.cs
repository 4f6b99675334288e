// Stand-in for ClearCanvas.Dicom.DicomTags (ClearCanvas DICOM library): the tag constants the project's code names.
namespace ClearCanvas.Dicom
{
    /// <summary>
    /// Only the constants shown exist in this stub, whereas ClearCanvas's DicomTags declares one
    /// for every tag of its dictionary, so code naming any other tag will not compile against it.
    /// </summary>
    public static class DicomTags
    {
        public const uint AccessionNumber = 0x00080050;
        public const uint AcquisitionDate = 0x00080022;
        public const uint AcquisitionTime = 0x00080032;
        public const uint AngioFlag = 0x00180025;
        public const uint BodyPartExamined = 0x00180015;
        public const uint ContentDate = 0x00080023;
        public const uint ContentTime = 0x00080033;
        public const uint DateOfSecondaryCapture = 0x00181012;
        public const uint DirectoryRecordType = 0x00041430;
        public const uint EchoNumbers = 0x00180086;
        public const uint EchoTime = 0x00180081;
        public const uint EchoTrainLength = 0x00180091;
        public const uint ImageOrientationPatient = 0x00200037;
        public const uint ImagePositionPatient = 0x00200032;
        public const uint ImageType = 0x00080008;
        public const uint ImagedNucleus = 0x00180085;
        public const uint ImagingFrequency = 0x00180084;
        public const uint InstanceNumber = 0x00200013;
        public const uint InversionTime = 0x00180082;
        public const uint MagneticFieldStrength = 0x00180087;
        public const uint Manufacturer = 0x00080070;
        public const uint MediaStorageSopClassUid = 0x00020002;
        public const uint MediaStorageSopInstanceUid = 0x00020003;
        public const uint Modality = 0x00080060;
        public const uint MrAcquisitionType = 0x00180023;
        public const uint NumberOfAverages = 0x00180083;
        public const uint NumberOfFrames = 0x00280008;
        public const uint PatientId = 0x00100020;
        public const uint PatientsBirthDate = 0x00100030;
        public const uint PatientsName = 0x00100010;
        public const uint PatientsSex = 0x00100040;
        public const uint PixelData = 0x7FE00010;
        public const uint PixelSpacing = 0x00280030;
        public const uint ProtocolName = 0x00181030;
        public const uint ReceiveCoilName = 0x00181250;
        public const uint ReferencedFileId = 0x00041500;
        public const uint ReferencedSopClassUidInFile = 0x00041510;
        public const uint ReferencedSopInstanceUidInFile = 0x00041511;
        public const uint ReferencedTransferSyntaxUidInFile = 0x00041512;
        public const uint RepetitionTime = 0x00180080;
        public const uint ScanOptions = 0x00180022;
        public const uint ScanningSequence = 0x00180020;
        public const uint SequenceName = 0x00180024;
        public const uint SequenceVariant = 0x00180021;
        public const uint SeriesDate = 0x00080021;
        public const uint SeriesDescription = 0x0008103E;
        public const uint SeriesInstanceUid = 0x0020000E;
        public const uint SeriesNumber = 0x00200011;
        public const uint SeriesTime = 0x00080031;
        public const uint SoftwareVersions = 0x00181020;
        public const uint SopClassUid = 0x00080016;
        public const uint SopInstanceUid = 0x00080018;
        public const uint SpacingBetweenSlices = 0x00180088;
        public const uint SpecificCharacterSet = 0x00080005;
        public const uint StudyDate = 0x00080020;
        public const uint StudyDescription = 0x00081030;
        public const uint StudyId = 0x00200010;
        public const uint StudyInstanceUid = 0x0020000D;
        public const uint StudyTime = 0x00080030;
        public const uint TimeOfSecondaryCapture = 0x00181014;
        public const uint TimezoneOffsetFromUtc = 0x00080201;
        public const uint WindowCenter = 0x00281050;
        public const uint WindowWidth = 0x00281051;
    }
}
