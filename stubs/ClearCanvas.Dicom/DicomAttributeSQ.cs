// Stand-in for ClearCanvas.Dicom.DicomAttributeSQ (ClearCanvas DICOM library), written from the project's callers.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ClearCanvas.Dicom
{
    /// <summary>A sequence attribute: its value is a list of items, each a data set of its own.</summary>
    public class DicomAttributeSQ : DicomAttribute
    {
        private List<DicomSequenceItem> _items = new List<DicomSequenceItem>();

        internal DicomAttributeSQ(DicomTag tag)
            : base(tag)
        {
        }

        public DicomSequenceItem this[int index] => _items[index];

        internal IList<DicomSequenceItem> Items => _items;

        /// <summary>The items (DicomSequenceItem[]); set with an array of items or one item.</summary>
        public override object Values
        {
            get { return _items.ToArray(); }
            set
            {
                var item = value as DicomSequenceItem;
                var items = item != null ? new[] { item } : value as IEnumerable<DicomSequenceItem>;
                if (value != null && items == null)
                {
                    throw new DicomException("A sequence takes sequence items, not " + value.GetType().Name + ".");
                }

                _items = items?.ToList() ?? new List<DicomSequenceItem>();
                IsPresent = true;
            }
        }

        public override long Count => _items.Count;

        /// <summary>The length of the items when written with explicit lengths (explicit VR little endian).</summary>
        public override uint StreamLength
        {
            get
            {
                uint length = 0;
                foreach (var item in _items)
                {
                    var stream = new MemoryStream();
                    DicomStreamWriter.WriteCollection(new BinaryWriter(stream), item, false);
                    length += 8 + (uint)stream.Length;
                }

                return length;
            }
        }

        public override void SetStringValue(string stringValue)
        {
            if (!string.IsNullOrEmpty(stringValue))
            {
                throw new DicomException("A sequence has no text value.");
            }

            SetEmptyValue();
        }

        public override void SetEmptyValue()
        {
            Values = null;
        }

        public override DicomAttribute Copy()
        {
            var copy = (DicomAttributeSQ)base.Copy();
            copy._items = _items.Select(i => i.CopyItem()).ToList();
            return copy;
        }

        internal void AddItem(DicomSequenceItem item)
        {
            _items.Add(item);
            IsPresent = true;
        }
    }
}
