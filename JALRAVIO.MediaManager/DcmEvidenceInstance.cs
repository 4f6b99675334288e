/*
 * Reads a DICOM evidence file's source path and byte size from an instance node. It later maps
 * that file to one copy under a target folder, named by the series's shared name generator.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using JALRAVIO.Common;

namespace JALRAVIO.MediaManager.MediaManager
{
    /// <summary>
    /// A DICOM evidence file (snapshot or batch) of a finding, given by the DcmPath and DcmSize attributes.
    /// </summary>
    class DcmEvidenceInstance : IInstance
    {
        private readonly BatchNameGenerator _nameGenerator;
        private readonly bool _dicomDirFormat;
        private string _path;
        private long _size;
        private string _studyInstanceUID;

        public DcmEvidenceInstance(BatchNameGenerator nameGenerator, bool dicomDirFormat)
        {
            _nameGenerator = nameGenerator;
            _dicomDirFormat = dicomDirFormat;
        }

        public long Size
        {
            get { return _size; }
        }

        public void PopulateInstance(XmlElement instanceNode, string studyUID)
        {
            string path = instanceNode.GetAttribute("DcmPath");
            if (string.IsNullOrEmpty(path))
            {
                // A missing attribute throws before any field is set, so the instance is left
                // unchanged.
                throw new ArgumentException("DcmPath must be specified.", "DcmPath");
            }

            string size = instanceNode.GetAttribute("DcmSize");
            if (string.IsNullOrEmpty(size))
            {
                throw new ArgumentException("DcmSize must be specified.", "DcmSize");
            }

            _path = path;
            // A non-numeric or too large DcmSize throws here after _path is already set; Series
            // logs such an instance and drops it.
            _size = Convert.ToInt64(size);
            _studyInstanceUID = studyUID;
        }

        public List<RetrieveFileInfo> GetFileList(string rootDir)
        {
            // ".dcm" is added only outside DICOMDIR layout, and each call takes a new name from
            // the generator.
            string extension = _dicomDirFormat ? string.Empty : ".dcm";
            string destination = LongPath.Combine(rootDir, _nameGenerator.Generate() + extension);
            return new List<RetrieveFileInfo> { new RetrieveFileInfo(_path, destination, true, _size, _studyInstanceUID) };
        }
    }
}
