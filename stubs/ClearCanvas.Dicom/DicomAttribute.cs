// Stand-in for ClearCanvas.Dicom.DicomAttribute (ClearCanvas DICOM library), written from the project's callers.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text;
using ClearCanvas.Dicom.Utilities.Anonymization;

namespace ClearCanvas.Dicom
{
    /// <summary>
    /// One attribute of a data set. The value is held as the bytes of the file (little endian); text is
    /// exposed byte for byte (ISO 8859-1), so values in other character sets stay raw until
    /// SpecificCharacterSetParserForAnonymization.Parse decodes them.
    /// </summary>
    public class DicomAttribute
    {
        internal static readonly Encoding Latin1 = Encoding.GetEncoding(28591);
        private static readonly byte[] _empty = new byte[0];

        private byte[] _data = _empty;
        private Func<byte[]> _reference;
        private uint _referenceLength;

        /// <summary>
        /// In this stub, one concrete class serves every VR and chooses its behaviour from Tag.VR.
        /// In ClearCanvas, DicomAttribute is abstract, each VR has its own subclass, and it cannot
        /// be created directly.
        /// </summary>
        internal DicomAttribute(DicomTag tag)
        {
            Tag = tag;
        }

        public DicomTag Tag { get; }

        /// <summary>The collection the attribute belongs to (gives the character set for Unicode text).</summary>
        internal DicomAttributeCollection Owner { get; set; }

        /// <summary>True once the attribute is in its data set (read, given a value or assigned); lookups alone create absent ones.</summary>
        internal bool IsPresent { get; set; }

        /// <summary>Encapsulated pixel data: the value holds the fragment items and is written with undefined length.</summary>
        internal bool UndefinedLength { get; set; }

        internal byte[] Data
        {
            get
            {
                if (_reference != null)
                {
                    _data = _reference();
                    _reference = null;
                }

                return _data;
            }
            set
            {
                _data = value ?? _empty;
                _reference = null;
                IsPresent = true;
            }
        }

        private DicomVr VR => Tag.VR;

        public virtual object Values
        {
            get
            {
                if (VR.IsText)
                {
                    return StringValues();
                }

                return VR.ValueSize > 0 ? NumericValues() : Data;
            }
            set
            {
                UndefinedLength = false;
                if (value == null)
                {
                    Data = _empty;
                }
                else if (value is byte[])
                {
                    Data = (byte[])((byte[])value).Clone();
                }
                else if (value is string || VR.IsText)
                {
                    var strings = value as IEnumerable;
                    SetStringValue(value is string || strings == null
                        ? Convert.ToString(value, CultureInfo.InvariantCulture)
                        : string.Join("\\", strings.Cast<object>().Select(v => Convert.ToString(v, CultureInfo.InvariantCulture))));
                }
                else if (VR.ValueSize > 0)
                {
                    Data = ToBytes((value as IEnumerable ?? new[] { value }).Cast<object>());
                }
                else if (value is Array && ((Array)value).GetType().GetElementType().IsPrimitive)
                {
                    var array = (Array)value;
                    var bytes = new byte[Buffer.ByteLength(array)];
                    Buffer.BlockCopy(array, 0, bytes, 0, bytes.Length);
                    Data = bytes;
                }
                else
                {
                    throw new DicomException(string.Format("Cannot set a {0} value on {1}.", value.GetType().Name, Tag));
                }
            }
        }

        public virtual long Count
        {
            get
            {
                if (VR.IsText)
                {
                    return StringValues().Length;
                }

                return VR.ValueSize > 0 ? Data.Length / VR.ValueSize : Data.Length;
            }
        }

        public virtual uint StreamLength
        {
            get
            {
                var length = _reference != null ? _referenceLength : (uint)Data.Length;
                return length + (length & 1);
            }
        }

        public bool IsEmpty => Count == 0;

        public bool IsNull => StreamLength == 0;

        public string GetString(int index, string defaultValue)
        {
            string value;
            return TryGetString(index, out value) ? value : defaultValue;
        }

        public bool TryGetString(int index, out string value)
        {
            value = null;
            if (VR.IsText)
            {
                var values = StringValues();
                if (index >= 0 && index < values.Length)
                {
                    value = values[index];
                }
            }
            else if (VR.ValueSize > 0)
            {
                var values = NumericValues();
                if (index >= 0 && index < values.Length)
                {
                    value = Convert.ToString(values.GetValue(index), CultureInfo.InvariantCulture);
                }
            }

            return value != null;
        }

        public short GetInt16(int index, short defaultValue)
        {
            string text;
            double number;
            if (TryGetString(index, out text) &&
                double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number) &&
                number >= short.MinValue && number <= short.MaxValue)
            {
                return (short)number;
            }

            return defaultValue;
        }

        /// <summary>
        /// Sets the value from text ("\" separates values). Text with characters above U+00FF is encoded with
        /// the data set's specific character set; other text is taken byte for byte.
        /// </summary>
        public virtual void SetStringValue(string stringValue)
        {
            stringValue = stringValue ?? string.Empty;
            UndefinedLength = false;
            if (VR.IsText)
            {
                if (stringValue.Any(c => c > '\u00ff'))
                {
                    stringValue = SpecificCharacterSetParserForAnonymization.Unparse(Owner?.SpecificCharacterSet, stringValue);
                }

                Data = Latin1.GetBytes(stringValue);
            }
            else if (VR.ValueSize > 0)
            {
                Data = stringValue.Length == 0 ? _empty : ToBytes(stringValue.Split('\\').Select(s => (object)s.Trim()));
            }
            else
            {
                Data = Latin1.GetBytes(stringValue);
            }
        }

        public void AppendString(string stringValue)
        {
            SetStringValue(Count == 0 ? stringValue : ToString() + "\\" + stringValue);
        }

        public virtual void SetEmptyValue()
        {
            UndefinedLength = false;
            Data = _empty;
        }

        public virtual DicomAttribute Copy()
        {
            var copy = (DicomAttribute)MemberwiseClone();
            copy.Owner = null;
            return copy;
        }

        /// <summary>The values joined with "\" (text as stored, numbers in invariant culture).</summary>
        public override string ToString()
        {
            if (VR.IsText)
            {
                return string.Join("\\", StringValues());
            }

            return VR.ValueSize > 0
                ? string.Join("\\", NumericValues().Cast<object>().Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)))
                : string.Empty;
        }

        public static implicit operator string(DicomAttribute attribute)
        {
            return attribute?.ToString();
        }

        /// <summary>Makes the value be read from the file only when it is first used.</summary>
        internal void SetReference(Func<byte[]> reference, uint length)
        {
            _reference = reference;
            _referenceLength = length;
            IsPresent = true;
        }

        private string[] StringValues()
        {
            var data = Data;
            if (data.Length == 0)
            {
                return new string[0];
            }

            var text = Latin1.GetString(data);
            if (VR.IsSingleValueText)
            {
                return new[] { text.TrimEnd(' ', '\0') };
            }

            return text.Split('\\').Select(v => v.Trim(' ', '\0')).ToArray();
        }

        private Type NumericType
        {
            get
            {
                switch (VR.Name)
                {
                    case "US": return typeof(ushort);
                    case "SS": return typeof(short);
                    case "SL": return typeof(int);
                    case "FL": return typeof(float);
                    case "FD": return typeof(double);
                    case "SV": return typeof(long);
                    case "UV": return typeof(ulong);
                    default: return typeof(uint); // UL, AT
                }
            }
        }

        private Array NumericValues()
        {
            var data = Data;
            var values = Array.CreateInstance(NumericType, data.Length / VR.ValueSize);
            Buffer.BlockCopy(data, 0, values, 0, values.Length * VR.ValueSize);
            if (VR == DicomVr.ATvr)
            {
                // AT is stored as group then element; expose it as a tag value.
                var tags = (uint[])values;
                for (int i = 0; i < tags.Length; i++)
                {
                    tags[i] = (tags[i] << 16) | (tags[i] >> 16);
                }
            }

            return values;
        }

        private byte[] ToBytes(System.Collections.Generic.IEnumerable<object> values)
        {
            var type = NumericType;
            var converted = values.Select(v => Convert.ChangeType(v, type, CultureInfo.InvariantCulture)).ToArray();
            var array = Array.CreateInstance(type, converted.Length);
            for (int i = 0; i < converted.Length; i++)
            {
                var value = converted[i];
                if (VR == DicomVr.ATvr)
                {
                    var tag = (uint)value;
                    value = (tag << 16) | (tag >> 16);
                }

                array.SetValue(value, i);
            }

            var bytes = new byte[Buffer.ByteLength(array)];
            Buffer.BlockCopy(array, 0, bytes, 0, bytes.Length);
            return bytes;
        }
    }
}
