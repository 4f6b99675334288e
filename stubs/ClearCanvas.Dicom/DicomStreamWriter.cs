// Part of the ClearCanvas DICOM stand-in: writes Part-10 files and data sets (explicit and implicit VR little endian).
using System.IO;
using System.Text;

namespace ClearCanvas.Dicom
{
    /// <summary>
    /// This stub takes no write options. Every sequence and item gets undefined length, and data
    /// set group lengths are always dropped. ClearCanvas's writer instead follows
    /// DicomWriteOptions, which can request explicit lengths and calculated group lengths.
    /// </summary>
    internal static class DicomStreamWriter
    {
        private const uint MetaGroupLength = 0x00020000;

        /// <summary>Writes preamble, "DICM", the meta information (with its group length) and the data set.</summary>
        public static void WriteFile(Stream stream, DicomAttributeCollection metaInfo, DicomAttributeCollection dataSet, bool implicitVr)
        {
            var writer = new BinaryWriter(stream);
            writer.Write(new byte[128]);
            writer.Write(Encoding.ASCII.GetBytes("DICM"));

            var meta = new MemoryStream();
            WriteCollection(new BinaryWriter(meta), metaInfo, false);
            var groupLength = new DicomAttribute(DicomTagDictionary.GetOrCreateDicomTag(MetaGroupLength))
            {
                Values = new[] { (uint)meta.Length }
            };
            WriteAttribute(writer, groupLength, false);
            writer.Write(meta.ToArray());

            WriteCollection(writer, dataSet, implicitVr);
            writer.Flush();
        }

        /// <summary>Writes the attributes in tag order; group lengths are left out (they would be stale).</summary>
        public static void WriteCollection(BinaryWriter writer, DicomAttributeCollection collection, bool implicitVr)
        {
            foreach (var attribute in collection)
            {
                if (attribute.Tag.Element != 0)
                {
                    WriteAttribute(writer, attribute, implicitVr);
                }
            }
        }

        private static void WriteAttribute(BinaryWriter writer, DicomAttribute attribute, bool implicitVr)
        {
            writer.Write(attribute.Tag.Group);
            writer.Write(attribute.Tag.Element);
            var vr = attribute.Tag.VR;

            var sequence = attribute as DicomAttributeSQ;
            if (sequence != null)
            {
                WriteHeader(writer, DicomVr.SQvr, DicomStreamReader.UndefinedLength, implicitVr);
                foreach (var item in sequence.Items)
                {
                    item.Offset = writer.BaseStream.Position;
                    WriteItemTag(writer, DicomStreamReader.ItemTag, DicomStreamReader.UndefinedLength);
                    WriteCollection(writer, item, implicitVr);
                    WriteItemTag(writer, DicomStreamReader.ItemDelimitationTag, 0);
                }

                WriteItemTag(writer, DicomStreamReader.SequenceDelimitationTag, 0);
                return;
            }

            var data = attribute.Data;
            if (attribute.UndefinedLength)
            {
                WriteHeader(writer, vr, DicomStreamReader.UndefinedLength, implicitVr);
                writer.Write(data);
                WriteItemTag(writer, DicomStreamReader.SequenceDelimitationTag, 0);
                return;
            }

            int padded = data.Length + (data.Length & 1);
            if (!vr.HasLongLength && padded > ushort.MaxValue)
            {
                vr = DicomVr.UNvr;
            }

            WriteHeader(writer, vr, (uint)padded, implicitVr);
            writer.Write(data);
            if (padded > data.Length)
            {
                writer.Write(vr.IsText && vr != DicomVr.UIvr ? (byte)' ' : (byte)0);
            }
        }

        private static void WriteHeader(BinaryWriter writer, DicomVr vr, uint length, bool implicitVr)
        {
            if (implicitVr)
            {
                writer.Write(length);
                return;
            }

            writer.Write(Encoding.ASCII.GetBytes(vr.Name));
            if (vr.HasLongLength)
            {
                writer.Write((ushort)0);
                writer.Write(length);
            }
            else
            {
                writer.Write((ushort)length);
            }
        }

        private static void WriteItemTag(BinaryWriter writer, uint tag, uint length)
        {
            writer.Write((ushort)(tag >> 16));
            writer.Write((ushort)tag);
            writer.Write(length);
        }
    }
}
