// Part of the shared image pool stand-in: reads the top-level elements of a DICOM Part-10 file (little endian, explicit or
// implicit VR) up to the pixel data. Text values and US/UL numbers are kept, keyed by 8 hex digits; sequences are skipped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SharedImagePoolStandIn
{
    internal static class DicomHeader
    {
        private const string TEXT_VRS = "AE AS CS DA DS DT IS LO LT PN SH ST TM UC UI UR UT";
        private const string LONG_VRS = "OB OD OF OL OV OW SQ UC UN UR UT";
        private const uint UNDEFINED = 0xFFFFFFFF;

        /// <summary>The elements of the file, or null when it is not a Part-10 file.</summary>
        public static Dictionary<string, string> Read(string path)
        {
            using (var reader = new BinaryReader(File.OpenRead(path)))
            {
                if (reader.BaseStream.Length < 132 || Encoding.ASCII.GetString(reader.ReadBytes(132), 128, 4) != "DICM")
                {
                    return null;
                }
                var values = new Dictionary<string, string>();
                ReadElements(reader, true, values, true);
                var implicitVr = Value(values, "00020010") == "1.2.840.10008.1.2";
                ReadElements(reader, !implicitVr, values, false);
                return values;
            }
        }

        private static void ReadElements(BinaryReader reader, bool explicitVr, Dictionary<string, string> values, bool metaOnly)
        {
            while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
            {
                var start = reader.BaseStream.Position;
                var group = reader.ReadUInt16();
                var element = reader.ReadUInt16();
                if ((metaOnly && group != 0x0002) || (group == 0x7FE0 && element == 0x0010 && values != null))
                {
                    reader.BaseStream.Position = start;
                    return;
                }
                if (group == 0xFFFE)
                {
                    reader.ReadUInt32();
                    return;
                }
                var vr = explicitVr || group == 0x0002 ? Encoding.ASCII.GetString(reader.ReadBytes(2)) : "";
                uint length;
                if (vr == "")
                {
                    length = reader.ReadUInt32();
                }
                else if (LONG_VRS.Contains(vr))
                {
                    reader.ReadUInt16();
                    length = reader.ReadUInt32();
                }
                else
                {
                    length = reader.ReadUInt16();
                }
                if (length == UNDEFINED)
                {
                    SkipItems(reader, explicitVr);
                    continue;
                }
                var bytes = reader.ReadBytes((int)length);
                if (values != null && vr != "SQ")
                {
                    var tag = String.Format("{0:X4}{1:X4}", group, element);
                    if (vr == "US" && length >= 2)
                    {
                        values[tag] = BitConverter.ToUInt16(bytes, 0).ToString();
                    }
                    else if (vr == "UL" && length >= 4)
                    {
                        values[tag] = BitConverter.ToUInt32(bytes, 0).ToString();
                    }
                    else if ((vr != "" && TEXT_VRS.Contains(vr)) || (vr == "" && bytes.All(b => b >= 0x20 && b < 0x7F || b == 0)))
                    {
                        values[tag] = Encoding.UTF8.GetString(bytes).TrimEnd('\0', ' ');
                    }
                }
            }
        }

        private static void SkipItems(BinaryReader reader, bool explicitVr)
        {
            while (reader.BaseStream.Position + 8 <= reader.BaseStream.Length)
            {
                reader.ReadUInt16();
                var element = reader.ReadUInt16();
                var length = reader.ReadUInt32();
                if (element == 0xE0DD)
                {
                    return;
                }
                if (length == UNDEFINED)
                {
                    ReadElements(reader, explicitVr, null, false);
                }
                else
                {
                    reader.BaseStream.Position += length;
                }
            }
        }

        private static string Value(Dictionary<string, string> values, string tag)
        {
            string value;
            return values.TryGetValue(tag, out value) ? value : null;
        }
    }
}
