/*
 * Builds an export plan for one study from a StudyInfo. UpdateStaged groups the staged DICOM files
 * into Series by parent folder, turns each evidence finding into a Series of NonDicoms, Snapshot
 * or Batch XML nodes, and sums byte sizes as it goes. Both passes clear their earlier results
 * first, so UpdateStaged can be called again to rebuild the plan. GetFileList then asks every
 * series for its destination files, either in a DICOM/RESULTS_DATA layout or in per-patient
 * folders. Failures that are caught are logged rather than thrown and show up through HasError,
 * which also checks each series.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml;
using JALRAVIO.Common;
using JALRAVIO.Dicom.Modify;

namespace JALRAVIO.MediaManager.MediaManager
{
    public class Study
    {
        const String _instanceListUrl = "/privirel/FileAccess/service.svc/{0}/InstanceList";
        const String _evidenceListUrl = "/privirel/FileAccess/service.svc/{0}/EvidenceList";

        /// <summary>
        /// Supplies the instances, evidence, patient ID and DICOMDIR flag; if it is null, both
        /// population passes set the error flag.
        /// </summary>
        private StudyInfo _studyRequest;
        /// <summary>
        /// Byte totals are rebuilt from zero on every UpdateStaged, and the evidence total also
        /// counts non-DICOM files.
        /// </summary>
        private long _sizeOfInstances;
        private long _sizeOfEvidences;
        private String _studyInstanceUid;
        /// <summary>
        /// Set only by failures in this class; failures inside a series are reported through that
        /// series' own HasError.
        /// </summary>
        private bool _hasError = false;
        /// <summary>
        /// DICOM series from staged instances, kept apart from the evidence series so the two sizes
        /// are summed separately.
        /// </summary>
        private List<Series> _dcmSerieses = new List<Series>();
        private List<Series> _evidenceSeries = new List<Series>();



        /// <summary>
        /// The same instance is passed to every series in both lists during GetFileList.
        /// </summary>
        private BatchNameGenerator _seriesNameGenerator = new BatchNameGenerator("SE");

        private Study()
        {
        }

        /// <summary>
        /// Gets the total size of all DICOM instances.
        /// </summary>
        /// <value>The size of the instances.</value>
        public long SizeOfInstances
        {
            get
            {
               return _sizeOfInstances;
            }

        }

        /// <summary>
		/// Gets the total size of all evidence.
		/// </summary>
		/// <value>The size of the evidences.</value>
		public long SizeOfEvidences
        {
            get
            {
                return _sizeOfEvidences;
            }
        }

        /// <summary>
        /// Gets the study instance uid.
        /// </summary>
        /// <value>The study instance uid.</value>
        public String StudyInstanceUid
        {
            get { return _studyInstanceUid; }
            set { _studyInstanceUid = value; }
        }

        /// <summary>
        /// True if this study's own flag is set or any DICOM or evidence series reports an error;
        /// it returns at the first hit.
        /// </summary>
        public bool HasError
        {
            get
            {
                if (_hasError)
                {
                    return true;
                }

                if ((_dcmSerieses != null) && (_dcmSerieses.Count > 0))
                {
                    foreach (Series series in _dcmSerieses)
                    {
                        if (series.HasError)
                        {
                            return true;
                        }
                    }
                }

                if ((_evidenceSeries != null) && (_evidenceSeries.Count > 0))
                {
                    foreach (Series series in _evidenceSeries)
                    {
                        if (series.HasError)
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        public Study(StudyInfo studyInfo)
        {
            _studyRequest = studyInfo;
        }

        /// <summary>
        /// Clears the error flag, then rebuilds both series lists and size totals from the request;
        /// the lists start empty, so call this before reading sizes or listing files.
        /// </summary>
        public void UpdateStaged()
        {
            _hasError = false;
            PopulateStagedDcmInstances();
            PopulateStagedEvidences();
        }

        /// <summary>
        /// Gets the series list.
        /// </summary>
        /// <returns>The series list.</returns>
        public List<String> GetSeriesList()
        {
            // Returns the UIDs of all DICOM series first, then those of the evidence series.
            List<String> seriesList = new List<String>();

            foreach (Series series in _dcmSerieses)
            {
                seriesList.Add(series.SeriesInstanceUid);
            }

            foreach (Series series in _evidenceSeries)
            {
                seriesList.Add(series.SeriesInstanceUid);
            }

            return seriesList;
        }

        /// <summary>
        /// Gets the file list.
        /// </summary>
        /// <param name="rootDir">The root dir.</param>
        /// <param name="studyFolder">The study's folder under DICOM when a DICOMDIR is created.</param>
        /// <returns>The file list.</returns>
        public List<RetrieveFileInfo> GetFileList(String rootDir, String studyFolder)
        {
            // Reset first so that each listing starts the generator afresh instead of continuing
            // from an earlier call.
            _seriesNameGenerator.Reset();

            List<RetrieveFileInfo> fileList = new List<RetrieveFileInfo>();
            // DICOM files come before evidence files in the result.
            fileList.AddRange(GetFileList(rootDir, studyFolder, _dcmSerieses));
            fileList.AddRange(GetFileList(rootDir, studyFolder, _evidenceSeries));

            return fileList;
        }

        /// <summary>
        /// With CreateDicomDir, files go under rootDir\DICOM\studyFolder and results under
        /// rootDir\RESULTS_DATA; otherwise each series goes under rootDir\&lt;patient
        /// folder&gt;\&lt;study UID&gt; with RESULTS_DATA nested inside it.
        /// </summary>
        private List<RetrieveFileInfo> GetFileList(String rootDir, String studyFolder, List<Series> serieses)
        {
            List<RetrieveFileInfo> fileList = new List<RetrieveFileInfo>();
            foreach (Series series in serieses)
            {
                // if createDicomDir option is true use the default directory structure
                if (_studyRequest.CreateDicomDir)
                {
                    fileList.AddRange(series.GetFileList(LongPath.Combine(rootDir, "DICOM\\" + studyFolder),
                       LongPath.Combine(rootDir, "RESULTS_DATA"),
                       _seriesNameGenerator));
                }
                else
                {
                    // Save the study patient ID in the file clean name
                    string patID = "unknown";
                    // Only an empty ID goes straight to the 'unknown' folder; any other value is
                    // turned into a folder name below.
                    string patientID = _studyRequest.PatientId;
                    if (patientID != string.Empty)
                    {
                        // For example, ID "12/34:5" becomes "patID_12/34:5" here and
                        // "patID_12_34_5" after the replacements below.
                        patID = string.Format("patID_{0}", patientID);

                        // convert to UTF-8
                        Byte[] data = System.Text.Encoding.UTF8.GetBytes(patID);
                        // Encoding to UTF-8 and back leaves well-formed text unchanged; only
                        // unpaired surrogate characters come back as U+FFFD.
                        patID = System.Text.Encoding.UTF8.GetString(data);

                        // illegal char list [\/:*?"<>|]
                        string pattern = @"[\/:*?""<>|]";
                        string replacement = "_";
                        System.Text.RegularExpressions.Regex regEx = new System.Text.RegularExpressions.Regex(pattern);

                        // In this verbatim pattern \/ is an escaped slash, so the class holds no
                        // backslash; the next line replaces backslashes separately, which stops an
                        // ID from adding directory levels.
                        patID = regEx.Replace(patID, replacement);
                        patID = patID.Replace("\\", "_");

                        // The folder is created here only to test that the name is usable; the
                        // real path is rebuilt below from whatever patID survives.
                        string patPath = LongPath.Combine(
                            rootDir, string.Format("{0}\\{1}", patID, series.StudyInstanceUid));

                        // If illegal characters exist in string
                        // creating the directory will throw an exception
                        try
                        {
                            LongDirectory.Create(patPath);
                        }
                        catch (Exception)
                        {
                            Globals.Log.InfoFormat(
                                "PatientID for studyUID {0} contains illegal characters, placing in 'unknown' folder",
                                series.StudyInstanceUid);
                            patID = "unknown";
                        }
                    }
                    else
                    {
                        Globals.Log.InfoFormat(
                            "PatientID unknown for studyUID {0}, placing in 'unknown' folder",
                            series.StudyInstanceUid);
                    }

                    // The paths use the series' own study UID under the chosen patient folder,
                    // with RESULTS_DATA nested inside that study folder.
                    fileList.AddRange(series.GetFileList(
                        LongPath.Combine(rootDir, string.Format("{0}\\{1}", patID, series.StudyInstanceUid)),
                        LongPath.Combine(rootDir, string.Format("{0}\\{1}\\RESULTS_DATA", patID, series.StudyInstanceUid)),
                       _seriesNameGenerator));
                }
            }
            return fileList;
        }

        /// <summary>
        /// Searches the DICOM series, then the evidence series, and returns the first one whose UID
        /// matches, or null.
        /// </summary>
        private Series FindSeries(String seriesUid)
        {
            List<Series> tempSeries = new List<Series>();
            tempSeries.AddRange(_dcmSerieses);
            tempSeries.AddRange(_evidenceSeries);

            foreach (Series series in tempSeries)
            {
                if (series.SeriesInstanceUid == seriesUid)
                {
                    return series;
                }
            }

            return null;
        }

        private void PopulateStagedDcmInstances()
        {
            // Cleared before the null checks so that a rerun never keeps series or sizes from an
            // earlier call.
            _dcmSerieses.Clear();
            _sizeOfInstances = 0;

            // A missing request counts as an error, but a request without Instances does not; that
            // case leaves an empty list and a zero size.
            if (_studyRequest == null)
            {
                _hasError = true;
                return;
            }

            // There is no staged DICOM images to copy from the _studyRequest
            // Return from this so that _hasError flag is set to false
            if (_studyRequest.Instances == null)
            {
                return;
            }

            // One document owns every Series and Instance node built here, because XML nodes must
            // belong to the document they are appended into.
            XmlDocument xmlDoc = new XmlDocument();

            Dictionary<String, XmlElement> seriesNodeTable = new Dictionary<String, XmlElement>();
            foreach (Instance instance in _studyRequest.Instances)
            {
                // SE000008\CHS+00000326.dcm 
                // remove current file name
                // SE000008
                // remove current dir path
                // \SE00008
                string seriesInstanceUid = LongFile.GetFileName(LongPath.GetDirectoryName(instance.FilePath));

                // Files in the same folder share one key, so they become sibling Instance elements
                // under a single Series node.
                XmlElement seriesNode;
                if (!seriesNodeTable.ContainsKey(seriesInstanceUid))
                {

                    // create Series node
                    XmlAttribute attrOfSeries = xmlDoc.CreateAttribute("SeriesInstanceUID");
                    attrOfSeries.Value = seriesInstanceUid;

                    seriesNode = xmlDoc.CreateElement("Series");
                    seriesNode.Attributes.Append(attrOfSeries);

                    seriesNodeTable.Add(seriesInstanceUid, seriesNode);
                }
                else
                {
                    seriesNode = seriesNodeTable[seriesInstanceUid];
                }

                // A file without a .dcm ending adds no child, yet its folder still gets a Series
                // node, which can end up empty.
                PopulateXmlFromInstance(instance, seriesNode);
            }

            foreach (XmlElement seriesNode in seriesNodeTable.Values)
            {
                Globals.Log.DebugFormat("StudyInstanceUID: {0}", _studyRequest.StudyInstanceUid);

                // Each Series takes the study UID and the DICOMDIR flag from the request, not from
                // the XML.
                Series series = new Series(_studyRequest.StudyInstanceUid, _studyRequest.CreateDicomDir);
                try
                {
                    series.Add(seriesNode);
                }
                catch (Exception ex)
                {
                    // After a failed Add the series is still counted and kept, and this flag lets
                    // HasError report the failure.
                    _hasError = true;
                    Globals.Log.Error("Failed to add series node:\n" + seriesNode.InnerText, ex);
                }

                _sizeOfInstances += series.Size;
                _dcmSerieses.Add(series);
            }
        }

        private void PopulateStagedEvidences()
        {
            _evidenceSeries.Clear();
            _sizeOfEvidences = 0;

            if (_studyRequest == null)
            {
                _hasError = true;
                return;
            }

            // A request with no evidence is not an error; the list stays empty and the size stays
            // zero.
            if (_studyRequest.Evidence == null)
            {
                return;
            }

            Globals.Log.InfoFormat("PopulateStagedEvidences for StudyInstanceUID: {0}", _studyRequest.StudyInstanceUid);
            XmlDocument xmlDoc = new XmlDocument();

            // Each finding becomes its own Series keyed by its finding UID; an exception anywhere
            // in one finding sets the error flag and skips only that finding.
            foreach (Evidence evidence in _studyRequest.Evidence)
            {
                try
                {
                    Series series = new Series(_studyRequest.StudyInstanceUid, _studyRequest.CreateDicomDir);
                    int instanceCount = 0;

                    XmlAttribute attrOfSeries = xmlDoc.CreateAttribute("SeriesInstanceUID");
                    attrOfSeries.Value = evidence.FindingUID;
                    Globals.Log.Debug("Series UID: " + attrOfSeries.Value);

                    XmlElement seriesNode = null;
                    // A scratch container: the helper fills it with NonDicom and Instance
                    // children, which are then moved into the real series nodes below.
                    XmlElement nodeToPopulate = xmlDoc.CreateElement("dummy");
                    // instCount counts only .dcm files, while instanceCount counts the XML nodes
                    // handed to the series, which is at most two.
                    int instCount = PopulateXmlFromEvidence(evidence, nodeToPopulate);

                    System.IO.StringWriter stringWriter = new System.IO.StringWriter();
                    XmlTextWriter tw = new XmlTextWriter(stringWriter);
                    nodeToPopulate.WriteTo(tw);
                    Globals.Log.Debug("PopulateXmlFromEvidence: " + stringWriter.ToString());
                    Globals.Log.DebugFormat("InstanceCount: {0}", instCount.ToString());

                    XmlNodeList nonDicomNodes = nodeToPopulate.SelectNodes("NonDicom");
                    if (nonDicomNodes.Count > 0)
                    {
                        seriesNode = xmlDoc.CreateElement("NonDicoms");
                        // AppendChild moves each node out of the scratch element, so the matches
                        // are copied into a list before the loop detaches them.
                        foreach (XmlNode node in nonDicomNodes.Cast<XmlNode>().ToList())
                        {
                            seriesNode.AppendChild(node);
                        }

                        seriesNode.Attributes.Append(attrOfSeries);
                        // Non-DICOM files go in first as one NonDicoms node; the DICOM files then
                        // follow as a second node added to the same series.
                        series.Add(seriesNode);
                        instanceCount++;
                    }
                    // One DICOM file gives a Snapshot node and more than one gives a Batch node.
                    // For example, two .png and three .dcm files give a NonDicoms node with two
                    // children and a Batch with three, so instanceCount is 2.
                    if (instCount == 1)
                    {
                        XmlNodeList instances = nodeToPopulate.SelectNodes("Instance");
                        seriesNode = xmlDoc.CreateElement("Snapshot");
                        seriesNode.AppendChild(instances[0]);
                        seriesNode.Attributes.Append(attrOfSeries);
                        series.Add(seriesNode);
                        instanceCount++;
                    }
                    else if (instCount > 1)
                    {
                        XmlNodeList instances = nodeToPopulate.SelectNodes("Instance");
                        seriesNode = xmlDoc.CreateElement("Batch");
                        foreach (XmlNode node in instances.Cast<XmlNode>().ToList())
                        {
                            seriesNode.AppendChild(node);
                        }

                        seriesNode.Attributes.Append(attrOfSeries);
                        series.Add(seriesNode);
                        instanceCount++;
                    }


                    // A finding with no files adds no node and is dropped, so it adds nothing to
                    // the size or to the series list.
                    if (instanceCount > 0)
                    {
                        _sizeOfEvidences += series.Size;
                        // Unlike the DICOM instance total, the evidence size also includes
                        // non-DICOM files.
                        _sizeOfEvidences += series.SizeOfNonDicomFiles;
                        Globals.Log.Debug("EvidenceSize: " + _sizeOfEvidences.ToString());
                        _evidenceSeries.Add(series);
                    }
                }
                catch (Exception ex)
                {
                    _hasError = true;
                    Globals.Log.Error("Failed to add evidence node for :\n" + evidence.FindingUID, ex);
                }
            }
        }

        /// <summary>
        /// Looks only in the evidence list and returns the first series with the given UID, or
        /// null.
        /// </summary>
        private Series FindSnapshotSeries(String seriesInstanceUid)
        {
            foreach (Series series in _evidenceSeries)
            {
                if (series.SeriesInstanceUid == seriesInstanceUid)
                {
                    return series;
                }
            }

            return null;
        }


        /// <summary>
        /// Adds an Instance element with Path and Size for a .dcm file; the size is read from disk
        /// before the extension test, so other files are still measured but add nothing.
        /// </summary>
        private void PopulateXmlFromInstance(Instance instance, XmlElement parent)
        {
            XmlAttribute pathAttribute = parent.OwnerDocument.CreateAttribute("Path");
            XmlAttribute sizeAttribute = parent.OwnerDocument.CreateAttribute("Size");
            
            pathAttribute.Value = instance.FilePath;
            sizeAttribute.Value = LongFile.GetFileSize(pathAttribute.Value).ToString();

            XmlElement lastParsed = null;

            // The test is case-sensitive, so a name ending in .DCM is skipped.
            if (pathAttribute.Value.EndsWith(".dcm"))
            {
                lastParsed = parent.OwnerDocument.CreateElement("Instance");
            }

            if (lastParsed != null)
            {
                lastParsed.Attributes.Append(pathAttribute);
                lastParsed.Attributes.Append(sizeAttribute);
                parent.AppendChild(lastParsed);
            }
        }


        /// <summary>
        /// Appends one child per file: .dcm files become Instance elements with DcmPath and
        /// DcmSize, and other files become NonDicom elements with Path and Size. Returns the number
        /// of .dcm files.
        /// </summary>
        private int PopulateXmlFromEvidence(Evidence finding, XmlElement parent)
        {
            int instanceNumber = 0;

            foreach (string file in finding.Files)
            {
                XmlElement lastParsed = null;
                XmlAttribute pathAttribute = parent.OwnerDocument.CreateAttribute("Path");
                XmlAttribute sizeAttribute = parent.OwnerDocument.CreateAttribute("Size");

                pathAttribute.Value = file;
                sizeAttribute.Value = LongFile.GetFileSize(pathAttribute.Value).ToString();

                // The test is case-sensitive; for example, files a.dcm, b.jpg and c.DCM give one
                // Instance, two NonDicom and a return of 1.
                if (file.EndsWith(".dcm"))
                {
                    XmlAttribute dcmPathAttribute = parent.OwnerDocument.CreateAttribute("DcmPath");
                    XmlAttribute dcmSizeAttribute = parent.OwnerDocument.CreateAttribute("DcmSize");

                    dcmPathAttribute.Value = pathAttribute.Value;
                    dcmSizeAttribute.Value = sizeAttribute.Value;

                    lastParsed = parent.OwnerDocument.CreateElement("Instance");
                    lastParsed.Attributes.Append(dcmPathAttribute);
                    lastParsed.Attributes.Append(dcmSizeAttribute);
                    instanceNumber++;
                }
                else
                {
                    lastParsed = parent.OwnerDocument.CreateElement("NonDicom");
                    lastParsed.Attributes.Append(pathAttribute);
                    lastParsed.Attributes.Append(sizeAttribute);
                }

                if (lastParsed != null)
                {
                    parent.AppendChild(lastParsed);
                }
            }

            return instanceNumber;
        }
    }
}
