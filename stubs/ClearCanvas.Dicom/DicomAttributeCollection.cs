// Stand-in for ClearCanvas.Dicom.DicomAttributeCollection (ClearCanvas DICOM library), written from the project's callers.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ClearCanvas.Dicom
{
    /// <summary>
    /// A data set: attributes by tag. Looking up an absent tag gives an empty attribute that joins the
    /// data set once it is given a value; Contains and enumeration see only attributes in the data set.
    /// </summary>
    public class DicomAttributeCollection : IEnumerable<DicomAttribute>
    {
        private readonly SortedDictionary<uint, DicomAttribute> _attributes = new SortedDictionary<uint, DicomAttribute>();

        internal DicomAttributeCollection()
        {
        }

        public DicomAttribute this[uint tag]
        {
            get
            {
                DicomAttribute attribute;
                return _attributes.TryGetValue(tag, out attribute) ? attribute : Create(DicomTagDictionary.GetOrCreateDicomTag(tag));
            }
        }

        /// <summary>Get: the attribute, created with this tag's VR when absent. Set: replaces it (null removes it).</summary>
        public DicomAttribute this[DicomTag tag]
        {
            get
            {
                DicomAttribute attribute;
                return _attributes.TryGetValue(tag.TagValue, out attribute) ? attribute : Create(tag);
            }
            set
            {
                if (value == null)
                {
                    _attributes.Remove(tag.TagValue);
                    return;
                }

                value.Owner = this;
                value.IsPresent = true;
                _attributes[tag.TagValue] = value;
            }
        }

        /// <summary>The value of (0008,0005) as written ("\" between terms), "" when absent.</summary>
        public string SpecificCharacterSet
        {
            get { return Contains(DicomTags.SpecificCharacterSet) ? this[DicomTags.SpecificCharacterSet].ToString() : string.Empty; }
            set { this[DicomTags.SpecificCharacterSet].SetStringValue(value); }
        }

        public bool Contains(uint tag)
        {
            DicomAttribute attribute;
            return _attributes.TryGetValue(tag, out attribute) && attribute.IsPresent;
        }

        public IEnumerator<DicomAttribute> GetEnumerator()
        {
            return _attributes.Values.Where(a => a.IsPresent).ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void Add(DicomAttribute attribute)
        {
            this[attribute.Tag] = attribute;
        }

        internal void CopyTo(DicomAttributeCollection target)
        {
            foreach (var attribute in this)
            {
                target.Add(attribute.Copy());
            }
        }

        private DicomAttribute Create(DicomTag tag)
        {
            var attribute = tag.CreateDicomAttribute();
            attribute.Owner = this;
            _attributes[tag.TagValue] = attribute;
            return attribute;
        }
    }
}
