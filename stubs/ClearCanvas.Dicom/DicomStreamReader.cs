// Part of the ClearCanvas DICOM stand-in: reads data sets (explicit and implicit VR little endian).
using System;
using System.IO;
using System.Text;

namespace ClearCanvas.Dicom
{
    /// <summary>
    /// This stub reads little endian only: BinaryReader takes every tag and length in that byte
    /// order, and nothing switches it. ClearCanvas's reader also handles explicit VR big endian
    /// data.
    /// </summary>
    internal class DicomStreamReader
    {
        internal const uint ItemTag = 0xFFFEE000;
        internal const uint ItemDelimitationTag = 0xFFFEE00D;
        internal const uint SequenceDelimitationTag = 0xFFFEE0DD;
        internal const uint UndefinedLength = 0xFFFFFFFF;

        private readonly Stream _stream;
        private readonly BinaryReader _reader;
        private readonly string _filename;
        private readonly DicomReadOptions _options;

        /// <param name="filename">The file the stream reads, for pixel data read on first use; null for other streams.</param>
        public DicomStreamReader(Stream stream, string filename, DicomReadOptions options)
        {
            _stream = stream;
            _reader = new BinaryReader(stream);
            _filename = filename;
            _options = options;
        }

        /// <summary>
        /// Reads attributes into the collection up to <paramref name="end"/> (-1: up to an item delimiter),
        /// stopping before the first tag for which <paramref name="stopBefore"/> is true.
        /// </summary>
        public void Read(DicomAttributeCollection target, long end, bool implicitVr, Func<uint, bool> stopBefore)
        {
            while (end < 0 || _stream.Position < end)
            {
                long start = _stream.Position;
                uint tag = ReadTag();
                if (tag == ItemDelimitationTag && end < 0)
                {
                    _reader.ReadUInt32();
                    return;
                }

                if (stopBefore != null && stopBefore(tag))
                {
                    _stream.Position = start;
                    return;
                }

                var dictionaryTag = DicomTagDictionary.GetOrCreateDicomTag(tag);
                DicomVr vr;
                uint length;
                if (implicitVr)
                {
                    vr = dictionaryTag.VR;
                    length = _reader.ReadUInt32();
                }
                else
                {
                    vr = DicomVr.GetVr(Encoding.ASCII.GetString(ReadBytes(2)));
                    if (vr == null || vr.HasLongLength)
                    {
                        _reader.ReadUInt16();
                        length = _reader.ReadUInt32();
                    }
                    else
                    {
                        length = _reader.ReadUInt16();
                    }

                    vr = vr ?? DicomVr.UNvr;
                }

                // UN of undefined length, or UN of a known sequence, holds an implicit VR sequence (PS3.5 6.2.2).
                bool unknownSequence = vr == DicomVr.UNvr && (length == UndefinedLength || dictionaryTag.VR == DicomVr.SQvr);
                if (vr == DicomVr.UNvr && dictionaryTag.VR != DicomVr.UNvr && !unknownSequence)
                {
                    vr = dictionaryTag.VR;
                }

                if (unknownSequence)
                {
                    vr = DicomVr.SQvr;
                }

                var attributeTag = vr == dictionaryTag.VR
                    ? dictionaryTag
                    : new DicomTag(tag, dictionaryTag.Name, dictionaryTag.VariableName, vr, false, 1, 1, false);
                var attribute = attributeTag.CreateDicomAttribute();
                var sequence = attribute as DicomAttributeSQ;
                if (sequence != null)
                {
                    ReadSequence(sequence, length, implicitVr || unknownSequence);
                }
                else if (length == UndefinedLength)
                {
                    attribute.Data = ReadFragments();
                    attribute.UndefinedLength = true;
                }
                else if (tag == DicomTags.PixelData && _filename != null &&
                         (_options & DicomReadOptions.StorePixelDataReferences) != 0)
                {
                    long offset = _stream.Position;
                    string file = _filename;
                    attribute.SetReference(() => ReadFromFile(file, offset, length), length);
                    _stream.Position = offset + length;
                    if (_stream.Position > _stream.Length)
                    {
                        throw new EndOfStreamException();
                    }
                }
                else
                {
                    attribute.Data = ReadBytes(length);
                }

                target.Add(attribute);
            }
        }

        public uint PeekTag()
        {
            long start = _stream.Position;
            uint tag = ReadTag();
            _stream.Position = start;
            return tag;
        }

        private void ReadSequence(DicomAttributeSQ sequence, uint length, bool implicitVr)
        {
            long end = length == UndefinedLength ? -1 : _stream.Position + length;
            while (end < 0 || _stream.Position < end)
            {
                long start = _stream.Position;
                uint tag = ReadTag();
                uint itemLength = _reader.ReadUInt32();
                if (tag == SequenceDelimitationTag)
                {
                    break;
                }

                if (tag != ItemTag)
                {
                    throw new DicomException(string.Format("Expected a sequence item in {0} at byte {1}.", sequence.Tag, start));
                }

                var item = sequence.Tag.TagValue == DicomDirectory.DirectoryRecordSequence
                    ? new DirectoryRecordSequenceItem()
                    : new DicomSequenceItem();
                item.Offset = start;
                Read(item, itemLength == UndefinedLength ? -1 : _stream.Position + itemLength, implicitVr, null);
                sequence.AddItem(item);
            }

            sequence.IsPresent = true;
        }

        // Encapsulated pixel data: keeps the fragment items as they are, up to the sequence delimiter.
        private byte[] ReadFragments()
        {
            long start = _stream.Position;
            while (true)
            {
                long itemStart = _stream.Position;
                uint tag = ReadTag();
                uint length = _reader.ReadUInt32();
                if (tag == SequenceDelimitationTag)
                {
                    _stream.Position = start;
                    var data = ReadBytes((uint)(itemStart - start));
                    _stream.Position = itemStart + 8;
                    return data;
                }

                if (tag != ItemTag || length == UndefinedLength)
                {
                    throw new DicomException("Bad fragment in encapsulated pixel data at byte " + itemStart + ".");
                }

                _stream.Position += length;
            }
        }

        private uint ReadTag()
        {
            ushort group = _reader.ReadUInt16();
            ushort element = _reader.ReadUInt16();
            return DicomTag.GetTagValue(group, element);
        }

        private byte[] ReadBytes(uint length)
        {
            if (length > _stream.Length - _stream.Position)
            {
                throw new EndOfStreamException(string.Format("A value of {0} bytes runs past the end of the data.", length));
            }

            return _reader.ReadBytes((int)length);
        }

        private static byte[] ReadFromFile(string filename, long offset, uint length)
        {
            using (var stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                stream.Position = offset;
                var data = new byte[length];
                int read = 0, n;
                while (read < data.Length && (n = stream.Read(data, read, data.Length - read)) > 0)
                {
                    read += n;
                }

                if (read < data.Length)
                {
                    throw new DicomException("The pixel data of " + filename + " is no longer in the file.");
                }

                return data;
            }
        }
    }
}
