/*
 * Applies a JSON-described modification request to DICOM files on disk: it loads each file, edits
 * tags in place and saves it over the original. For each file, ApplyModificationsHelper runs the
 * steps in a fixed order: work out the character set and encoded values, capture or blank private
 * tags, optionally anonymize, apply adjustments, then apply evidence-only changes (series and
 * private tag handling, secondary capture conversion, grayscale, size reduction). Values that must
 * survive anonymization are collected into lists before the anonymizer runs and written back
 * afterwards by ApplyDicomAdjustments. State is shared across files within one request: a cache of
 * encoded strings per character set, an instance-number counter and a SeriesLevelAttributes object
 * shared by consecutive evidence groups. The injected clock supplies every generated date, time
 * and tick value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using ClearCanvas.Dicom;
using ClearCanvas.Dicom.Utilities.Anonymization;
using Newtonsoft.Json;
using JALRAVIO.Common;
using JALRAVIO.Logging;
using LongFile = JALRAVIO.Common.LongFile;
using ValidationOptions = ClearCanvas.Dicom.Utilities.Anonymization.ValidationOptions;

namespace JALRAVIO.Dicom.Modify
{
    using static ClearCanvasAnony;

    public class Modifications
    {
        /// <summary>
        /// Every log call in this class goes through this shared logger.
        /// </summary>
        private ILog _log = Globals.Logger;
        /// <summary>
        /// Keywords read once in the constructor and passed to GetDescriptionHelper when
        /// Study/Series Description, Protocol Name and Body Part Examined are kept through
        /// anonymization. It stays empty, or only partly filled, if the XML file is missing or
        /// cannot be parsed.
        /// </summary>
        private List<string> _descriptionKeywordsList = new List<string>();

        /// <summary>
        /// The keyword file is looked up next to the module that holds this class, joined with a
        /// backslash separator, for example "&lt;module folder&gt;\DescriptionKeywords.xml".
        /// </summary>
        private string _descriptionKeywordsListFile = $"{Path.GetDirectoryName(typeof(Modifications).Assembly.GetModules()[0].FullyQualifiedName)}\\DescriptionKeywords.xml";

        // Added a dictionary, original string as key, encoded string as value, for each Specific Character Set.
        private readonly Dictionary<string, Dictionary<string, string>> _charSetEncodedStrings = new
            Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Offset added to each InstanceNumber adjustment and advanced after every use, so
        /// successive files get consecutive numbers. ApplyModifications resets it to zero only at
        /// the start of each evidence adjustment group.
        /// </summary>
        private int instanceNumberIncrementer;

        /// <summary>
        /// Injected time source for generated dates, SeriesLevelAttributes and viewset ticks, so
        /// tests can fix "now".
        /// </summary>
        private readonly IClock clock;
        /// <summary>
        /// A hex group number kept as a string. It is compared as text against
        /// DicomAdjustment.Group, so the adjustment must carry exactly "5653". It is parsed with
        /// base 16 wherever a numeric group is needed.
        /// </summary>
        private readonly string VITAL_TAG_GROUP = "5653";

        /// <summary>
        /// The keyword file is read once here. A read failure is only logged, so construction never
        /// fails because of it.
        /// </summary>
        public Modifications(IClock clock)
        {
            this.clock = clock;
            ReadDescriptionKeywordsFromFile();
        }

        /// <summary>
        /// Entry point for raw JSON. Any deserialization failure is rethrown as a
        /// JsonSerializationException whose message is the full text of the original exception. A
        /// JSON literal of "null" deserializes to null, which the overload below ignores.
        /// </summary>
        public void ApplyModifications(string requestStr)
        {
            _log.Debug($"Modification request : {requestStr}");
            ModificationRequest modRequest = null;
            try
            {
                modRequest = JsonConvert.DeserializeObject<ModificationRequest>(requestStr);
            }
            catch (Exception e)
            {
                throw new JsonSerializationException(e.ToString());
            }

            ApplyModifications(modRequest);
        }

        /// <summary>
        /// Processes plain instances first, then evidence groups, and saves every touched file in
        /// place. A null request does nothing.
        /// </summary>
        public void ApplyModifications(ModificationRequest modificationRequest)
        {
            if (modificationRequest == null)
            {
                return;
            }

            // The per-character-set cache of encoded strings belongs to one request only. Clearing
            // it here stops values encoded for a previous request's adjustments from being reused.
            _charSetEncodedStrings.Clear();
            // Only the request-level DicomAdjustments are gathered here. Each evidence group's own
            // adjustments are added per file in ApplyModificationsHelper.
            var stringsToEncode = GetStringsToEncodeFromDicomAdjustments(modificationRequest);

            // One anonymizer is shared by every file in the request. Relaxed validation lets it
            // process files that would fail the library's stricter checks.
            var dicomAnony = new DicomAnonymizer();
            dicomAnony.ValidationOptions = ValidationOptions.RelaxAllChecks;

            // Passed down as the iteration number used in viewset values. Plain instances always
            // receive 0, and evidence files receive 1, 2, 3… across all groups in the request.
            var index = 0;

            if (modificationRequest.Instances != null)
            {
                foreach (var instance in modificationRequest.Instances)
                {
                    // Plain instances are only touched when there is at least one request-level
                    // adjustment. With none, the instance files are neither loaded nor saved, even
                    // if DicomModifications is set.
                    if (modificationRequest.DicomAdjustments == null ||
                        modificationRequest.DicomAdjustments.Count == 0)
                        continue;

                    ApplyModificationsHelper(instance.FilePath, modificationRequest, stringsToEncode, null,
                        null, dicomAnony, index);
                }
            }

            if (modificationRequest.EvidenceAdjustments != null)
            {
                // The first evidence groups share this object until a Series Number (0020,0011)
                // adjustment appears.
                SeriesLevelAttributes seriesLevelAttributes = new SeriesLevelAttributes(clock);
                string currentSeriesNumber = null;

                foreach (var evidenceAdjustment in modificationRequest.EvidenceAdjustments.Where(e => e.Files != null))
                {
                    var seriesNumberAdjustment = evidenceAdjustment.Adjustments?.Find(dicomAdjustment =>
                        dicomAdjustment.Group == "0020" && dicomAdjustment.Element == "0011");
                    
                    // A new SeriesLevelAttributes is created only when the Series Number
                    // adjustment value differs from the previous one. Groups with no Series Number
                    // adjustment, or a repeated value, keep sharing the current attributes. For
                    // example, values "10", "10", "11" produce two series objects.
                    if(seriesNumberAdjustment != null && currentSeriesNumber != seriesNumberAdjustment.Value)
                    {
                        currentSeriesNumber = seriesNumberAdjustment.Value;
                        seriesLevelAttributes = new SeriesLevelAttributes(clock);
                    }

                    // Restarts instance numbering for each group. With an InstanceNumber
                    // adjustment of "1" and three files, the sorted files get 1, 2 and 3.
                    instanceNumberIncrementer = 0;

                    // Files are processed in InstanceNumber order, so the renumbering above
                    // follows the original instance order.
                    foreach (var evidenceFile in SortedFileNames(evidenceAdjustment.Files))
                    {
                        index++;
                        _log.Debug($"Applying modifications on Evidence: {evidenceFile}");
                        ApplyModificationsHelper(evidenceFile, modificationRequest, stringsToEncode, seriesLevelAttributes, evidenceAdjustment, dicomAnony,
                            index);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps only names ending in ".dcm", in any case, so every name passed on has a dot before
        /// its extension. The result is lazy: each file is loaded to read its InstanceNumber when
        /// the caller enumerates it, and loaded again later for modification. A missing or
        /// unreadable InstanceNumber yields -1, which sorts before all real numbers. OrderBy is
        /// stable, so ties keep their list order.
        /// </summary>
        private static IEnumerable<string> SortedFileNames(List<string> fileNames)
        {
            return fileNames.Where(f => f.EndsWith(".dcm", StringComparison.InvariantCultureIgnoreCase)).OrderBy(f =>
            {
                var dicomFile = new DicomFile(f);
                dicomFile.Load();
                return dicomFile.DataSet[DicomTags.InstanceNumber].GetInt16(0, -1);
            });
        }

        /// <summary>
        /// Runs every step for one file and saves it once at the end. seriesLevelAttributes and
        /// evidenceAdjustment are null for plain instances, which turns off the evidence-only
        /// steps. A throw that escapes any step leaves the file unsaved.
        /// </summary>
        private void ApplyModificationsHelper(string dicomFileName, ModificationRequest modificationRequest,
            List<string> stringsToEncodeFromDicomAdjustments, SeriesLevelAttributes seriesLevelAttributes,
            EvidenceAdjustment evidenceAdjustment, DicomAnonymizer dicomAnony, int iteration)
        {
            List<DicomTagValue> dicomTags = new List<DicomTagValue>();
            Dictionary<DicomTag, Dictionary<DicomSequenceItem, List<DicomTagValue>>> sequenceList =
                new Dictionary<DicomTag, Dictionary<DicomSequenceItem, List<DicomTagValue>>>();

            var dicomFile = new DicomFile(dicomFileName);
            dicomFile.Load();

            // A copy is made so that this file's evidence-group strings do not pile up in the list
            // shared by all files.
            var stringsToEncodeForCurrentFile = new List<string>(stringsToEncodeFromDicomAdjustments);
            if (evidenceAdjustment?.Adjustments != null)
            {
                foreach (var dicomAdjustment in evidenceAdjustment.Adjustments)
                {
                    var stringToEncode = GetStringToEncodeFromAdjustment(dicomAdjustment);
                    if (!string.IsNullOrEmpty(stringToEncode))
                    {
                        stringsToEncodeForCurrentFile.Add(stringToEncode);
                    }
                }
            }

            // The character set is read before any tag is changed. Both the new set and the
            // encoded values below are based on the file's original set.
            var specificCharsetInDicom = dicomFile.DataSet.SpecificCharacterSet;
            var updatedDicomSpecificCharset =
                GetSpecificCharacterSet(stringsToEncodeForCurrentFile, specificCharsetInDicom);
            // Encoded values are cached by this original character set, so files sharing a set
            // reuse one dictionary for the whole request.
            var asciiToEncodedStrings =
                GetAsciiEncodedStringsFromAdjustments(modificationRequest, specificCharsetInDicom);

            // This must run before anything else adds to dicomTags, because
            // ApplyDicomModifications replaces both lists through ref. Values retained earlier
            // would otherwise be lost.
            if (modificationRequest.DicomModifications != null)
            {
                ApplyDicomModifications(dicomFile, modificationRequest.DicomModifications, ref dicomTags,
                    ref sequenceList);
            }

            if (!string.IsNullOrEmpty(modificationRequest.AdjustmentType))
            {
                // The type name is compared case-insensitively, so "anonymize" also matches. Every
                // value that should survive is copied into dicomTags before Anonymize runs and is
                // restored later in ApplyDicomAdjustments.
                if (modificationRequest.AdjustmentType.Equals("Anonymize", StringComparison.InvariantCultureIgnoreCase))
                {
                    _log.Debug($"Anonymizing Dicom Instance: {dicomFileName} ");

                    // The order should be - Anonymize first and then retain Description and Retain Date time fields.

                    // Retain Study/Series Description
                    dicomTags.AddRange(RetainDescriptions(dicomFile, modificationRequest.DicomAdjustments));

                    // Retain or Adjust Date/Time
                    dicomTags.AddRange(RetainOrAdjustDateTimes(dicomFile));

                    // A failure here only costs the retained UIDs or Series Number. It is logged
                    // and anonymization still goes ahead.
                    try
                    {
                        // Pulling Series instance UID from FMS finding and preserving them in dicom tags.
                        if (dicomFile.DataSet.Contains(DicomTag.GetTagValue(
                            Convert.ToUInt16("0AA3", 16),
                            Convert.ToUInt16("0010", 16))))
                        {
                            // Both UIDs are added only after both reads succeed, so a failure on
                            // the second read keeps neither.
                            List<DicomTagValue> seriesUid = new List<DicomTagValue>();
                            var seriesUidString = dicomFile.DataSet[DicomTags.SeriesInstanceUid].GetString(0, "");
                            seriesUid.Add(new DicomTagValue
                            { tag = dicomFile.DataSet[DicomTags.SeriesInstanceUid].Tag, value = seriesUidString });

                            var sopUidString = dicomFile.DataSet[DicomTags.SopInstanceUid].GetString(0, "");
                            seriesUid.Add(new DicomTagValue
                            { tag = dicomFile.DataSet[DicomTags.SopInstanceUid].Tag, value = sopUidString });

                            dicomTags.AddRange(seriesUid);

                            _log.Debug(
                                $"Retaining SeriesInstanceUID, SOPInstanceUID for FMS finding. SeriesInstanceUID = {seriesUidString} -- SopInstanceUID = {sopUidString}");
                        }

                        // The Series Number is kept on every anonymized file. It is written back
                        // after the request-level adjustments, so it overrides a request-level
                        // Series Number adjustment. An evidence group's Series Number adjustment
                        // still wins, because that runs later.
                        List<DicomTagValue> seriesNumber = new List<DicomTagValue>();
                        var seriesNumberString = dicomFile.DataSet[DicomTags.SeriesNumber].GetString(0, "");
                        seriesNumber.Add(new DicomTagValue
                            { tag = dicomFile.DataSet[DicomTags.SeriesNumber].Tag, value = seriesNumberString });
                        dicomTags.AddRange(seriesNumber);

                        _log.Debug(
                            $"Retaining SeriesNumber = {seriesNumberString}");
                    }
                    catch (Exception e)
                    {
                        _log.Error(
                            $"Error getting seriesUID and sopUID from FMS finding for anonymization. Ex = {e.ToString()}");
                    }

                    // The anonymizer changes the loaded dataset in place. Values captured above
                    // are put back only when AdjustmentType is not "None".
                    dicomAnony.Anonymize(dicomFile);
                }

                // Any non-empty type except "None", including "Anonymize", applies the
                // request-level adjustments and then restores the retained tags and sequences. If
                // AdjustmentType is null or empty, the retained private tags collected above are
                // never written back.
                if (!modificationRequest.AdjustmentType.Equals("None", StringComparison.InvariantCultureIgnoreCase))
                {
                    ApplyDicomAdjustments(dicomFile, modificationRequest.DicomAdjustments, asciiToEncodedStrings,
                        dicomTags, sequenceList);
                }

            }

            // Evidence-group adjustments run after the request-level ones, so they win on the same
            // tag. No retained lists are passed, so nothing is restored a second time.
            if (modificationRequest.EvidenceAdjustments != null && evidenceAdjustment != null && evidenceAdjustment.Adjustments != null)
            {
                ApplyDicomAdjustments(dicomFile, evidenceAdjustment.Adjustments, asciiToEncodedStrings);
            }

            if (modificationRequest.EvidenceDicomModifications != null)
            {
                // Plain instances pass a null seriesLevelAttributes, so only evidence files reach
                // this step.
                if(seriesLevelAttributes != null)
                {
                    ApplyEvidenceDicomModications(dicomFile, evidenceAdjustment, modificationRequest.EvidenceDicomModifications, seriesLevelAttributes, dicomFileName,
                        iteration);
                }
            }

            // The new set is written only after every value has been set. ApplyDicomAdjustments
            // reads the dataset's current set when encoding private tags, so writing it earlier
            // would change that encoding. An empty result leaves the file's set as it was.
            if (!string.IsNullOrEmpty(updatedDicomSpecificCharset))
            {
                // Setting the new Specific Character Set after the tags have been handled.
                dicomFile.DataSet[DicomTags.SpecificCharacterSet].SetStringValue(updatedDicomSpecificCharset);
            }

            _log.Debug($"Saving dicom instance: {dicomFileName}");
            dicomFile.Save();
        }

        /// <summary>
        /// Applies each adjustment in list order, then writes back the retained plain tags and
        /// sequences, so the retained values override adjustments on the same tag. A null
        /// adjustment list is treated as empty.
        /// </summary>
        private void ApplyDicomAdjustments(DicomFile dicomFile, List<DicomAdjustment> dicomAdjustments,
            Dictionary<string, string> encodedStrings, List<DicomTagValue> retainedDicomTags = null, Dictionary<DicomTag, Dictionary<DicomSequenceItem, List<DicomTagValue>>> retainedSequenceList = null)
        {
            _log.Debug($"Applying Dicom Adjustments to: {dicomFile.Filename}");
            var currentSpecificCharacterSet = dicomFile.DataSet.SpecificCharacterSet;

            foreach (var dicomAdjustment in dicomAdjustments ?? new List<DicomAdjustment>())
            {
                // These hex parses sit outside the try, so a non-hex Group or Element aborts the
                // whole file instead of being skipped.
                var group = Convert.ToUInt16(dicomAdjustment.Group, 16);
                var element = Convert.ToUInt16(dicomAdjustment.Element, 16);
                var dicomTag = DicomTag.GetTagValue(group, element);

                try
                {
                    var adjustmentValue = dicomAdjustment.Value;
                    // Values that need a non-ASCII character set are swapped for their encoded
                    // form, looked up by the original text.
                    if (dicomAdjustment.Value != null && encodedStrings.ContainsKey(dicomAdjustment.Value))
                    {
                        adjustmentValue = encodedStrings[dicomAdjustment.Value];
                    }

                    // The counter advances only after a successful parse. A non-numeric or null
                    // value throws, the adjustment is skipped with a log entry, and the counter is
                    // unchanged. The counter advances even when the file has no InstanceNumber
                    // attribute.
                    if (dicomTag == DicomTags.InstanceNumber)
                    {
                        var instanceNumber = int.Parse(adjustmentValue) + instanceNumberIncrementer;
                        instanceNumberIncrementer++;
                        adjustmentValue = instanceNumber.ToString();
                    }

                    // For an existing tag, Delete empties it, and an empty Value sets an empty
                    // string. The empty check uses the raw Value, not the encoded one.
                    if (dicomFile.DataSet.Contains(dicomTag))
                    {
                        if (dicomAdjustment.Delete)
                        {
                            dicomFile.DataSet[dicomTag].SetEmptyValue();
                        }
                        else if (string.IsNullOrEmpty(dicomAdjustment.Value))
                        {
                            dicomFile.DataSet[dicomTag].SetStringValue("");
                        }
                        else
                        {
                            dicomFile.DataSet[dicomTag].SetStringValue(adjustmentValue);
                        }
                    }
                    else
                    {
                        // An absent tag is created only for a non-empty Value, and Delete plays no
                        // part in this branch.
                        if (!string.IsNullOrEmpty(dicomAdjustment.Value))
                        {
                            // Tags in the private group are built by hand with a VR from
                            // GetPrivateTagVRFromAdjustment, using the adjustment's Name with its
                            // spaces removed. They are encoded with the file's current character
                            // set, not the cached dictionary.
                            if (dicomAdjustment.Group.Equals(VITAL_TAG_GROUP))
                            {
                                DicomVr privateTagVr = GetPrivateTagVRFromAdjustment(dicomAdjustment);
                                var privateDicomTag = new DicomTag(dicomTag, dicomAdjustment.Name,
                                    dicomAdjustment.Name.Replace(" ", ""), privateTagVr, false, 1, 1, false);

                                if (ClearCanvasAnony.VRsToEncode.Contains(privateTagVr))
                                {
                                    adjustmentValue =
                                        SpecificCharacterSetParserForAnonymization.Unparse(currentSpecificCharacterSet,
                                            dicomAdjustment.Value);
                                }

                                dicomFile.DataSet[privateDicomTag].SetStringValue(adjustmentValue);
                                _log.Debug(
                                    $"Creating Dicom Tag: ({dicomAdjustment.Group},{dicomAdjustment.Element}) successful.");
                            }
                            else
                            {
                                // Other tags are created through the dataset indexer and given the
                                // value by appending a string.
                                dicomFile.DataSet[dicomTag].AppendString(adjustmentValue);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    _log.Error(
                        $"Skipping: group{@group}/element{element}: {dicomAdjustment.Name}, error: {e}");
                }
            }

            // Each retained tag replaces any existing attribute with a fresh copy and then gets
            // the value captured before anonymization or adjustment.
            if(retainedDicomTags != null)
            {
                foreach (DicomTagValue dicomTagValue in retainedDicomTags)
                {
                    DicomAttribute attribute = dicomTagValue.tag.CreateDicomAttribute();
                    dicomFile.DataSet[dicomTagValue.tag] = attribute.Copy();
                    dicomFile.DataSet[dicomTagValue.tag].Values = dicomTagValue.value;
                }
            }

            if(retainedSequenceList != null)
            {
                // Each retained private sequence is rebuilt from new items filled with the
                // captured tag/value pairs, replacing whatever the sequence holds now.
                foreach (KeyValuePair<DicomTag, Dictionary<DicomSequenceItem, List<DicomTagValue>>> entry in retainedSequenceList)
                {
                    List<DicomSequenceItem> sequenceList = new List<DicomSequenceItem>();

                    _log.Debug($"Adding back sequence: ({entry.Key.Group.ToString("X")},{entry.Key.Element.ToString("X")})");

                    foreach (KeyValuePair<DicomSequenceItem, List<DicomTagValue>> sequenceEntry in entry.Value)
                    {
                        _log.Debug($"Adding back sequence item");

                        DicomSequenceItem item = new DicomSequenceItem();

                        foreach(DicomTagValue privateTag in sequenceEntry.Value)
                        {
                            item[privateTag.tag].Values = privateTag.value;
                        }

                        sequenceList.Add(item);
                    }

                    dicomFile.DataSet[entry.Key].Values = sequenceList.ToArray();
                }
            }
        }

        /// <summary>
        /// Only two elements of the private group have a known VR: "0010" gives LO and "1018" gives
        /// SH. Every other element, or any other group, gives UN. The match is exact text, so "10"
        /// does not match "0010".
        /// </summary>
        private DicomVr GetPrivateTagVRFromAdjustment(DicomAdjustment dicomAdjustment)
        {
            var privateTagVr = DicomVr.UNvr;
            if (dicomAdjustment.Group.Equals(VITAL_TAG_GROUP))
            {
                if (dicomAdjustment.Element.Equals("0010"))
                {
                    privateTagVr = DicomVr.LOvr;
                }
                if (dicomAdjustment.Element.Equals("1018"))
                {
                    privateTagVr = DicomVr.SHvr;
                }
            }

            return privateTagVr;
        }

        /// <returns>Returns the Specific Character Set (as single value or comma separated value to be used for encoding.)
        ///  It accepts a list of strings for which the character set is calculated.
        /// </returns>
        private string GetSpecificCharacterSet(List<string> stringsToEncode,
            string specificCharsetInDicom)
        {
            _log.Debug("GetSpecificCharacterSet:: specificCharsetInDicom: " + specificCharsetInDicom + " ");
            // The calculation is handed to ClearCanvasAnony. The result can be a single term or a
            // comma-separated list. ApplyModificationsHelper writes it only when it is non-empty.
            var specificCharacterSet = ClearCanvasAnony.GetSpecificCharacterSet(stringsToEncode, specificCharsetInDicom);
            _log.Debug("GetSpecificCharacterSet:: return specificCharacterSet: " + specificCharacterSet + " ");
            return specificCharacterSet;
        }

        /// <returns>Returns a dictionary with the original string as key and its encoded equivalent as value.
        /// ModificationRequest contains all the Unicode strings needed for applying encoding on.
        /// </returns>
        private Dictionary<string, string> GetAsciiEncodedStringsFromAdjustments(
            ModificationRequest modificationRequest, string specificCharacterSetInDicomFile)
        {
            // Results are cached by the file's character set for the rest of the request. A second
            // file with the same set skips all encoding work.
            if (_charSetEncodedStrings.ContainsKey(specificCharacterSetInDicomFile))
            {
                return _charSetEncodedStrings[specificCharacterSetInDicomFile];
            }

            // Every adjustment in the request, at request level and in every evidence group, is
            // encoded against this character set. One dictionary therefore covers every file with
            // this set.
            var encodedStrings = new Dictionary<string, string>();

            // Sum all adjustments where encoding is needed
            List<DicomAdjustment> dicomAdjustments = new List<DicomAdjustment>();
            if (modificationRequest.DicomAdjustments != null)
            {
                dicomAdjustments.AddRange(modificationRequest.DicomAdjustments);
            }

            if (modificationRequest.EvidenceAdjustments != null)
            {
                foreach (var evidenceAdjustment in modificationRequest.EvidenceAdjustments)
                {
                    if (evidenceAdjustment.Adjustments != null)
                    {
                        dicomAdjustments.AddRange(evidenceAdjustment.Adjustments);
                    }
                }
            }

            foreach (var dicomAdjustment in dicomAdjustments)
            {
                // These parses are outside the try, so a bad hex Group or Element ends the whole
                // call instead of skipping one entry.
                var group = Convert.ToUInt16(dicomAdjustment.Group, 16);
                var element = Convert.ToUInt16(dicomAdjustment.Element, 16);
                var dicomTag = DicomTag.GetTagValue(group, element);
                var dicomTagFromDictionary = DicomTagDictionary.GetDicomTag(Convert.ToUInt16(dicomAdjustment.Group, 16),
                    Convert.ToUInt16(dicomAdjustment.Element, 16));

                try
                {
                    // An element missing from the tag dictionary makes the VR lookup throw, and
                    // that adjustment is logged and skipped. Duplicate or null values make Add
                    // throw in the same way, so only the first encoding of a repeated value is
                    // kept.
                    if (ClearCanvasAnony.VRsToEncode.Contains(dicomTagFromDictionary.VR))
                    {
                        _log.Debug($"Dicom Value before encoding: {dicomAdjustment.Value}");
                        var encodedvalue =
                            SpecificCharacterSetParserForAnonymization.Unparse(specificCharacterSetInDicomFile,
                                dicomAdjustment.Value);
                        _log.Debug($"Dicom Value after encoding: {encodedvalue}");
                        encodedStrings.Add(dicomAdjustment.Value, encodedvalue);
                    }
                }
                catch (Exception e)
                {
                    _log.Error(
                        $"Skipping: group{@group}/element{element}: {dicomAdjustment.Name}, error: {e}");
                }
            }

            // The dictionary is cached even when it is empty, so the same character set is not
            // processed again.
            _charSetEncodedStrings[specificCharacterSetInDicomFile] = encodedStrings;

            return encodedStrings;
        }

        /// <summary>
        /// Gathers the raw values of request-level adjustments whose tag has a VR that needs
        /// character-set encoding. These feed the character-set choice for every file.
        /// </summary>
        private List<string> GetStringsToEncodeFromDicomAdjustments(ModificationRequest modificationRequest)
        {
            var modificationStringsToEncode = new List<string>();
            if (modificationRequest.DicomAdjustments == null)
            {
                return modificationStringsToEncode;
            }

            foreach (var dicomAdjustment in modificationRequest.DicomAdjustments)
            {
                var stringToEncode = GetStringToEncodeFromAdjustment(dicomAdjustment);
                if (!string.IsNullOrEmpty(stringToEncode))
                {
                    modificationStringsToEncode.Add(stringToEncode);
                }
            }

            return modificationStringsToEncode;
        }

        /// <summary>
        /// Returns the adjustment's value only for a known tag whose VR needs encoding, and an
        /// empty string otherwise. Callers drop empty results, so an empty value and a
        /// non-encodable tag are handled alike.
        /// </summary>
        private string GetStringToEncodeFromAdjustment(DicomAdjustment dicomAdjustment)
        {
            var dicomTagFromDictionary = DicomTagDictionary.GetDicomTag(Convert.ToUInt16(dicomAdjustment.Group, 16),
                        Convert.ToUInt16(dicomAdjustment.Element, 16));
            if (dicomTagFromDictionary != null && ClearCanvasAnony.VRsToEncode.Contains(dicomTagFromDictionary.VR))
            {
                return dicomAdjustment.Value;
            }

            return string.Empty;
        }

        /// <returns>A List of DicomTagValue containing Study Description, Series Description, Protocol Name and Body Part Examined to be retained post anonymization</returns>
        private List<DicomTagValue> RetainDescriptions(DicomFile dicomFile, List<DicomAdjustment> dicomAdjustments)
        {
            var dicomTags = new List<DicomTagValue>();

            if (!DescriptionTagInDicomAdjustments(dicomFile.DataSet[DicomTags.StudyDescription].Tag, dicomAdjustments))
            {
                dicomTags.Add(new DicomTagValue
                {
                    tag = dicomFile.DataSet[DicomTags.StudyDescription].Tag,
                    value = ClearCanvasAnony.GetDescriptionHelper(
                        dicomFile.DataSet[DicomTags.StudyDescription].GetString(0, ""), _descriptionKeywordsList)
                });
            }

            if (!DescriptionTagInDicomAdjustments(dicomFile.DataSet[DicomTags.SeriesDescription].Tag, dicomAdjustments))
            {
                dicomTags.Add(new DicomTagValue
                {
                    tag = dicomFile.DataSet[DicomTags.SeriesDescription].Tag,
                    value = ClearCanvasAnony.GetDescriptionHelper(
                        dicomFile.DataSet[DicomTags.SeriesDescription].GetString(0, ""), _descriptionKeywordsList)
                });
            }

            if (!DescriptionTagInDicomAdjustments(dicomFile.DataSet[DicomTags.ProtocolName].Tag, dicomAdjustments))
            {
                dicomTags.Add(new DicomTagValue
                {
                    tag = dicomFile.DataSet[DicomTags.ProtocolName].Tag,
                    value = ClearCanvasAnony.GetDescriptionHelper(
                        dicomFile.DataSet[DicomTags.ProtocolName].GetString(0, ""), _descriptionKeywordsList)
                });
            }

            if (!DescriptionTagInDicomAdjustments(dicomFile.DataSet[DicomTags.BodyPartExamined].Tag, dicomAdjustments))
            {
                dicomTags.Add(new DicomTagValue
                {
                    tag = dicomFile.DataSet[DicomTags.BodyPartExamined].Tag,
                    value = ClearCanvasAnony.GetDescriptionHelper(
                        dicomFile.DataSet[DicomTags.BodyPartExamined].GetString(0, ""), _descriptionKeywordsList)
                });
            }

            return dicomTags;
        }

        /// <summary>
        /// The four date tags are set to the clock's current date in yyyyMMdd form. Acquisition
        /// Time and Content Time keep their values from before anonymization.
        /// </summary>
        private List<DicomTagValue> RetainOrAdjustDateTimes(DicomFile dicomFile)
        {
            return new List<DicomTagValue>
            {
                new DicomTagValue
                {
                    tag = dicomFile.DataSet[DicomTags.StudyDate].Tag,
                    value = clock.Now.ToString("yyyyMMdd")
                },
                new DicomTagValue
                {
                    tag = dicomFile.DataSet[DicomTags.SeriesDate].Tag,
                    value = clock.Now.ToString("yyyyMMdd")
                },
                new DicomTagValue
                {
                    tag = dicomFile.DataSet[DicomTags.AcquisitionDate].Tag,
                    value = clock.Now.ToString("yyyyMMdd")
                },
                new DicomTagValue
                {
                    tag = dicomFile.DataSet[DicomTags.ContentDate].Tag,
                    value = clock.Now.ToString("yyyyMMdd")
                },
                new DicomTagValue
                {
                    tag = dicomFile.DataSet[DicomTags.AcquisitionTime].Tag,
                    value =  dicomFile.DataSet[DicomTags.AcquisitionTime].GetString(0, "")
                },
                new DicomTagValue
                {
                    tag = dicomFile.DataSet[DicomTags.ContentTime].Tag,
                    value =  dicomFile.DataSet[DicomTags.ContentTime].GetString(0, "")
                }
            };
        }

        /// <summary>
        /// Copies the values of private tags so they can be written back after anonymization. A
        /// non-empty private sequence is copied item by item, taking every attribute in each item.
        /// A private sequence with zero stream length falls through to the plain-tag branch.
        /// Non-private attributes are ignored.
        /// </summary>
        private void RetainPrivateTags(DicomFile dicomFile, ref List<DicomTagValue> privateDicomTagsList, ref Dictionary<DicomTag, Dictionary<DicomSequenceItem, List<DicomTagValue>>> retainedSequenceList)
        {
            foreach(DicomAttribute attribute in dicomFile.DataSet)
            {
                var sequence = attribute as DicomAttributeSQ;

                // Only retain non-empty sequences.
                if (sequence != null && sequence.StreamLength > 0)
                {
                    if (sequence.Tag.IsPrivate)
                    {
                        _log.Debug($"Sequence: ({sequence.Tag.Group.ToString("X")}, {sequence.Tag.Element.ToString("X")}) StreamLength: {sequence.StreamLength}");

                        var tag = attribute.Tag;
                        var sequenceItemDic = new Dictionary<DicomSequenceItem, List<DicomTagValue>>();

                        //iterate over each item in the sequence
                        for (int i = 0; i < sequence.Count; i++)
                        {
                            var item = sequence[i];
                            var privateAttributes = new List<DicomTagValue>();

                            //iterate over each attribute in the sequence item
                            foreach (DicomAttribute nestedAttribute in item)
                            {
                                privateAttributes.Add(new DicomTagValue
                                {
                                    tag = nestedAttribute.Tag,
                                    value = nestedAttribute.Values
                                });
                            }

                            sequenceItemDic.Add(item, privateAttributes);
                        }

                        if (sequenceItemDic.Count > 0)
                        {
                            // The tag is the key here; each tag appears once in a dataset, so Add
                            // does not meet a duplicate.
                            retainedSequenceList.Add(tag, sequenceItemDic);
                            _log.Debug($"Retaining sequence: ({tag.Group.ToString("X")}, {tag.Element.ToString("X")})");
                        }

                    }
                }
                else
                {
                    if (attribute.Tag.IsPrivate)
                    {
                        privateDicomTagsList.Add(new DicomTagValue
                        {
                            tag = attribute.Tag,
                            value = attribute.Values
                        });

                        _log.Debug($"Retaining private tag: ({attribute.Tag.Group.ToString("X")}, {attribute.Tag.Element.ToString("X")})");
                    }
                }
            }
        }

        /// <summary>
        /// Private attributes are emptied but stay in the dataset. An empty group blanks all of
        /// them, and a hex group such as "5653" blanks only group 0x5653. A non-hex group throws as
        /// soon as a private attribute is reached.
        /// </summary>
        public void BlankPrivateTags(DicomFile dicomFile, string privateTagGroup = "")
        {
            foreach (var dicomAttribute in dicomFile.DataSet)
            {
                if (dicomAttribute.Tag.IsPrivate)
                {
                    if(privateTagGroup == string.Empty || dicomAttribute.Tag.Group == Convert.ToUInt16(privateTagGroup, 16))
                    {
                        dicomAttribute.SetEmptyValue();
                    }
                }
            }
        }

        /// <summary>
        /// Both ref lists are replaced with new, empty instances, so anything the caller put in
        /// them before is discarded. Private data is then either blanked or captured for restoring,
        /// never both.
        /// </summary>
        private void ApplyDicomModifications(DicomFile dicomFile, DcmModifications DicomModifications, ref List<DicomTagValue> retainedDicomTagsList, ref Dictionary<DicomTag, Dictionary<DicomSequenceItem, List<DicomTagValue>>> retainedSequenceList)
        {
            retainedDicomTagsList = new List<DicomTagValue>();
            retainedSequenceList = new Dictionary<DicomTag, Dictionary<DicomSequenceItem, List<DicomTagValue>>>();

            if (DicomModifications.RemovePrivateAttributes)
            {
                // Strip private attributes.
                BlankPrivateTags(dicomFile);
            }
            else
            {
                // Retain private tags when they are not removed.
                RetainPrivateTags(dicomFile, ref retainedDicomTagsList, ref retainedSequenceList);
            }
        }

        /// <summary>
        /// The series and snapshot-restore steps run first and are not undone by the early returns
        /// below. The image-level steps are skipped when the manufacturer does not match, or when
        /// the file has more than one frame. Annotation conversion, grayscale and size reduction
        /// then each run on their own conditions.
        /// </summary>
        public void ApplyEvidenceDicomModications(DicomFile dicomFile, EvidenceAdjustment evidenceAdjustment, 
                                                  EvidenceDcmModifications evidenceDcmModifications, SeriesLevelAttributes seriesLevelAttributes,
                                                  string dicomFilePath, int iteration)
        {
            if (evidenceDcmModifications == null || seriesLevelAttributes == null)
                return;

            // Worked out for every evidence file, because the secondary-capture branch also uses
            // it.
            var seriesDateTime = CalculateSeriesDateTime(dicomFile, seriesLevelAttributes);

            var seriesNumberAdjustment = evidenceAdjustment?.Adjustments?.Find(dicomAdjustment =>
                dicomAdjustment.Group == "0020" && dicomAdjustment.Element == "0011");
            // A Series Number adjustment in the group marks a new series. The Series Instance UID
            // read here is the value after adjustments, and it is stored on the attributes shared
            // by the group.
            if (seriesNumberAdjustment != null)
            {
                _log.Debug("Generating New Series");

                seriesLevelAttributes.SeriesInstanceUID = dicomFile.DataSet[DicomTags.SeriesInstanceUid].GetString(0, "");
                var MediaStorageInstanceUID = dicomFile.DataSet[DicomTags.SopInstanceUid].GetString(0, "");

                // The file meta information is kept in step with the dataset's SOP Instance UID,
                // which may have been changed by adjustments.
                dicomFile.MetaInfo[DicomTags.MediaStorageSopInstanceUid].SetStringValue(MediaStorageInstanceUID);
                dicomFile.DataSet[DicomTags.SeriesDate].SetStringValue(seriesDateTime.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                dicomFile.DataSet[DicomTags.SeriesTime].SetStringValue(seriesDateTime.ToString("HHmmss.FFFFFF", CultureInfo.InvariantCulture));
                dicomFile.DataSet[DicomTags.ContentTime].SetStringValue(clock.Now.ToString("HHmmss", CultureInfo.InvariantCulture));

                // The snapshot-restore private tag changes are made only when the files keep their
                // private data; ReduceSize blanks that group later anyway.
                if(evidenceDcmModifications.ReduceSize == false)
                {
                    _log.Debug("Adjusting Vital Private Tags to make Dalrilio snapshots restorable");
                    AdjustVitalPrivateTagsForSnapshotRestore(dicomFile, iteration, seriesLevelAttributes.SeriesInstanceUID,
                        MediaStorageInstanceUID);
                }
            }

            // Handling Manufacturer for evidence modifications.
            if (dicomFile.DataSet.Contains(DicomTags.Manufacturer))
            {
                DicomAttribute dicomAttribute = dicomFile.DataSet[DicomTags.Manufacturer];
                // If present in dataset, check manufacturer, and skip if neither vital or TOSHIBA
                if (!dicomAttribute.IsNull && !dicomAttribute.IsEmpty)
                {
                    string manufacturer = dicomAttribute.GetString(0, "");
                    // The lower-cased manufacturer must contain one of two fixed substrings. A
                    // missing Manufacturer attribute lets processing continue, but a present and
                    // empty one stops it.
                    if (!manufacturer.ToLower().Contains("vital") && !manufacturer.ToLower().Contains("toshiba_mec"))
                    {
                        _log.Debug("Skipping evidence modifications (grayscale, annotations, size reduce) for " + dicomFilePath + ": Manufacturer: " + manufacturer + ".  Must be Vital or TMSC evidence.");
                        return;
                    }
                }
                else
                {
                    _log.Debug("Skipping evidence modifications (grayscale, annotations, size reduce) for " + dicomFilePath + ": Manufacturer was empty or null.");
                    return;
                }
            }

            if(dicomFile.DataSet.Contains(DicomTags.NumberOfFrames))
            {
                DicomAttribute dicomAttribute = dicomFile.DataSet[DicomTags.NumberOfFrames];
                if (!dicomAttribute.IsNull && !dicomAttribute.IsEmpty)
                {
                    // This conversion is outside any try, so a non-numeric frame count throws out
                    // of the method and the file is not saved.
                    int numberOfFrames = Convert.ToInt32(dicomAttribute.GetString(0, ""), 10);

                    if (numberOfFrames > 1)
                    {
                        _log.Debug("Skipping evidence modifications (grayscale, annotations, size reduce) for " + dicomFilePath + ": " + numberOfFrames + " frames detected, multi-frame not supported.");
                        return;
                    }
                }
            }

            var primaryImageFlag = false;
            if (dicomFile.DataSet.Contains(DicomTags.ImageType))
            {
                DicomAttribute dicomAttribute = dicomFile.DataSet[DicomTags.ImageType];
                if (!dicomAttribute.IsNull && !dicomAttribute.IsEmpty)
                {
                    string imageType = "";
                    string imageTypeValuePart = "";
                    int i = 0;
                    // The ImageType values are joined with no separator, for example "ORIGINAL"
                    // and "PRIMARY" become "ORIGINALPRIMARY", and the check is a case-insensitive
                    // substring match.
                    while (dicomAttribute.TryGetString(i, out imageTypeValuePart))
                    {
                        imageType += imageTypeValuePart;
                        i++;
                    }

                    primaryImageFlag = imageType.ToLower().Contains("primary");
                }
            }
            _log.Debug("Primary image flag: " + primaryImageFlag);

            // The image is expected next to the DICOM file under the same name, for example
            // "x\img.dcm" gives "x\img.png". Every name here ends in ".dcm", so LastIndexOf finds
            // a dot.
            string encapsulatedFilePath = dicomFilePath.Substring(0, dicomFilePath.LastIndexOf('.')) + ".png";
            // All four conditions must hold: the option is on, the image is primary, the PNG
            // exists and PixelData is present.
            if (evidenceDcmModifications.IncludeAnnotationsOnImages && primaryImageFlag &&
                LongFile.Exists(encapsulatedFilePath) && 
                dicomFile.DataSet.Contains(DicomTags.PixelData))
            {
                _log.Debug("Modifying evidence as secondary capture and including any annotations");

                // Change fields to secondary capture for displaying annotations
                dicomFile.DataSet[DicomTags.SopClassUid].SetStringValue(SopClass.SecondaryCaptureImageStorageUid);
                // The meta SOP Class is kept in step with the dataset's new SOP Class.
                dicomFile.MetaInfo[DicomTags.MediaStorageSopClassUid].Values = SopClass.SecondaryCaptureImageStorageUid;
                dicomFile.DataSet[DicomTags.ImageType].SetStringValue("DERIVED\\SECONDARY\\");

                // Secondary-capture date and time come from the series date and time, so they
                // follow the dataset's timezone offset when one is present.
                dicomFile.DataSet[DicomTags.DateOfSecondaryCapture].SetStringValue(seriesDateTime.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                dicomFile.DataSet[DicomTags.TimeOfSecondaryCapture].SetStringValue(seriesDateTime.ToString("HHmmss", CultureInfo.InvariantCulture));

                // Acquisition-specific fields are set to empty strings rather than removed.
                dicomFile.DataSet[DicomTags.SoftwareVersions].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.ReceiveCoilName].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.ScanningSequence].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.SequenceVariant].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.ScanOptions].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.MrAcquisitionType].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.SequenceName].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.AngioFlag].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.InversionTime].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.NumberOfAverages].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.ImagingFrequency].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.ImagedNucleus].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.RepetitionTime].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.EchoTime].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.EchoNumbers].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.MagneticFieldStrength].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.SpacingBetweenSlices].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.EchoTrainLength].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.InversionTime].SetStringValue(string.Empty);

                // Change fields for displaying annotations
                dicomFile.DataSet[DicomTags.PixelSpacing].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.ImagePositionPatient].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.ImageOrientationPatient].SetStringValue(string.Empty);
                dicomFile.DataSet[DicomTags.WindowCenter].SetEmptyValue();
                dicomFile.DataSet[DicomTags.WindowWidth].SetEmptyValue();

                // By the time this call runs, the SOP class and cleared fields are already
                // changed. If the call fails, only the pixel replacement is lost.
                try
                {
                    PixelData.ForSecondaryCapture(ref dicomFile, encapsulatedFilePath);
                }
                catch (Exception e)
                {
                    _log.Warn("No PNG file found or no pixel data found. Skipping forced annotations for: " + dicomFilePath);
                    _log.Debug(e);
                }
            }

            // Grayscale conversion runs whether or not the annotation branch ran. A failure is
            // logged, and the rest of the processing continues.
            if (evidenceDcmModifications.ConvertToGrayscale)
            {
                try
                {
                    _log.Debug("Forcing evidence as Monochrome");
                    PixelData.ConvertRGBToMonochrome(ref dicomFile);
                }
                catch (Exception e)
                {
                    _log.Warn("No Pixel Data or Photometric Interpretation found, skipping Greyscale Conversion for: " + dicomFilePath);
                    _log.Debug(e);
                }
            }

            if (evidenceDcmModifications.ReduceSize)
            {
                _log.Debug("Removing Vital Private Tags to reduce the size of dicom files.");
                // Blank all the vital tags and remove the embedded original image to decrease file size
                BlankPrivateTags(dicomFile, VITAL_TAG_GROUP);
            }
        }

        /// <summary>
        /// With a TimezoneOffsetFromUtc of "+0530", Insert gives "+05:30", TrimStart gives "05:30",
        /// and the series UTC time plus 5h30m is returned. "-0800" becomes "-08:00", which is
        /// subtracted. Values that fail to parse, such as "+05" or anything under three characters,
        /// fall back to the series local time.
        /// </summary>
        private DateTime CalculateSeriesDateTime(DicomFile dicomFile, SeriesLevelAttributes seriesLevelAttributes)
        {
            DateTime seriesDateTime;
            string timezoneOffsetFromUtcInDicom = dicomFile.DataSet[DicomTags.TimezoneOffsetFromUtc].GetString(0, "");
            if (!string.IsNullOrEmpty(timezoneOffsetFromUtcInDicom))
            {
                try
                {
                    //parse the TimezoneOffsetFromUtc for valid input
                    TimeSpan seriesTimezoneOffsetFromUtc = TimeSpan.Parse(timezoneOffsetFromUtcInDicom.Insert(3, ":").TrimStart('+'), CultureInfo.InvariantCulture);

                    //calculate the new local time
                    seriesDateTime = seriesLevelAttributes.SeriesDateTimeUTC.Add(seriesTimezoneOffsetFromUtc);
                }
                catch (Exception e)
                {
                    _log.Warn("Invalid TimezoneOffsetFromUtc value found. Falling back to local time for setting Series Date and Time values.");
                    _log.Debug(e.Message);
                    seriesDateTime = seriesLevelAttributes.SeriesDateTimeLocal;
                }
            }
            else
            {
                seriesDateTime = seriesLevelAttributes.SeriesDateTimeLocal;
            }

            return seriesDateTime;
        }

        /// <summary>
        /// A null list yields false. The tag matches when the group and element parsed from hex are
        /// equal. A non-hex adjustment throws out of Find.
        /// </summary>
        private bool DescriptionTagInDicomAdjustments(DicomTag dicomTag, List<DicomAdjustment> dicomAdjustments)
        {
            if (dicomAdjustments?.Find(adj =>
                dicomTag.Group == Convert.ToUInt16(adj.Group, 16) &&
                dicomTag.Element == Convert.ToUInt16(adj.Element, 16)) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each direct "Item" child of the root supplies a comma-separated "value" attribute. For
        /// example "CT,,MR" adds "CT" and "MR". Empty parts are dropped but spaces are not trimmed.
        /// </summary>
        private void ReadDescriptionKeywordsFromFile()
        {
            try
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.Load(_descriptionKeywordsListFile);

                // An Item with no value attribute gives a null string, Split throws, and loading
                // stops. Keywords already read stay in the list, but they are not deduplicated.
                foreach (var descriptionKeywords in XElement.Parse(xmlDoc.DocumentElement.OuterXml).Elements("Item")
                    .Select(x => (string)x.Attribute("value")).ToList())
                {
                    foreach (var keyword in descriptionKeywords.Split(','))
                    {
                        if (!string.IsNullOrEmpty(keyword))
                        {
                            _descriptionKeywordsList.Add(keyword);
                        }
                    }
                }

                // Duplicates across items are removed, keeping the first-seen order.
                _descriptionKeywordsList = _descriptionKeywordsList.Distinct().ToList();
            }
            catch (Exception e)
            {
                _log.Info($"Unable to parse xml file containing study/series description keywords because of exception: {e.Message}");
            }
        }

        /// <summary>
        /// In the private group, element 0x1023 keeps its text up to and including the last dot and
        /// then gets the iteration number and the clock's ticks. Inside sequence element 0x1014,
        /// element 0x1011 is set to a relative "study\series\sop.png" path. Attributes with the UN
        /// VR are written as UTF-8 bytes, and all others are set through SetStringValue.
        /// </summary>
        public void AdjustVitalPrivateTagsForSnapshotRestore(DicomFile dicomFile, int iteration, string seriesUID, string sopUID)
        {
            var group = Convert.ToUInt16(VITAL_TAG_GROUP, 16);

            var studyInstanceUID = dicomFile.DataSet[DicomTags.StudyInstanceUid].GetString(0, "");
            var element = Convert.ToUInt16("1023", 16);

            // Modify viewset element which is required for restore
            foreach (DicomAttribute attribute in dicomFile.DataSet)
            {
                if (attribute.Tag.IsPrivate && attribute.Tag.Group == group)
                {
                    if (attribute.Tag.Element == element && attribute.Tag.VR == DicomVr.UNvr)
                    {
                        // Preserve viewsets during snapshot restore by updating the private unknown tag and appending iteration counter and ticks from time.
                        string valueToConvert = Encoding.ASCII.GetString((byte[])attribute.Values);
                        valueToConvert = $"{valueToConvert.Substring(0, valueToConvert.LastIndexOf('.') + 1)}{iteration.ToString()}.{clock.Now.Ticks.ToString()}";

                        // The value is cut to the LO maximum length even though this attribute's
                        // VR is UN.
                        if (valueToConvert.Length > DicomVr.LOvr.MaximumLength)
                        {
                            valueToConvert = valueToConvert.Substring(0, (int)DicomVr.LOvr.MaximumLength);
                        }

                        // DICOM values must have an even byte length, so odd-length text is padded
                        // with one NUL.
                        if (valueToConvert.Length % 2 != 0)
                        {
                            valueToConvert = valueToConvert.PadRight(valueToConvert.Length + 1, '\0');
                        }

                        var viewSetByteArray = Encoding.UTF8.GetBytes(valueToConvert);
                        attribute.Values = viewSetByteArray;
                    }
                    else if (attribute.Tag.Element == element)
                    {
                        // Preserve viewsets during snapshot restore by appending iteration counter and ticks from time.
                        string valueToConvert = attribute.GetString(0, "");
                        // This is the same rewrite as above, for a value that has a known string
                        // VR.
                        valueToConvert = $"{valueToConvert.Substring(0, valueToConvert.LastIndexOf('.') + 1)}{iteration.ToString()}.{clock.Now.Ticks.ToString()}";

                        if (valueToConvert.Length > DicomVr.LOvr.MaximumLength)
                        {
                            valueToConvert = valueToConvert.Substring(0, (int)DicomVr.LOvr.MaximumLength);
                        }

                        if (valueToConvert.Length % 2 != 0)
                        {
                            valueToConvert = valueToConvert.PadRight(valueToConvert.Length + 1, '\0');
                        }

                        attribute.SetStringValue(valueToConvert);
                    }
                }
            }

            try
            {
                #region Private Sequence Object Field 1011
                // Add local file path element in sequence which is required for Direct Capture

                element = Convert.ToUInt16("1014", 16);
                // If the tag does not hold a sequence, the cast gives null and nothing is changed.
                // Any exception in this block is logged and does not stop the save.
                var sequenceItems = dicomFile.DataSet[DicomTag.GetTagValue(group, element)].Values as DicomSequenceItem[];

                if (sequenceItems != null)
                {
                    element = Convert.ToUInt16("1011", 16);

                    for (int i = 0; i < sequenceItems.Length; i++)
                    {
                        // Iterate over each item in the sequence
                        foreach (DicomAttribute ele in sequenceItems[i])
                        {
                            if (ele.Tag.IsPrivate && ele.Tag.Group == group)
                            {
                                // The path uses the study UID from the dataset, the series UID
                                // just stored on the shared attributes and the dataset's SOP UID.
                                // It is padded to even length like the viewset value.
                                var file = studyInstanceUID + "\\" + seriesUID + "\\" + sopUID + ".png";
                                if (file.Length % 2 != 0)
                                {
                                    file = file.PadRight(file.Length + 1, '\0');
                                }

                                // Only element 0x1011 is written. The other private attributes in
                                // the same item are left alone.
                                if (ele.Tag.Element == element && ele.Tag.VR == DicomVr.UNvr)
                                {
                                    byte[] fileByteArray = Encoding.UTF8.GetBytes(file);
                                    ele.Values = fileByteArray;
                                }
                                else if (ele.Tag.Element == element)
                                {
                                    ele.SetStringValue(file);
                                }
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception e)
            {
                _log.Info($"Unable to modify private workflow sequence object (5653, 1014) for :{ dicomFile.Filename}. Exception: {e}");
            }
        }
    }
}
