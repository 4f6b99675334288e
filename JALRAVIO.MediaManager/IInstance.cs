/*
 * Declares an instance contract: its byte size, filling it from an XML element for a study, and
 * listing its files under a root directory.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using JALRAVIO.Common;
using JALRAVIO.Dicom;

namespace JALRAVIO.MediaManager.MediaManager
{
	/// <summary>
	/// Instance
	/// </summary>
	interface IInstance
    {
        long Size { get; }
        void PopulateInstance(XmlElement instanceNode, String studyUID);
        List<RetrieveFileInfo> GetFileList(String rootDir);
    }
}
