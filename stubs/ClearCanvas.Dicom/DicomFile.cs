// Stand-in for ClearCanvas.Dicom.DicomFile (ClearCanvas DICOM library), written from the project's callers.
using System;
using System.IO;
using System.Text;

namespace ClearCanvas.Dicom
{
    /// <summary>
    /// A DICOM Part-10 file: file meta information and data set, read from and written to a file or stream
    /// in explicit or implicit VR little endian (encapsulated pixel data is kept as it is).
    /// </summary>
    public class DicomFile
    {
        private const uint TransferSyntaxUid = 0x00020010;
        private const uint FileMetaInformationVersion = 0x00020001;
        private const uint ImplementationClassUid = 0x00020012;
        private const uint ImplementationVersionName = 0x00020013;

        public DicomFile()
        {
            MetaInfo = new DicomAttributeCollection();
            DataSet = new DicomAttributeCollection();
        }

        public DicomFile(string filename)
            : this()
        {
            Filename = filename;
        }

        public string Filename { get; private set; }

        public DicomAttributeCollection MetaInfo { get; private set; }

        public DicomAttributeCollection DataSet { get; private set; }

        public SopClass SopClass
        {
            get
            {
                var uid = MetaInfo[DicomTags.MediaStorageSopClassUid].GetString(0, string.Empty);
                return new SopClass(uid.Length > 0 ? uid : DataSet[DicomTags.SopClassUid].GetString(0, string.Empty));
            }
        }

        public TransferSyntax TransferSyntax =>
            new TransferSyntax(MetaInfo[TransferSyntaxUid].GetString(0, TransferSyntax.ExplicitVrLittleEndianUid));

        public void Load()
        {
            Load(DicomReadOptions.Default);
        }

        public void Load(DicomReadOptions options)
        {
            Load(null, options);
        }

        /// <summary>Reads the file up to, not including, <paramref name="stopTag"/> (null: the whole file).</summary>
        public void Load(DicomTag stopTag, DicomReadOptions options)
        {
            using (var stream = new FileStream(LocalPath(Filename), FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                Load(stream, LocalPath(Filename), options, stopTag?.TagValue ?? uint.MaxValue);
            }
        }

        public void Load(Stream stream)
        {
            if (!stream.CanSeek)
            {
                var copy = new MemoryStream();
                stream.CopyTo(copy);
                copy.Position = 0;
                stream = copy;
            }

            Load(stream, null, DicomReadOptions.Default, uint.MaxValue);
        }

        public bool Save()
        {
            return Save(Filename);
        }

        public bool Save(string file)
        {
            // Pixel data left in the old file is read before the file may be overwritten.
            var pixelData = DataSet[DicomTags.PixelData].Data;
            Filename = file;
            using (var stream = new FileStream(LocalPath(file), FileMode.Create, FileAccess.Write))
            {
                return Save(stream, DicomWriteOptions.Default);
            }
        }

        public bool Save(Stream stream, DicomWriteOptions options)
        {
            UpdateMetaInfo();
            // This stub ignores the options argument and always writes the same way; ClearCanvas
            // applies the write options when it writes.
            DicomStreamWriter.WriteFile(stream, MetaInfo, DataSet, TransferSyntax.IsImplicitVr);
            return true;
        }

        /// <summary>
        /// The project hands the library Windows paths ("\" between folders, as the library took them on Windows);
        /// where "/" separates folders they are turned into local paths.
        /// </summary>
        internal static string LocalPath(string path)
        {
            return path != null && Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;
        }

        // Keeps the file meta information consistent with the data set before writing.
        private void UpdateMetaInfo()
        {
            MetaInfo[FileMetaInformationVersion].Values = new byte[] { 0, 1 };
            if (DataSet.Contains(DicomTags.SopClassUid))
            {
                MetaInfo[DicomTags.MediaStorageSopClassUid].SetStringValue(DataSet[DicomTags.SopClassUid].GetString(0, string.Empty));
            }

            if (DataSet.Contains(DicomTags.SopInstanceUid))
            {
                MetaInfo[DicomTags.MediaStorageSopInstanceUid].SetStringValue(DataSet[DicomTags.SopInstanceUid].GetString(0, string.Empty));
            }

            if (!MetaInfo.Contains(TransferSyntaxUid))
            {
                MetaInfo[TransferSyntaxUid].SetStringValue(TransferSyntax.ExplicitVrLittleEndianUid);
            }

            MetaInfo[ImplementationClassUid].SetStringValue(DicomUid.ImplementationClassUid);
            MetaInfo[DicomTagDictionary.GetOrCreateDicomTag(ImplementationVersionName)] = null;
        }

        private void Load(Stream stream, string filename, DicomReadOptions options, uint stopTag)
        {
            MetaInfo = new DicomAttributeCollection();
            DataSet = new DicomAttributeCollection();
            try
            {
                var reader = new DicomStreamReader(stream, filename, options);
                long start = stream.Position;
                var head = new byte[132];
                int read = stream.Read(head, 0, head.Length);
                if (read == head.Length && Encoding.ASCII.GetString(head, 128, 4) == "DICM")
                {
                    reader.Read(MetaInfo, stream.Length, false, tag => tag >> 16 != 2);
                }
                else if ((options & DicomReadOptions.ReadNonPart10Files) != 0)
                {
                    stream.Position = start;
                    if (reader.PeekTag() >> 16 == 2)
                    {
                        reader.Read(MetaInfo, stream.Length, false, tag => tag >> 16 != 2);
                    }
                    else
                    {
                        // A bare data set: explicit VR if a known VR follows the first tag.
                        var vr = new byte[2];
                        stream.Position = start + 4;
                        stream.Read(vr, 0, 2);
                        stream.Position = start;
                        MetaInfo[TransferSyntaxUid].SetStringValue(DicomVr.GetVr(Encoding.ASCII.GetString(vr)) != null
                            ? TransferSyntax.ExplicitVrLittleEndianUid
                            : TransferSyntax.ImplicitVrLittleEndianUid);
                    }
                }
                else
                {
                    throw new DicomException("Not a DICOM Part-10 file (no DICM prefix): " + filename);
                }

                var syntax = TransferSyntax;
                if (!syntax.IsSupported)
                {
                    throw new DicomException("Transfer syntax " + syntax.UidString + " is not supported.");
                }

                reader.Read(DataSet, stream.Length, syntax.IsImplicitVr, tag => tag >= stopTag);
            }
            catch (EndOfStreamException e)
            {
                throw new DicomException("Unexpected end of DICOM data in " + (filename ?? "stream") + ".", e);
            }
            catch (ArgumentException e)
            {
                throw new DicomException("Bad DICOM data in " + (filename ?? "stream") + ".", e);
            }
        }
    }
}
