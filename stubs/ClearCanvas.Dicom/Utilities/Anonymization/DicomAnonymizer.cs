// Stand-in for ClearCanvas.Dicom.Utilities.Anonymization.DicomAnonymizer (ClearCanvas DICOM library), written from the project's callers.
using System.Collections.Generic;
using System.Linq;

namespace ClearCanvas.Dicom.Utilities.Anonymization
{
    /// <summary>
    /// Removes the patient's identity from a file: identifying attributes (by DICOM keyword) and all private
    /// attributes are removed, person names, dates and times emptied, UIDs replaced (the same UID gets the
    /// same replacement for the life of the anonymiser, so files of one study stay one study), and the
    /// patient, study and series values of the prototypes written in.
    /// </summary>
    public class DicomAnonymizer
    {
        private static readonly string[] _removedKeywords =
        {
            "AdmittingDiagnosesDescription", "AdmittingDiagnosesCodeSequence", "AdditionalPatientHistory", "Allergies",
            "BodyPartExamined", "BranchOfService", "ContentSequence", "CountryOfResidence", "CurrentPatientLocation",
            "DerivationDescription", "DeviceSerialNumber", "EthnicGroup", "FrameComments", "IdentifyingComments",
            "ImageComments", "InstitutionAddress", "InstitutionCodeSequence", "InstitutionName", "InstitutionalDepartmentName",
            "IssuerOfPatientID", "MedicalAlerts", "MedicalRecordLocator", "MilitaryRank", "Occupation", "OtherPatientIDs",
            "OtherPatientIDsSequence", "PatientAddress", "PatientAge", "PatientComments", "PatientInsurancePlanCodeSequence",
            "PatientReligiousPreference", "PatientSize", "PatientTelephoneNumbers", "PatientWeight", "PerformedLocation",
            "PerformedProcedureStepDescription", "PerformedProcedureStepID", "PregnancyStatus", "ReferencedPatientSequence",
            "ReferringPhysicianAddress", "ReferringPhysicianTelephoneNumbers", "RegionOfResidence", "RequestAttributesSequence",
            "RequestedProcedureDescription", "RequestedProcedureID", "RequestingService", "ScheduledProcedureStepDescription",
            "SmokingStatus", "SpecialNeeds", "StationName", "StudyComments", "AcquisitionComments", "PatientState",
            "ResponsibleOrganization", "ReferringPhysicianIdentificationSequence", "PhysiciansOfRecordIdentificationSequence",
            "PerformingPhysicianIdentificationSequence", "OperatorIdentificationSequence", "ReasonForStudy", "PersonAddress",
            "PersonTelephoneNumbers"
        };

        private readonly Dictionary<string, string> _uids = new Dictionary<string, string>();

        public DicomAnonymizer()
        {
            StudyDataPrototype = new StudyData();
            SeriesDataPrototype = new SeriesData();
        }

        public ValidationOptions ValidationOptions { get; set; }

        public StudyData StudyDataPrototype { get; set; }

        public SeriesData SeriesDataPrototype { get; set; }

        public void Anonymize(DicomFile file)
        {
            var dataSet = file.DataSet;
            var study = StudyDataPrototype ?? new StudyData();
            var series = SeriesDataPrototype ?? new SeriesData();
            if ((ValidationOptions & ValidationOptions.RelaxAllChecks) == 0)
            {
                Validate(DicomTags.PatientId, study.PatientId, dataSet);
                Validate(DicomTags.PatientsName, study.PatientsNameRaw, dataSet);
            }

            foreach (var tag in _removedKeywords.Select(DicomTagDictionary.GetDicomTagByKeyword).Where(t => t != null))
            {
                dataSet[tag] = null;
            }

            Clean(dataSet);

            dataSet[DicomTags.PatientsName].SetStringValue(study.PatientsNameRaw);
            dataSet[DicomTags.PatientId].SetStringValue(study.PatientId);
            dataSet[DicomTags.PatientsBirthDate].SetStringValue(study.PatientsBirthDateRaw);
            dataSet[DicomTags.PatientsSex].SetStringValue(study.PatientsSex);
            dataSet[DicomTags.AccessionNumber].SetStringValue(study.AccessionNumber);
            dataSet[DicomTags.StudyDate].SetStringValue(study.StudyDateRaw);
            dataSet[DicomTags.StudyDescription].SetStringValue(study.StudyDescription);
            dataSet[DicomTags.StudyId].SetStringValue(study.StudyId);
            dataSet[DicomTags.ProtocolName].SetStringValue(series.ProtocolName);
            dataSet[DicomTags.SeriesDescription].SetStringValue(series.SeriesDescription);
            dataSet[DicomTags.SeriesNumber].SetStringValue(series.SeriesNumber);

            if (file.MetaInfo.Contains(DicomTags.MediaStorageSopInstanceUid))
            {
                var metaUid = file.MetaInfo[DicomTags.MediaStorageSopInstanceUid];
                metaUid.SetStringValue(Remap(metaUid.GetString(0, string.Empty)));
            }
        }

        private static void Validate(uint tag, string newValue, DicomAttributeCollection dataSet)
        {
            if (string.IsNullOrEmpty(newValue) || newValue == dataSet[tag].ToString())
            {
                throw new DicomAnonymizerException(string.Format("The anonymised {0} is empty or unchanged.", dataSet[tag].Tag.VariableName));
            }
        }

        private void Clean(DicomAttributeCollection collection)
        {
            foreach (var attribute in collection)
            {
                var vr = attribute.Tag.VR;
                var sequence = attribute as DicomAttributeSQ;
                if (attribute.Tag.IsPrivate)
                {
                    collection[attribute.Tag] = null;
                }
                else if (sequence != null)
                {
                    foreach (var item in sequence.Items)
                    {
                        Clean(item);
                    }
                }
                else if (vr == DicomVr.PNvr || vr == DicomVr.DAvr || vr == DicomVr.DTvr || vr == DicomVr.TMvr)
                {
                    attribute.SetEmptyValue();
                }
                else if (vr == DicomVr.UIvr)
                {
                    attribute.Values = ((string[])attribute.Values).Select(Remap).ToArray();
                }
            }
        }

        // DICOM-defined UIDs (SOP classes, transfer syntaxes, ...) stay; all others get a consistent new UID.
        private string Remap(string uid)
        {
            if (uid.Length == 0 || uid.StartsWith("1.2.840.10008."))
            {
                return uid;
            }

            string replacement;
            if (!_uids.TryGetValue(uid, out replacement))
            {
                _uids[uid] = replacement = DicomUid.Generate();
            }

            return replacement;
        }
    }
}
