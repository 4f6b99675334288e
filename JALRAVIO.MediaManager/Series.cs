/*
 * Collects the instances of one series node, choosing each instance's kind from the node's element
 * name through InstanceFactory. It keeps separate byte totals for DICOM and non-DICOM files. An
 * instance whose node fails to parse is logged and skipped and sets HasError, so the rest of the
 * series still loads. GetFileList then maps DICOM instances into a folder for this series and
 * non-DICOM ones into a results folder.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using JALRAVIO.Common;

namespace JALRAVIO.MediaManager.MediaManager
{
    /// <summary>
    /// One series of a staged study: its instances read from a Series, Snapshot, Batch or NonDicoms node, their sizes,
    /// and where each file goes on the media.
    /// </summary>
    class Series
    {
        private readonly List<IInstance> _instances = new List<IInstance>();
        /// <summary>
        /// Shared by every instance of this series; GetFileList resets it so each listing names the
        /// instances from the start again.
        /// </summary>
        private readonly BatchNameGenerator _instanceNameGenerator = new BatchNameGenerator("IM");
        private readonly bool _createDicomDir;

        public Series(string studyInstanceUid, bool createDicomDir)
        {
            StudyInstanceUid = studyInstanceUid;
            _createDicomDir = createDicomDir;
        }

        public bool HasError { get; private set; }

        public string SeriesInstanceUid { get; private set; }

        public string StudyInstanceUid { get; private set; }

        /// <summary>
        /// Gets the total size of the DICOM instances.
        /// </summary>
        public long Size { get; private set; }

        public long SizeOfNonDicomFiles { get; private set; }

        public void Add(XmlElement seriesNode)
        {
            // Repeated Add calls keep adding instances but replace this UID with the UID of the
            // last node.
            SeriesInstanceUid = seriesNode.GetAttribute("SeriesInstanceUID");
            foreach (XmlNode child in seriesNode.ChildNodes)
            {
                XmlElement instanceNode = child as XmlElement;
                if (instanceNode == null)
                {
                    // Text, comment and whitespace children are ignored.
                    continue;
                }

                IInstance instance = InstanceFactory.Create(seriesNode.Name, _instanceNameGenerator, _createDicomDir);
                try
                {
                    instance.PopulateInstance(instanceNode, StudyInstanceUid);
                }
                catch (Exception ex)
                {
                    HasError = true;
                    Globals.Log.Error("Failed to add instance:\n" + instanceNode.OuterXml, ex);
                    continue;
                }

                if (instance is NonDicomInstance)
                {
                    // Non-DICOM bytes are kept out of Size.
                    SizeOfNonDicomFiles += instance.Size;
                }
                else
                {
                    Size += instance.Size;
                }
                _instances.Add(instance);
            }
        }

        /// <summary>
        /// Gets the files of the series: DICOM instances in a new series folder under dcmDir, the others in resultsDir.
        /// </summary>
        public List<RetrieveFileInfo> GetFileList(string dcmDir, string resultsDir, BatchNameGenerator seriesNames)
        {
            _instanceNameGenerator.Reset();
            List<RetrieveFileInfo> fileList = new List<RetrieveFileInfo>();
            string seriesDir = null;
            foreach (IInstance instance in _instances)
            {
                if (instance is NonDicomInstance)
                {
                    fileList.AddRange(instance.GetFileList(resultsDir));
                    continue;
                }

                // The folder name is taken only at the first DICOM instance, so a series with only
                // non-DICOM files uses no name from seriesNames. For example, instances D, N, D
                // put both Ds in one series folder and N in resultsDir.
                if (seriesDir == null)
                {
                    seriesDir = LongPath.Combine(dcmDir, seriesNames.Generate());
                }
                fileList.AddRange(instance.GetFileList(seriesDir));
            }
            return fileList;
        }
    }
}
