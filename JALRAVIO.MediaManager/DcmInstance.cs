#region Using Directives
using System;
using System.Collections.Generic;
using System.Xml;
using JALRAVIO.Common;
#endregion

namespace JALRAVIO.MediaManager.MediaManager
{
    /// <summary>
    /// This class is to hold temporary instance information when retrieving instances using WADO.
    /// </summary>
    class DcmInstance : IInstance
    {
        #region Constructors
        /// <summary>
        /// Initialize a new instance of the DcmInstance class.
        /// </summary>
        /// <param name="nameGenerator">The name generator used to generate file name.</param>
        public DcmInstance(BatchNameGenerator nameGenerator, bool dicomDirFormat)
        {
            _nameGenerator = nameGenerator;
            _dicomDirFormat = dicomDirFormat;
        }
        #endregion

        #region Private Members.
        /// <summary>
        /// This name generator is used to generate file name.
        /// </summary>
        private BatchNameGenerator _nameGenerator;

        /// <summary>
        /// DICOM-DIR format is specified.
        /// </summary>
        private bool _dicomDirFormat;

        /// <summary>
        /// This private string contains the file path on the server side.
        /// </summary>
        string _path;

        /// <summary>
        /// This private unsigned integer contains file size in bytes.
        /// </summary>
        long _size;

        /// <summary>
        /// This private string is the study instance UID.
        /// </summary>
        string _studyInstanceUID;
        #endregion

        #region IInstance Members
        /// <summary>
        /// Ge the file size.
        /// </summary>
        public long Size
        {
            get
            {
                return _size;
            }
        }

        /// <summary>
        /// Populate the instance.
        /// </summary>
        /// <param name="instanceNode">An XmlNode containing instance information.</param>
        /// <param name="studyUID">The study instance UID used to organizing files.</param>
        public void PopulateInstance(XmlElement instanceNode, string studyUID)
        {
            //
            //  Get the path name.
            //
            XmlAttribute pathAttribute = instanceNode.Attributes["Path"];
            // Path and Size are both checked before any field is assigned, so a missing attribute
            // leaves the previous values untouched.
            if (pathAttribute == null || string.IsNullOrEmpty(pathAttribute.Value))
            {
                throw new ArgumentException("Path must be specified.", "Path");
            }

            //
            //  Get file size.
            //
            XmlAttribute sizeAttribute = instanceNode.Attributes["Size"];
            if (sizeAttribute == null || string.IsNullOrEmpty(sizeAttribute.Value))
            {
                throw new ArgumentException("Size must be specified.", "Size");
            }

            _path = pathAttribute.Value;
            _studyInstanceUID = studyUID;
            try
            {
                // Negative sizes are accepted. On a conversion failure, _path and
                // _studyInstanceUID already hold the new values, but _size keeps its old one.
                _size = Convert.ToInt64(sizeAttribute.Value);
            }
            catch (Exception e)
            {
                Globals.Log.Error(string.Format("Could not convert file size from string \"{0}\" to a valid integer : Study UID = {1}, Path = {2}.", sizeAttribute.Value, studyUID, pathAttribute.Value), e);
                // The plain rethrow keeps the original stack trace after the context has been
                // logged.
                throw;
            }

        }

        /// <summary>
        /// Each call takes a new name from the generator, so two calls give different local paths
        /// for the same server file. Calling this before PopulateInstance yields a null path and
        /// size 0.
        /// </summary>
        public List<RetrieveFileInfo> GetFileList(string rootDir)
        {
            List<RetrieveFileInfo> fileList = new List<RetrieveFileInfo>();
            string extension = string.Empty;
            // In DICOM-DIR format, files are written without an extension.
            if (!_dicomDirFormat)
            {
                extension = ".dcm";
            }
            // With prefix "IMG" and next index 3, the local name is "IMG00003.dcm", or "IMG00003"
            // in DICOM-DIR format.
            RetrieveFileInfo fileinfo = new RetrieveFileInfo(_path, LongPath.Combine(rootDir, _nameGenerator.Generate() + extension), true, _size, _studyInstanceUID);
            fileList.Add(fileinfo);
            return fileList;
        }
        #endregion
    }
}
