/*
 * Holds one non-DICOM file entry read from an XML element and turns it into a single copy job
 * under the export root. The source path is kept exactly as stored, and the destination is named
 * after the file.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml;
using JALRAVIO.Common;

#endregion

namespace JALRAVIO.MediaManager.MediaManager
{
    /// <summary>
    /// This class is to hold temporary instance information when retrieving instances using WADO. This includes raw instance information.
    /// </summary>
    class NonDicomInstance : IInstance
    {
        #region Private Members
        private string _path;
        private long _size;
        private string _studyInstanceUID;
        #endregion

        #region IInstance Members

        public long Size
        {
            get
            {
                return _size;
            }
        }
        /// <summary>
        /// Unlike the DICOM entry, there is no validation here: Path and Size must both be present,
        /// and Convert.ToInt64 throws FormatException if Size is not a number.
        /// </summary>
        public void PopulateInstance(XmlElement instanceNode, string studyUID)
        {
            _path = instanceNode.Attributes["Path"].Value;

            _size = Convert.ToInt64(instanceNode.Attributes["Size"].Value);

            _studyInstanceUID = studyUID;
        }
        public List<RetrieveFileInfo> GetFileList(string rootDir)
        {
            List<RetrieveFileInfo> fileList = new List<RetrieveFileInfo>();

            // The stored path may be Base64; when DecodeFrom64 returns an empty string, the stored
            // value is used as is. The decoded form is used only to take the file name.
            string path = Globals.DecodeFrom64(_path);
            if (path == string.Empty)
            {
                path = _path;
            }
            string fileName = LongFile.GetFileName(path);
            // The source stays the raw stored value, and only the bare file name is joined to the
            // root, so two entries with the same name map to the same destination.
            RetrieveFileInfo fileinfo = new RetrieveFileInfo(_path, LongPath.Combine(rootDir, fileName), false, _size, _studyInstanceUID);
            fileList.Add(fileinfo);
            return fileList;

        }
        #endregion
    }
}
