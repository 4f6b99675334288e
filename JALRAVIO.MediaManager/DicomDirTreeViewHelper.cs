/*
 * Builds a four-level tri-state tree (source directory, patient, study, series) from a DICOMDIR
 * XML description, and turns the checked part of that tree back into XML. FillDicomDirTree has to
 * run first: it clears the view and stores the source directory in the root node's Tag, each
 * study's UID in its study node's Tag, and each series' instance elements as a list of outer-XML
 * strings in its series node's Tag. PopulateInstances and GetExmapleFiles read only those Tags, so
 * they depend on that layout. Both join each ReferencedFileId onto the root directory to give a
 * full path. Patients, studies and series left with no children are not added to the tree.
 */
using SIL.FieldWorks.Common.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using JALRAVIO.Common;
using ClearCanvas.Dicom.Utilities.Anonymization;

namespace JALRAVIO.MediaManager.MediaManager
{
    static class DicomDirTreeViewHelper
    {
        /// <summary>
        /// Attribute on the root XML node that holds the DICOMDIR's directory; FillDicomDirTree
        /// reads it and keeps it as the root tree node's Tag.
        /// </summary>
        private const string _dicomDirFileDirectory = "DICOMDIRDirectory";

        /// <summary>
        /// Skips only nodes whose state is UncheckedNormal, so partly checked nodes are still
        /// entered and their children decide what is kept. Each kept instance element is copied
        /// into an Instances document, with its ReferencedFileId made absolute and a
        /// StudyInstanceUid attribute added. Each entered study yields a Study element holding its
        /// UID, display text and count of copied instances. Both documents are returned as XML
        /// strings. With an empty tree the results are a bare Instances element and a bare Studies
        /// element.
        /// </summary>
        public static void PopulateInstances(TriStateTreeView dicomDirTreeView, out string instances
            , out string studies)
        {
            // Two separate documents are used so that instance elements and study elements each
            // end up under their own single root.
            XmlDocument doc = new XmlDocument();
            XmlElement instancesElement = doc.CreateElement("Instances");

            XmlDocument studiesDoc = new XmlDocument();
            XmlElement studiesElement = studiesDoc.CreateElement("Studies");

            // The out values are assigned first, as the language requires; they are replaced by
            // the serialized documents at the end.
            instances = string.Empty;
            studies = string.Empty;
            foreach (TreeNode rootNode in dicomDirTreeView.Nodes)
            {
                // FillDicomDirTree set this Tag to the source directory; it is joined below with
                // each ReferencedFileId to form a full path.
                string directory = rootNode.Tag as string;

                if (dicomDirTreeView.GetChecked(rootNode) == TriStateTreeView.CheckState.UncheckedNormal)
                {
                    continue;
                }

                foreach (TreeNode patientTreeNode in rootNode.Nodes)
                {
                    if (dicomDirTreeView.GetChecked(patientTreeNode) == TriStateTreeView.CheckState.UncheckedNormal)
                    {
                        continue;
                    }

                    foreach (TreeNode studyTreeNode in patientTreeNode.Nodes)
                    {
                        if (dicomDirTreeView.GetChecked(studyTreeNode) == TriStateTreeView.CheckState.UncheckedNormal)
                        {
                            continue;
                        }
                        // Counted per study across all of its entered series, so a study that is
                        // entered but yields no instances still gets a Study element with
                        // NumberOfInstances of 0.
                        int numOfInstances = 0;
                        foreach (TreeNode seriesTreeNode in studyTreeNode.Nodes)
                        {
                            if (dicomDirTreeView.GetChecked(seriesTreeNode) == TriStateTreeView.CheckState.UncheckedNormal)
                            {
                                continue;
                            }

                            // FillSeriesTree stored the outer-XML list in this Tag; a series node
                            // without such a list adds nothing to the count.
                            List<string> nodes = seriesTreeNode.Tag as List<string>;
                            if (nodes != null)
                            {
                                foreach (string outerXml in nodes)
                                {
                                    // The fragment is created from doc so the parsed element
                                    // belongs to the document it is appended to. AppendChild moves
                                    // the fragment's nodes into instancesElement and returns the
                                    // first of them, which is the instance element itself.
                                    XmlDocumentFragment fragment = doc.CreateDocumentFragment();
                                    fragment.InnerXml = outerXml;
                                    XmlElement child = instancesElement.AppendChild(fragment) as XmlElement;

                                    // Change the path attribute to full path.
                                    child.Attributes["ReferencedFileId"].Value = LongPath.Combine(directory, child.Attributes["ReferencedFileId"].Value);
                                    // The UID comes from the study node's Tag, so every instance
                                    // carries the UID of the study it was listed under.
                                    child.SetAttribute("StudyInstanceUid", (string)studyTreeNode.Tag);
                                    numOfInstances++;
                                }
                            }
                        }
                        // Appended for every study that was entered, even when its count is zero.
                        XmlElement studyElement = studiesDoc.CreateElement("Study");
                        studyElement.SetAttribute("StudyInstanceUID", (string)studyTreeNode.Tag);
                        studyElement.SetAttribute("Text", studyTreeNode.Text);
                        studyElement.SetAttribute("NumberOfInstances", numOfInstances.ToString());

                        studiesElement.AppendChild(studyElement);
                    }
                }
            }

            // The roots are attached only after they are filled; InnerXml then serializes the
            // whole document, including its root.
            doc.AppendChild(instancesElement);
            instances = doc.InnerXml;

            studiesDoc.AppendChild(studiesElement);
            studies = studiesDoc.InnerXml;
        }
        /// <summary>
        /// Rebuilds the tree from scratch. The root node is labelled with the translated "Source:"
        /// text followed by the directory, and it keeps the directory in its Tag. Each child of the
        /// XML root is handed to FillPatientTree as a patient. The DICOMDIRDirectory attribute must
        /// be present on the XML root. After filling, the tree is fully expanded and its root is
        /// set to CheckedNormal.
        /// </summary>
        public static void FillDicomDirTree(TriStateTreeView dicomDirTreeView, XmlNode root)
        {
            dicomDirTreeView.Nodes.Clear();

            string path = root.Attributes[_dicomDirFileDirectory].Value;
            TreeNode dicomDirTreeNode = new TreeNode(string.Format("{0} {1}",
                "Source:".Tr(), path));
            dicomDirTreeNode.Tag = path;

            dicomDirTreeView.Nodes.Add(dicomDirTreeNode);

            foreach (XmlNode patientXmlNode in root.ChildNodes)
            {
                FillPatientTree(patientXmlNode, dicomDirTreeNode);
            }
            dicomDirTreeView.ExpandAll();
            dicomDirTreeView.SetChecked(dicomDirTreeNode, TriStateTreeView.CheckState.CheckedNormal);
        }

        /// <summary>
        /// Maps each study UID to the full path of one file from that study: the first instance of
        /// the study's first series. Check states are ignored, so unchecked studies are included
        /// too. Studies with no series are skipped. When two study nodes share a UID, the later one
        /// overwrites the earlier entry.
        /// </summary>
        public static Dictionary<string, string> GetExmapleFiles(TriStateTreeView dicomDirTreeView)
        {
            Dictionary<string, string> exampleFiles = new Dictionary<string, string>();

            foreach (TreeNode rootNode in dicomDirTreeView.Nodes)
            {
                string directory = rootNode.Tag as string;
                foreach (TreeNode patientTreeNode in rootNode.Nodes)
                {
                    foreach (TreeNode studyTreeNode in patientTreeNode.Nodes)
                    {
                        if (studyTreeNode != null && studyTreeNode.Nodes.Count > 0)
                        {
                            List<string> outerXmlElements = studyTreeNode.Nodes[0].Tag as List<string>;
                            if (outerXmlElements != null && outerXmlElements.Count > 0)
                            {
                                string file = GetAttribute(outerXmlElements[0], "ReferencedFileId");
                                exampleFiles[(string)studyTreeNode.Tag] = LongPath.Combine(directory, file);
                            }
                        }
                    }
                }
            }
            return exampleFiles;
        }
        #region Private Methods

        /// <summary>
        /// Parses a stored outer-XML string and returns one attribute of its root element. Null or
        /// empty inputs raise ArgumentException. The attribute must exist on that element.
        /// </summary>
        private static string GetAttribute(string xmlString, string attribute)
        {
            if (string.IsNullOrEmpty(xmlString))
            {
                throw new ArgumentException("XML string must be specified.", "xmlString");
            }
            if (string.IsNullOrEmpty(attribute))
            {
                throw new ArgumentException("Attrinute string must be specified.", "attribute");
            }

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xmlString);

            return doc.DocumentElement.Attributes[attribute].Value;
        }
        /// <summary>
        /// SpecificCharacterSet is optional and defaults to empty. The patient name is unescaped
        /// and then decoded with it, and the same character set is passed on to every study.
        /// GetNodeCount(false) counts direct children only, so the patient node is added only if at
        /// least one of its studies survived.
        /// </summary>
        private static void FillPatientTree(XmlNode patient, TreeNode parentTreeNode)
        {
            string specificCharacterSet = string.Empty;
            if (patient.Attributes["SpecificCharacterSet"] != null)
            {
                specificCharacterSet = patient.Attributes["SpecificCharacterSet"].Value;
            }
            string patientName = Globals.UnescapeXml(patient.Attributes["PatientsName"].Value);
            patientName = SpecificCharacterSetParserForAnonymization.Parse(patientName, specificCharacterSet);
            TreeNode patientTreeNode = new TreeNode(string.Format("{0} {1}", "Patient:".Tr(), patientName));

            foreach (XmlNode study in patient.ChildNodes)
            {
                FillStudyTree(study, patientTreeNode, specificCharacterSet);
            }

            if (patientTreeNode.GetNodeCount(false) > 0)
            {
                parentTreeNode.Nodes.Add(patientTreeNode);
            }
        }

        /// <summary>
        /// The description is decoded with the patient's character set. The study's UID goes into
        /// the Tag, which PopulateInstances and GetExmapleFiles read back. The node is added only
        /// if at least one series survived.
        /// </summary>
        private static void FillStudyTree(XmlNode study, TreeNode parentTreeNode, string specificCharacterSet)
        {
            string studyDescription = study.Attributes["StudyDescription"].Value;
            studyDescription = SpecificCharacterSetParserForAnonymization.Parse(studyDescription, specificCharacterSet);

            TreeNode studyTreeNode = new TreeNode(string.Format("{0} {1}", "Study:".Tr(), studyDescription));
            studyTreeNode.Tag =  study.Attributes["StudyInstanceUid"].Value;

            foreach (XmlNode series in study.ChildNodes)
            {
                FillSeriesTree(series, studyTreeNode);
            }
            if (studyTreeNode.GetNodeCount(false) > 0)
            {
                parentTreeNode.Nodes.Add(studyTreeNode);
            }
        }

        /// <summary>
        /// The label counts every child of the series before filtering. For example, SeriesNumber
        /// 3, Modality CT and 120 children give "Series3: CT, 120 instances", with the fixed words
        /// translated.
        /// </summary>
        private static void FillSeriesTree(XmlNode series, TreeNode parentTreeNode)
        {
            TreeNode seriesTreeNode = new TreeNode(string.Format("{0}{1}: {2}, {3} {4}",
                "Series".Tr(), series.Attributes["SeriesNumber"].Value, series.Attributes["Modality"].Value,
                series.ChildNodes.Count, "instances".Tr()));

            XmlNodeList instances = series.ChildNodes;

            List<string> instanceOuterXmlList = new List<string>();
            foreach (XmlNode instance in instances)
            {
                // Every child must pass both checks; a single child that fails drops the whole
                // series.
                if (instance.Attributes.Count > 0 && instance.Attributes["ReferencedFileId"] != null)
                {
                    instanceOuterXmlList.Add(instance.OuterXml);
                }
                else
                {
                    // If there is a non-image instance, it is considered have attributes ReferencedFileSequence.
                    // In this case, we must return directly. That means this series will not be listed in the treeview.
                    return;
                }
            }
            seriesTreeNode.Tag = instanceOuterXmlList;

            // A series with no children produces an empty list and is not added. This can leave
            // its study, and in turn its patient, without children, so they are dropped as well.
            if (instanceOuterXmlList.Count > 0)
            {
                parentTreeNode.Nodes.Add(seriesTreeNode);
            }
        }
        #endregion
    }
}
