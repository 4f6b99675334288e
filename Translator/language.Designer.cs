namespace Translator {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class language {
        
        private static System.Resources.ResourceManager resourceMan;
        
        private static System.Globalization.CultureInfo resourceCulture;
        
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal language() {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Translator.language", typeof(language).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AdjustColorBright_TT {
            get {
                return ResourceManager.GetString("AdjustColorBright_TT", resourceCulture);
            }
        }
        
        internal static string AdjustOpacity_TT {
            get {
                return ResourceManager.GetString("AdjustOpacity_TT", resourceCulture);
            }
        }
        
        internal static string Always_trust_server__hide_any_certificate_warnings_ {
            get {
                return ResourceManager.GetString("Always_trust_server__hide_any_certificate_warnings_", resourceCulture);
            }
        }
        
        internal static string Always_use_Windows_for_password_prompt {
            get {
                return ResourceManager.GetString("Always_use_Windows_for_password_prompt", resourceCulture);
            }
        }
        
        internal static string An_error_has_occurred_while_connecting_to_remote_server_ {
            get {
                return ResourceManager.GetString("An_error_has_occurred_while_connecting_to_remote_server_", resourceCulture);
            }
        }
        
        internal static string AnatomicaI_Btn {
            get {
                return ResourceManager.GetString("AnatomicaI_Btn", resourceCulture);
            }
        }
        
        internal static string AnatomicaII_Btn {
            get {
                return ResourceManager.GetString("AnatomicaII_Btn", resourceCulture);
            }
        }
        
        internal static string AnnotCloseButton {
            get {
                return ResourceManager.GetString("AnnotCloseButton", resourceCulture);
            }
        }
        
        internal static string AnnotDeleteStripMenuItem {
            get {
                return ResourceManager.GetString("AnnotDeleteStripMenuItem", resourceCulture);
            }
        }
        
        internal static string AnnotSaveNewAnnot {
            get {
                return ResourceManager.GetString("AnnotSaveNewAnnot", resourceCulture);
            }
        }
        
        internal static string AnnotTitle {
            get {
                return ResourceManager.GetString("AnnotTitle", resourceCulture);
            }
        }
        
        internal static string Anonymization_Options {
            get {
                return ResourceManager.GetString("Anonymization_Options", resourceCulture);
            }
        }
        
        internal static string Anonymize_on_Export {
            get {
                return ResourceManager.GetString("Anonymize_on_Export", resourceCulture);
            }
        }
        
        internal static string Anonymize_Pvt_Tags {
            get {
                return ResourceManager.GetString("Anonymize_Pvt_Tags", resourceCulture);
            }
        }
        
        internal static string ApplyColorToAll {
            get {
                return ResourceManager.GetString("ApplyColorToAll", resourceCulture);
            }
        }
        
        internal static string Auto_connecting {
            get {
                return ResourceManager.GetString("Auto_connecting", resourceCulture);
            }
        }
        
        internal static string Available_Space_on_Media_ {
            get {
                return ResourceManager.GetString("Available_Space_on_Media_", resourceCulture);
            }
        }
        
        internal static string Browse {
            get {
                return ResourceManager.GetString("Browse", resourceCulture);
            }
        }
        
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        internal static string Cancel_Btn {
            get {
                return ResourceManager.GetString("Cancel_Btn", resourceCulture);
            }
        }
        
        internal static string Canceled_ {
            get {
                return ResourceManager.GetString("Canceled_", resourceCulture);
            }
        }
        
        internal static string cannot_be_empty_ {
            get {
                return ResourceManager.GetString("cannot_be_empty_", resourceCulture);
            }
        }
        
        internal static string Cannot_save_media__The_target_is_CD_DVD_ {
            get {
                return ResourceManager.GetString("Cannot_save_media__The_target_is_CD_DVD_", resourceCulture);
            }
        }
        
        internal static string CannotSaveCurrPreset_Msg {
            get {
                return ResourceManager.GetString("CannotSaveCurrPreset_Msg", resourceCulture);
            }
        }
        
        internal static string CD_DVD_burning_is_canceled_ {
            get {
                return ResourceManager.GetString("CD_DVD_burning_is_canceled_", resourceCulture);
            }
        }
        
        internal static string CD_DVD_Burning_is_disabled_because_IMAPI_is_not_available_ {
            get {
                return ResourceManager.GetString("CD_DVD_Burning_is_disabled_because_IMAPI_is_not_available_", resourceCulture);
            }
        }
        
        internal static string Close_Btn {
            get {
                return ResourceManager.GetString("Close_Btn", resourceCulture);
            }
        }
        
        internal static string CloseVREditor_TT {
            get {
                return ResourceManager.GetString("CloseVREditor_TT", resourceCulture);
            }
        }
        
        internal static string Completed_ {
            get {
                return ResourceManager.GetString("Completed_", resourceCulture);
            }
        }
        
        internal static string Completed_with_errors_ {
            get {
                return ResourceManager.GetString("Completed_with_errors_", resourceCulture);
            }
        }
        
        internal static string Compress_Image_Data {
            get {
                return ResourceManager.GetString("Compress_Image_Data", resourceCulture);
            }
        }
        
        internal static string Computer {
            get {
                return ResourceManager.GetString("Computer", resourceCulture);
            }
        }
        
        internal static string Configurable_Fields {
            get {
                return ResourceManager.GetString("Configurable_Fields", resourceCulture);
            }
        }
        
        internal static string Configure {
            get {
                return ResourceManager.GetString("Configure", resourceCulture);
            }
        }
        
        internal static string ConfirmDelete_Msg {
            get {
                return ResourceManager.GetString("ConfirmDelete_Msg", resourceCulture);
            }
        }
        
        internal static string Connect {
            get {
                return ResourceManager.GetString("Connect", resourceCulture);
            }
        }
        
        internal static string DataMismatch {
            get {
                return ResourceManager.GetString("DataMismatch", resourceCulture);
            }
        }
        
        internal static string DataNotPresent {
            get {
                return ResourceManager.GetString("DataNotPresent", resourceCulture);
            }
        }
        
        internal static string DeleteAllPoints {
            get {
                return ResourceManager.GetString("DeleteAllPoints", resourceCulture);
            }
        }
        
        internal static string DeleteClrPoint {
            get {
                return ResourceManager.GetString("DeleteClrPoint", resourceCulture);
            }
        }
        
        internal static string DICOM_Files {
            get {
                return ResourceManager.GetString("DICOM_Files", resourceCulture);
            }
        }
        
        internal static string DICOM_Tag_Profile {
            get {
                return ResourceManager.GetString("DICOM_Tag_Profile", resourceCulture);
            }
        }
        
        internal static string DisplayHSLCoordinates_TT {
            get {
                return ResourceManager.GetString("DisplayHSLCoordinates_TT", resourceCulture);
            }
        }
        
        internal static string DisplayRGBCoordinates_TT {
            get {
                return ResourceManager.GetString("DisplayRGBCoordinates_TT", resourceCulture);
            }
        }
        
        internal static string DoubleClickColorPoint_TT {
            get {
                return ResourceManager.GetString("DoubleClickColorPoint_TT", resourceCulture);
            }
        }
        
        internal static string DoubleClickOpacityPoint_TT {
            get {
                return ResourceManager.GetString("DoubleClickOpacityPoint_TT", resourceCulture);
            }
        }
        
        internal static string Downloading___ {
            get {
                return ResourceManager.GetString("Downloading___", resourceCulture);
            }
        }
        
        internal static string DragLeftRightLower_TT {
            get {
                return ResourceManager.GetString("DragLeftRightLower_TT", resourceCulture);
            }
        }
        
        internal static string DragLeftRightUpper_TT {
            get {
                return ResourceManager.GetString("DragLeftRightUpper_TT", resourceCulture);
            }
        }
        
        internal static string DragLeftRightWL_TT {
            get {
                return ResourceManager.GetString("DragLeftRightWL_TT", resourceCulture);
            }
        }
        
        internal static string DragModifyColorInterval_TT {
            get {
                return ResourceManager.GetString("DragModifyColorInterval_TT", resourceCulture);
            }
        }
        
        internal static string DragModigyOpacityBtn_TT {
            get {
                return ResourceManager.GetString("DragModigyOpacityBtn_TT", resourceCulture);
            }
        }
        
        internal static string Edit_Btn {
            get {
                return ResourceManager.GetString("Edit_Btn", resourceCulture);
            }
        }
        
        internal static string Edit_Options {
            get {
                return ResourceManager.GetString("Edit_Options", resourceCulture);
            }
        }
        
        internal static string Edit_Study_on_Import {
            get {
                return ResourceManager.GetString("Edit_Study_on_Import", resourceCulture);
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string Error_ {
            get {
                return ResourceManager.GetString("Error_", resourceCulture);
            }
        }
        
        internal static string Error_connecting__ {
            get {
                return ResourceManager.GetString("Error_connecting__", resourceCulture);
            }
        }
        
        internal static string Error_connecting_with_unknown_reason_ {
            get {
                return ResourceManager.GetString("Error_connecting_with_unknown_reason_", resourceCulture);
            }
        }
        
        internal static string Error_message_ {
            get {
                return ResourceManager.GetString("Error_message_", resourceCulture);
            }
        }
        
        internal static string Errors_occurred_during_initialization_ {
            get {
                return ResourceManager.GetString("Errors_occurred_during_initialization_", resourceCulture);
            }
        }
        
        internal static string ErrorWhileSavingPreset_Msg {
            get {
                return ResourceManager.GetString("ErrorWhileSavingPreset_Msg", resourceCulture);
            }
        }
        
        internal static string Estimated_Size_on_Media_ {
            get {
                return ResourceManager.GetString("Estimated_Size_on_Media_", resourceCulture);
            }
        }
        
        internal static string Evidences_will_not_be_anonymized_ {
            get {
                return ResourceManager.GetString("Evidences_will_not_be_anonymized_", resourceCulture);
            }
        }
        
        internal static string Exceed_maximum_import_size_limit__0____Scan_is_canceled_ {
            get {
                return ResourceManager.GetString("Exceed_maximum_import_size_limit__0____Scan_is_canceled_", resourceCulture);
            }
        }
        
        internal static string Export {
            get {
                return ResourceManager.GetString("Export", resourceCulture);
            }
        }
        
        internal static string Export_to_Media {
            get {
                return ResourceManager.GetString("Export_to_Media", resourceCulture);
            }
        }
        
        internal static string Failed_to_apply_new_value__It_appears_to_be_invalid_ {
            get {
                return ResourceManager.GetString("Failed_to_apply_new_value__It_appears_to_be_invalid_", resourceCulture);
            }
        }
        
        internal static string Failed_to_burn_CD_DVD_ {
            get {
                return ResourceManager.GetString("Failed_to_burn_CD_DVD_", resourceCulture);
            }
        }
        
        internal static string Failed_to_create_directory_ {
            get {
                return ResourceManager.GetString("Failed_to_create_directory_", resourceCulture);
            }
        }
        
        internal static string Failed_to_get_the_amount_of_free_space_of_the_CD_DVD_because_IMAP_is_not_installed_ {
            get {
                return ResourceManager.GetString("Failed_to_get_the_amount_of_free_space_of_the_CD_DVD_because_IMAP_is_not_installed_", resourceCulture);
            }
        }
        
        internal static string Failed_to_get_the_amount_of_free_space_of_the_target_drive_ {
            get {
                return ResourceManager.GetString("Failed_to_get_the_amount_of_free_space_of_the_target_drive_", resourceCulture);
            }
        }
        
        internal static string Failed_to_retrieve_anonymization_profile_from_server_ {
            get {
                return ResourceManager.GetString("Failed_to_retrieve_anonymization_profile_from_server_", resourceCulture);
            }
        }
        
        internal static string Failed_to_send_instance_ {
            get {
                return ResourceManager.GetString("Failed_to_send_instance_", resourceCulture);
            }
        }
        
        internal static string Files {
            get {
                return ResourceManager.GetString("Files", resourceCulture);
            }
        }
        
        internal static string Finishing_the_writing___ {
            get {
                return ResourceManager.GetString("Finishing_the_writing___", resourceCulture);
            }
        }
        
        internal static string FMB_btn {
            get {
                return ResourceManager.GetString("FMB_btn", resourceCulture);
            }
        }
        
        internal static string Formatting_media___ {
            get {
                return ResourceManager.GetString("Formatting_media___", resourceCulture);
            }
        }
        
        internal static string Gray_Btn {
            get {
                return ResourceManager.GetString("Gray_Btn", resourceCulture);
            }
        }
        
        internal static string HardRamp_Btn {
            get {
                return ResourceManager.GetString("HardRamp_Btn", resourceCulture);
            }
        }
        
        internal static string HardRampBtn_TT {
            get {
                return ResourceManager.GetString("HardRampBtn_TT", resourceCulture);
            }
        }
        
        internal static string HeatScale_Btn {
            get {
                return ResourceManager.GetString("HeatScale_Btn", resourceCulture);
            }
        }
        
        internal static string HSLRadioBtn_Label {
            get {
                return ResourceManager.GetString("HSLRadioBtn_Label", resourceCulture);
            }
        }
        
        internal static string HSLRadioBtn_TT {
            get {
                return ResourceManager.GetString("HSLRadioBtn_TT", resourceCulture);
            }
        }
        
        internal static string HuLabel_Label {
            get {
                return ResourceManager.GetString("HuLabel_Label", resourceCulture);
            }
        }
        
        internal static string IM_BuildingStacks {
            get {
                return ResourceManager.GetString("IM_BuildingStacks", resourceCulture);
            }
        }
        
        internal static string IM_Cancel {
            get {
                return ResourceManager.GetString("IM_Cancel", resourceCulture);
            }
        }
        
        internal static string IM_DemographicMismatchBetween {
            get {
                return ResourceManager.GetString("IM_DemographicMismatchBetween", resourceCulture);
            }
        }
        
        internal static string IM_DemographicsMismatch {
            get {
                return ResourceManager.GetString("IM_DemographicsMismatch", resourceCulture);
            }
        }
        
        internal static string IM_Error {
            get {
                return ResourceManager.GetString("IM_Error", resourceCulture);
            }
        }
        
        internal static string IM_ErrorArchiveConfiguration {
            get {
                return ResourceManager.GetString("IM_ErrorArchiveConfiguration", resourceCulture);
            }
        }
        
        internal static string IM_ErrorConnectiongInterrupted {
            get {
                return ResourceManager.GetString("IM_ErrorConnectiongInterrupted", resourceCulture);
            }
        }
        
        internal static string IM_ErrorFailedToAccessArchive {
            get {
                return ResourceManager.GetString("IM_ErrorFailedToAccessArchive", resourceCulture);
            }
        }
        
        internal static string IM_ErrorProcessingFailed {
            get {
                return ResourceManager.GetString("IM_ErrorProcessingFailed", resourceCulture);
            }
        }
        
        internal static string IM_ErrorRetrieve {
            get {
                return ResourceManager.GetString("IM_ErrorRetrieve", resourceCulture);
            }
        }
        
        internal static string IM_ErrorUnknownError {
            get {
                return ResourceManager.GetString("IM_ErrorUnknownError", resourceCulture);
            }
        }
        
        internal static string IM_ExceptionMessage {
            get {
                return ResourceManager.GetString("IM_ExceptionMessage", resourceCulture);
            }
        }
        
        internal static string IM_IMPickList {
            get {
                return ResourceManager.GetString("IM_IMPickList", resourceCulture);
            }
        }
        
        internal static string IM_Instances {
            get {
                return ResourceManager.GetString("IM_Instances", resourceCulture);
            }
        }
        
        internal static string IM_InstancesReceived {
            get {
                return ResourceManager.GetString("IM_InstancesReceived", resourceCulture);
            }
        }
        
        internal static string IM_Match {
            get {
                return ResourceManager.GetString("IM_Match", resourceCulture);
            }
        }
        
        internal static string IM_Modality {
            get {
                return ResourceManager.GetString("IM_Modality", resourceCulture);
            }
        }
        
        internal static string IM_NoStudiesFound {
            get {
                return ResourceManager.GetString("IM_NoStudiesFound", resourceCulture);
            }
        }
        
        internal static string IM_NoStudiesFoundOnVES {
            get {
                return ResourceManager.GetString("IM_NoStudiesFoundOnVES", resourceCulture);
            }
        }
        
        internal static string IM_NumberOfStudiesOnVES {
            get {
                return ResourceManager.GetString("IM_NumberOfStudiesOnVES", resourceCulture);
            }
        }
        
        internal static string IM_NumberOfStudiesUniqueToPacs {
            get {
                return ResourceManager.GetString("IM_NumberOfStudiesUniqueToPacs", resourceCulture);
            }
        }
        
        internal static string IM_OperationFailed {
            get {
                return ResourceManager.GetString("IM_OperationFailed", resourceCulture);
            }
        }
        
        internal static string IM_PatientDOB {
            get {
                return ResourceManager.GetString("IM_PatientDOB", resourceCulture);
            }
        }
        
        internal static string IM_PatientID {
            get {
                return ResourceManager.GetString("IM_PatientID", resourceCulture);
            }
        }
        
        internal static string IM_PatientName {
            get {
                return ResourceManager.GetString("IM_PatientName", resourceCulture);
            }
        }
        
        internal static string IM_PatientSex {
            get {
                return ResourceManager.GetString("IM_PatientSex", resourceCulture);
            }
        }
        
        internal static string IM_PleaseSelectOneOrMore {
            get {
                return ResourceManager.GetString("IM_PleaseSelectOneOrMore", resourceCulture);
            }
        }
        
        internal static string IM_Proceed {
            get {
                return ResourceManager.GetString("IM_Proceed", resourceCulture);
            }
        }
        
        internal static string IM_ProceedRisk {
            get {
                return ResourceManager.GetString("IM_ProceedRisk", resourceCulture);
            }
        }
        
        internal static string IM_PropertyName {
            get {
                return ResourceManager.GetString("IM_PropertyName", resourceCulture);
            }
        }
        
        internal static string IM_Retrieve {
            get {
                return ResourceManager.GetString("IM_Retrieve", resourceCulture);
            }
        }
        
        internal static string IM_RetrieveAndLoad {
            get {
                return ResourceManager.GetString("IM_RetrieveAndLoad", resourceCulture);
            }
        }
        
        internal static string IM_SelectAll {
            get {
                return ResourceManager.GetString("IM_SelectAll", resourceCulture);
            }
        }
        
        internal static string IM_SelectUnretrieved {
            get {
                return ResourceManager.GetString("IM_SelectUnretrieved", resourceCulture);
            }
        }
        
        internal static string IM_SeriesDescription {
            get {
                return ResourceManager.GetString("IM_SeriesDescription", resourceCulture);
            }
        }
        
        internal static string IM_SeriesInPACS {
            get {
                return ResourceManager.GetString("IM_SeriesInPACS", resourceCulture);
            }
        }
        
        internal static string IM_SeriesInPACSEMR {
            get {
                return ResourceManager.GetString("IM_SeriesInPACSEMR", resourceCulture);
            }
        }
        
        internal static string IM_SeriesInDalrilio {
            get {
                return ResourceManager.GetString("IM_SeriesInDalrilio", resourceCulture);
            }
        }
        
        internal static string IM_SeriesNumber {
            get {
                return ResourceManager.GetString("IM_SeriesNumber", resourceCulture);
            }
        }
        
        internal static string IM_SeriesSelected {
            get {
                return ResourceManager.GetString("IM_SeriesSelected", resourceCulture);
            }
        }
        
        internal static string IM_StatusComplete {
            get {
                return ResourceManager.GetString("IM_StatusComplete", resourceCulture);
            }
        }
        
        internal static string IM_StatusError {
            get {
                return ResourceManager.GetString("IM_StatusError", resourceCulture);
            }
        }
        
        internal static string IM_StatusIdle {
            get {
                return ResourceManager.GetString("IM_StatusIdle", resourceCulture);
            }
        }
        
        internal static string IM_StatusProcessing {
            get {
                return ResourceManager.GetString("IM_StatusProcessing", resourceCulture);
            }
        }
        
        internal static string IM_StatusTransferring {
            get {
                return ResourceManager.GetString("IM_StatusTransferring", resourceCulture);
            }
        }
        
        internal static string IM_Study {
            get {
                return ResourceManager.GetString("IM_Study", resourceCulture);
            }
        }
        
        internal static string IM_StudyDate {
            get {
                return ResourceManager.GetString("IM_StudyDate", resourceCulture);
            }
        }
        
        internal static string IM_StudyUID {
            get {
                return ResourceManager.GetString("IM_StudyUID", resourceCulture);
            }
        }
        
        internal static string IM_ThisMethodOfLaunchingNotSupported {
            get {
                return ResourceManager.GetString("IM_ThisMethodOfLaunchingNotSupported", resourceCulture);
            }
        }
        
        internal static string IM_ValueOnPACS {
            get {
                return ResourceManager.GetString("IM_ValueOnPACS", resourceCulture);
            }
        }
        
        internal static string IM_ValueOnDalrilio {
            get {
                return ResourceManager.GetString("IM_ValueOnDalrilio", resourceCulture);
            }
        }
        
        internal static string Import {
            get {
                return ResourceManager.GetString("Import", resourceCulture);
            }
        }
        
        internal static string Import_completed_ {
            get {
                return ResourceManager.GetString("Import_completed_", resourceCulture);
            }
        }
        
        internal static string Import_completed_with_errors_ {
            get {
                return ResourceManager.GetString("Import_completed_with_errors_", resourceCulture);
            }
        }
        
        internal static string Import_in_progress__This_will_take_a_few_minutes_ {
            get {
                return ResourceManager.GetString("Import_in_progress__This_will_take_a_few_minutes_", resourceCulture);
            }
        }
        
        internal static string Import_is_cancelled_ {
            get {
                return ResourceManager.GetString("Import_is_cancelled_", resourceCulture);
            }
        }
        
        internal static string Importing___ {
            get {
                return ResourceManager.GetString("Importing___", resourceCulture);
            }
        }
        
        internal static string Initializing___ {
            get {
                return ResourceManager.GetString("Initializing___", resourceCulture);
            }
        }
        
        internal static string Initializing_Hardware___ {
            get {
                return ResourceManager.GetString("Initializing_Hardware___", resourceCulture);
            }
        }
        
        internal static string instances {
            get {
                return ResourceManager.GetString("instances", resourceCulture);
            }
        }
        
        internal static string Integration_does_not_exist_Msg {
            get {
                return ResourceManager.GetString("Integration_does_not_exist_Msg", resourceCulture);
            }
        }
        
        internal static string Integration_Error_Comparing_Studydata_Msg {
            get {
                return ResourceManager.GetString("Integration_Error_Comparing_Studydata_Msg", resourceCulture);
            }
        }
        
        internal static string Integration_Image_Mismatch_Msg {
            get {
                return ResourceManager.GetString("Integration_Image_Mismatch_Msg", resourceCulture);
            }
        }
        
        internal static string Integration_More_than_one_study_matches_search_criteria_Msg {
            get {
                return ResourceManager.GetString("Integration_More_than_one_study_matches_search_criteria_Msg", resourceCulture);
            }
        }
        
        internal static string Integration_No_Studies_matching_search_criteria_Msg {
            get {
                return ResourceManager.GetString("Integration_No_Studies_matching_search_criteria_Msg", resourceCulture);
            }
        }
        
        internal static string Integration_not_reachable_Msg {
            get {
                return ResourceManager.GetString("Integration_not_reachable_Msg", resourceCulture);
            }
        }
        
        internal static string Integration_Not_set_in_the_profile_Msg {
            get {
                return ResourceManager.GetString("Integration_Not_set_in_the_profile_Msg", resourceCulture);
            }
        }
        
        internal static string Integration_Refine_search_criteria_and_try_again_Msg {
            get {
                return ResourceManager.GetString("Integration_Refine_search_criteria_and_try_again_Msg", resourceCulture);
            }
        }
        
        internal static string Integration_Study_not_found_on_Dalrilio_Msg {
            get {
                return ResourceManager.GetString("Integration_Study_not_found_on_Dalrilio_Msg", resourceCulture);
            }
        }
        
        internal static string Integration_Study_not_present_on_source_archive_Msg {
            get {
                return ResourceManager.GetString("Integration_Study_not_present_on_source_archive_Msg", resourceCulture);
            }
        }
        
        internal static string Integration_Target_Archive_Msg {
            get {
                return ResourceManager.GetString("Integration_Target_Archive_Msg", resourceCulture);
            }
        }
        
        internal static string Integration_Unable_to_load_the_study_in_Dalrilio_Msg {
            get {
                return ResourceManager.GetString("Integration_Unable_to_load_the_study_in_Dalrilio_Msg", resourceCulture);
            }
        }
        
        internal static string Invalid_license {
            get {
                return ResourceManager.GetString("Invalid license", resourceCulture);
            }
        }
        
        internal static string Invalid_patient_date_of_birth_ {
            get {
                return ResourceManager.GetString("Invalid_patient_date_of_birth_", resourceCulture);
            }
        }
        
        internal static string Invalid_PatientDOB_format__Please_try_again_with_mm_dd_yyyy_format_and_numerical_values_only_ {
            get {
                return ResourceManager.GetString("Invalid_PatientDOB_format__Please_try_again_with_mm_dd_yyyy_format_and_numerical_values_only_", resourceCulture);
            }
        }
        
        internal static string InvalidChar_Msg {
            get {
                return ResourceManager.GetString("InvalidChar_Msg", resourceCulture);
            }
        }
        
        internal static string InvalidChar_Msg_NoSpace {
            get {
                return ResourceManager.GetString("InvalidChar_Msg_NoSpace", resourceCulture);
            }
        }
        
        internal static string InvGreyButton_Label {
            get {
                return ResourceManager.GetString("InvGreyButton_Label", resourceCulture);
            }
        }
        
        internal static string InvHard_Btn {
            get {
                return ResourceManager.GetString("InvHard_Btn", resourceCulture);
            }
        }
        
        internal static string InvHardBtn_TT {
            get {
                return ResourceManager.GetString("InvHardBtn_TT", resourceCulture);
            }
        }
        
        internal static string InvRamp_Btn {
            get {
                return ResourceManager.GetString("InvRamp_Btn", resourceCulture);
            }
        }
        
        internal static string InvRampBtn_TT {
            get {
                return ResourceManager.GetString("InvRampBtn_TT", resourceCulture);
            }
        }
        
        internal static string InvSine_Btn {
            get {
                return ResourceManager.GetString("InvSine_Btn", resourceCulture);
            }
        }
        
        internal static string InvSineBtn_TT {
            get {
                return ResourceManager.GetString("InvSineBtn_TT", resourceCulture);
            }
        }
        
        internal static string InvSoft_Btn {
            get {
                return ResourceManager.GetString("InvSoft_Btn", resourceCulture);
            }
        }
        
        internal static string InvSoftBtn_TT {
            get {
                return ResourceManager.GetString("InvSoftBtn_TT", resourceCulture);
            }
        }
        
        internal static string InvSpike_Btn {
            get {
                return ResourceManager.GetString("InvSpike_Btn", resourceCulture);
            }
        }
        
        internal static string InvSpikeBtn_TT {
            get {
                return ResourceManager.GetString("InvSpikeBtn_TT", resourceCulture);
            }
        }
        
        internal static string InvStep_Btn {
            get {
                return ResourceManager.GetString("InvStep_Btn", resourceCulture);
            }
        }
        
        internal static string InvStepBtn_TT {
            get {
                return ResourceManager.GetString("InvStepBtn_TT", resourceCulture);
            }
        }
        
        internal static string InvTrapezoid_Btn {
            get {
                return ResourceManager.GetString("InvTrapezoid_Btn", resourceCulture);
            }
        }
        
        internal static string InvTrapezoidBtn_TT {
            get {
                return ResourceManager.GetString("InvTrapezoidBtn_TT", resourceCulture);
            }
        }
        
        internal static string InvVolcano_Btn {
            get {
                return ResourceManager.GetString("InvVolcano_Btn", resourceCulture);
            }
        }
        
        internal static string is_unavailable_ {
            get {
                return ResourceManager.GetString("is_unavailable_", resourceCulture);
            }
        }
        
        internal static string It_is_not_allowed_to_edit_multiple_studies_on_import_ {
            get {
                return ResourceManager.GetString("It_is_not_allowed_to_edit_multiple_studies_on_import_", resourceCulture);
            }
        }
        
        internal static string label3 {
            get {
                return ResourceManager.GetString("label3", resourceCulture);
            }
        }
        
        internal static string label4 {
            get {
                return ResourceManager.GetString("label4", resourceCulture);
            }
        }
        
        internal static string License_expired {
            get {
                return ResourceManager.GetString("License expired", resourceCulture);
            }
        }
        
        internal static string License_invalid_for_host {
            get {
                return ResourceManager.GetString("License invalid for host", resourceCulture);
            }
        }
        
        internal static string LinearRainbowButton_Label {
            get {
                return ResourceManager.GetString("LinearRainbowButton_Label", resourceCulture);
            }
        }
        
        internal static string linkCheckBox {
            get {
                return ResourceManager.GetString("linkCheckBox", resourceCulture);
            }
        }
        
        internal static string Logoff {
            get {
                return ResourceManager.GetString("Logoff", resourceCulture);
            }
        }
        
        internal static string Logon_Error_ {
            get {
                return ResourceManager.GetString("Logon_Error_", resourceCulture);
            }
        }
        
        internal static string LogScale_Label {
            get {
                return ResourceManager.GetString("LogScale_Label", resourceCulture);
            }
        }
        
        internal static string LogScale_TT {
            get {
                return ResourceManager.GetString("LogScale_TT", resourceCulture);
            }
        }
        
        internal static string Max_Studies_PACS {
            get {
                return ResourceManager.GetString("Max_Studies_PACS", resourceCulture);
            }
        }
        
        internal static string Media_Content {
            get {
                return ResourceManager.GetString("Media_Content", resourceCulture);
            }
        }
        
        internal static string Media_Manager {
            get {
                return ResourceManager.GetString("Media_Manager", resourceCulture);
            }
        }
        
        internal static string Media_Manager_is_busy_ {
            get {
                return ResourceManager.GetString("Media_Manager_is_busy_", resourceCulture);
            }
        }
        
        internal static string MoveAdjustColor_TT {
            get {
                return ResourceManager.GetString("MoveAdjustColor_TT", resourceCulture);
            }
        }
        
        internal static string much_be_specified_ {
            get {
                return ResourceManager.GetString("much_be_specified_", resourceCulture);
            }
        }
        
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        internal static string New_Value {
            get {
                return ResourceManager.GetString("New_Value", resourceCulture);
            }
        }
        
        internal static string NewSetColorPointsBtn_TT {
            get {
                return ResourceManager.GetString("NewSetColorPointsBtn_TT", resourceCulture);
            }
        }
        
        internal static string No_image_found_ {
            get {
                return ResourceManager.GetString("No_image_found_", resourceCulture);
            }
        }
        
        internal static string No_study_is_selected_ {
            get {
                return ResourceManager.GetString("No_study_is_selected_", resourceCulture);
            }
        }
        
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        internal static string Old_Value {
            get {
                return ResourceManager.GetString("Old_Value", resourceCulture);
            }
        }
        
        internal static string OpacityFunctionBtn_TT {
            get {
                return ResourceManager.GetString("OpacityFunctionBtn_TT", resourceCulture);
            }
        }
        
        internal static string OpacityRampSelectorFormTitle {
            get {
                return ResourceManager.GetString("OpacityRampSelectorFormTitle", resourceCulture);
            }
        }
        
        internal static string OpacitySlider_TT {
            get {
                return ResourceManager.GetString("OpacitySlider_TT", resourceCulture);
            }
        }
        
        internal static string OpacityTextBox_TT {
            get {
                return ResourceManager.GetString("OpacityTextBox_TT", resourceCulture);
            }
        }
        
        internal static string OpacityVertical_Label {
            get {
                return ResourceManager.GetString("OpacityVertical_Label", resourceCulture);
            }
        }
        
        internal static string Options {
            get {
                return ResourceManager.GetString("Options", resourceCulture);
            }
        }
        
        internal static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        internal static string Patient_ {
            get {
                return ResourceManager.GetString("Patient_", resourceCulture);
            }
        }
        
        internal static string Patient_date_of_birth_cannot_be_empty_ {
            get {
                return ResourceManager.GetString("Patient_date_of_birth_cannot_be_empty_", resourceCulture);
            }
        }
        
        internal static string Please_change_target_and_then_restart_ {
            get {
                return ResourceManager.GetString("Please_change_target_and_then_restart_", resourceCulture);
            }
        }
        
        internal static string Please_contact_your_administrator_Msg {
            get {
                return ResourceManager.GetString("Please_contact_your_administrator_Msg", resourceCulture);
            }
        }
        
        internal static string Please_contact_your_system_administrator_ {
            get {
                return ResourceManager.GetString("Please_contact_your_system_administrator_", resourceCulture);
            }
        }
        
        internal static string Please_delete_the_study_from_Dalrilio_Msg {
            get {
                return ResourceManager.GetString("Please_delete_the_study_from_Dalrilio_Msg", resourceCulture);
            }
        }
        
        internal static string Please_try_starting_new_task_later_ {
            get {
                return ResourceManager.GetString("Please_try_starting_new_task_later_", resourceCulture);
            }
        }
        
        internal static string Please_try_starting_new_task_shortly_ {
            get {
                return ResourceManager.GetString("Please_try_starting_new_task_shortly_", resourceCulture);
            }
        }
        
        internal static string PleaseEnterPresetName_Msg {
            get {
                return ResourceManager.GetString("PleaseEnterPresetName_Msg", resourceCulture);
            }
        }
        
        internal static string PlotValue_TT {
            get {
                return ResourceManager.GetString("PlotValue_TT", resourceCulture);
            }
        }
        
        internal static string Preparing {
            get {
                return ResourceManager.GetString("Preparing", resourceCulture);
            }
        }
        
        internal static string PresetAlreadyExists_Msg {
            get {
                return ResourceManager.GetString("PresetAlreadyExists_Msg", resourceCulture);
            }
        }
        
        internal static string PresetName_lbl {
            get {
                return ResourceManager.GetString("PresetName_lbl", resourceCulture);
            }
        }
        
        internal static string PresetSelectorDialogTitle {
            get {
                return ResourceManager.GetString("PresetSelectorDialogTitle", resourceCulture);
            }
        }
        
        internal static string RainbowButton_Label {
            get {
                return ResourceManager.GetString("RainbowButton_Label", resourceCulture);
            }
        }
        
        internal static string Ramp_Btn {
            get {
                return ResourceManager.GetString("Ramp_Btn", resourceCulture);
            }
        }
        
        internal static string RampBtn_TT {
            get {
                return ResourceManager.GetString("RampBtn_TT", resourceCulture);
            }
        }
        
        internal static string RDP_client_installation_error {
            get {
                return ResourceManager.GetString("RDP_client_installation_error", resourceCulture);
            }
        }
        
        internal static string Ready {
            get {
                return ResourceManager.GetString("Ready", resourceCulture);
            }
        }
        
        internal static string Reconnected {
            get {
                return ResourceManager.GetString("Reconnected", resourceCulture);
            }
        }
        
        internal static string Reconnecting_ {
            get {
                return ResourceManager.GetString("Reconnecting_", resourceCulture);
            }
        }
        
        internal static string Recording___ {
            get {
                return ResourceManager.GetString("Recording___", resourceCulture);
            }
        }
        
        internal static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        internal static string RegionColorSelectorTitle {
            get {
                return ResourceManager.GetString("RegionColorSelectorTitle", resourceCulture);
            }
        }
        
        internal static string Remember_password {
            get {
                return ResourceManager.GetString("Remember_password", resourceCulture);
            }
        }
        
        internal static string Remember_username {
            get {
                return ResourceManager.GetString("Remember_username", resourceCulture);
            }
        }
        
        internal static string Reports {
            get {
                return ResourceManager.GetString("Reports", resourceCulture);
            }
        }
        
        internal static string Reset_Btn {
            get {
                return ResourceManager.GetString("Reset_Btn", resourceCulture);
            }
        }
        
        internal static string ResetBTNZoomOut_TT {
            get {
                return ResourceManager.GetString("ResetBTNZoomOut_TT", resourceCulture);
            }
        }
        
        internal static string ResetOpacityColorFunction_TT {
            get {
                return ResourceManager.GetString("ResetOpacityColorFunction_TT", resourceCulture);
            }
        }
        
        internal static string ResetZoom_Btn {
            get {
                return ResourceManager.GetString("ResetZoom_Btn", resourceCulture);
            }
        }
        
        internal static string ResetZoomButton_TT {
            get {
                return ResourceManager.GetString("ResetZoomButton_TT", resourceCulture);
            }
        }
        
        internal static string rgbRadioBtn_Label {
            get {
                return ResourceManager.GetString("rgbRadioBtn_Label", resourceCulture);
            }
        }
        
        internal static string rgbRadioBtn_TT {
            get {
                return ResourceManager.GetString("rgbRadioBtn_TT", resourceCulture);
            }
        }
        
        internal static string Save_Btn {
            get {
                return ResourceManager.GetString("Save_Btn", resourceCulture);
            }
        }
        
        internal static string SaveChanges_MSG {
            get {
                return ResourceManager.GetString("SaveChanges_MSG", resourceCulture);
            }
        }
        
        internal static string SavePreset_Btn {
            get {
                return ResourceManager.GetString("SavePreset_Btn", resourceCulture);
            }
        }
        
        internal static string SaveVRPreset_TitleForm {
            get {
                return ResourceManager.GetString("SaveVRPreset_TitleForm", resourceCulture);
            }
        }
        
        internal static string SaveVRPreset_TT {
            get {
                return ResourceManager.GetString("SaveVRPreset_TT", resourceCulture);
            }
        }
        
        internal static string Scan_completed_ {
            get {
                return ResourceManager.GetString("Scan_completed_", resourceCulture);
            }
        }
        
        internal static string Scan_completed_with_errors_ {
            get {
                return ResourceManager.GetString("Scan_completed_with_errors_", resourceCulture);
            }
        }
        
        internal static string Scanning___ {
            get {
                return ResourceManager.GetString("Scanning___", resourceCulture);
            }
        }
        
        internal static string ScrollUpDownZoomBtn_TT {
            get {
                return ResourceManager.GetString("ScrollUpDownZoomBtn_TT", resourceCulture);
            }
        }
        
        internal static string Select_single_study_to_enable_Edit_Study_ {
            get {
                return ResourceManager.GetString("Select_single_study_to_enable_Edit_Study_", resourceCulture);
            }
        }
        
        internal static string SelectControlRamp_Btn {
            get {
                return ResourceManager.GetString("SelectControlRamp_Btn", resourceCulture);
            }
        }
        
        internal static string SelectGradient_Title {
            get {
                return ResourceManager.GetString("SelectGradient_Title", resourceCulture);
            }
        }
        
        internal static string SelectOpacityCurve_TT {
            get {
                return ResourceManager.GetString("SelectOpacityCurve_TT", resourceCulture);
            }
        }
        
        internal static string SelectOpacityRamp_Btn {
            get {
                return ResourceManager.GetString("SelectOpacityRamp_Btn", resourceCulture);
            }
        }
        
        internal static string Series {
            get {
                return ResourceManager.GetString("Series", resourceCulture);
            }
        }
        
        internal static string Server_rejected_client_version {
            get {
                return ResourceManager.GetString("Server_rejected_client_version", resourceCulture);
            }
        }
        
        internal static string SetpBtn_TT {
            get {
                return ResourceManager.GetString("SetpBtn_TT", resourceCulture);
            }
        }
        
        internal static string Sine_Btn {
            get {
                return ResourceManager.GetString("Sine_Btn", resourceCulture);
            }
        }
        
        internal static string SineBtn_TT {
            get {
                return ResourceManager.GetString("SineBtn_TT", resourceCulture);
            }
        }
        
        internal static string SingleColor_Btn {
            get {
                return ResourceManager.GetString("SingleColor_Btn", resourceCulture);
            }
        }
        
        internal static string SkyButton_Label {
            get {
                return ResourceManager.GetString("SkyButton_Label", resourceCulture);
            }
        }
        
        internal static string SliderBar_TT {
            get {
                return ResourceManager.GetString("SliderBar_TT", resourceCulture);
            }
        }
        
        internal static string smoothChkBox {
            get {
                return ResourceManager.GetString("smoothChkBox", resourceCulture);
            }
        }
        
        internal static string Snapshots__Batches__and_Movies {
            get {
                return ResourceManager.GetString("Snapshots__Batches__and_Movies", resourceCulture);
            }
        }
        
        internal static string SoftRamp_Btn {
            get {
                return ResourceManager.GetString("SoftRamp_Btn", resourceCulture);
            }
        }
        
        internal static string SoftRampBtn_TT {
            get {
                return ResourceManager.GetString("SoftRampBtn_TT", resourceCulture);
            }
        }
        
        internal static string Source {
            get {
                return ResourceManager.GetString("Source", resourceCulture);
            }
        }
        
        internal static string Source_ {
            get {
                return ResourceManager.GetString("Source_", resourceCulture);
            }
        }
        
        internal static string Spike_Btn {
            get {
                return ResourceManager.GetString("Spike_Btn", resourceCulture);
            }
        }
        
        internal static string SpikeBtn_TT {
            get {
                return ResourceManager.GetString("SpikeBtn_TT", resourceCulture);
            }
        }
        
        internal static string ss {
            get {
                return ResourceManager.GetString("ss", resourceCulture);
            }
        }
        
        internal static string Status {
            get {
                return ResourceManager.GetString("Status", resourceCulture);
            }
        }
        
        internal static string Step_Btn {
            get {
                return ResourceManager.GetString("Step_Btn", resourceCulture);
            }
        }
        
        internal static string StepBtn_TT {
            get {
                return ResourceManager.GetString("StepBtn_TT", resourceCulture);
            }
        }
        
        internal static string Stop {
            get {
                return ResourceManager.GetString("Stop", resourceCulture);
            }
        }
        
        internal static string Strip_Private_Tags {
            get {
                return ResourceManager.GetString("Strip_Private_Tags", resourceCulture);
            }
        }
        
        internal static string Study_ {
            get {
                return ResourceManager.GetString("Study_", resourceCulture);
            }
        }
        
        internal static string SureToSavePreset_Msg {
            get {
                return ResourceManager.GetString("SureToSavePreset_Msg", resourceCulture);
            }
        }
        
        internal static string Target {
            get {
                return ResourceManager.GetString("Target", resourceCulture);
            }
        }
        
        internal static string Target_drive_is_not_a_recorder_device_ {
            get {
                return ResourceManager.GetString("Target_drive_is_not_a_recorder_device_", resourceCulture);
            }
        }
        
        internal static string The_following_options_allow_you_to_anonymize_patient_health_information_by_editing_specific_fields_ {
            get {
                return ResourceManager.GetString("The_following_options_allow_you_to_anonymize_patient_health_information_by_editing_specific_fields_", resourceCulture);
            }
        }
        
        internal static string The_following_options_allow_you_to_edit_patient_health_information_by_editing_specific_fields_ {
            get {
                return ResourceManager.GetString("The_following_options_allow_you_to_edit_patient_health_information_by_editing_specific_fields_", resourceCulture);
            }
        }
        
        internal static string The_new_Patient_Date_of_Birth_cannot_be_as_the_same_as_the_original_one_ {
            get {
                return ResourceManager.GetString("The_new_Patient_Date_of_Birth_cannot_be_as_the_same_as_the_original_one_", resourceCulture);
            }
        }
        
        internal static string ThePreset_Part1_Msg {
            get {
                return ResourceManager.GetString("ThePreset_Part1_Msg", resourceCulture);
            }
        }
        
        internal static string ThePreset_Part2_Msg {
            get {
                return ResourceManager.GetString("ThePreset_Part2_Msg", resourceCulture);
            }
        }
        
        internal static string There_is_no_enough_free_space_to_save_all_the_data_in_the_target_media_ {
            get {
                return ResourceManager.GetString("There_is_no_enough_free_space_to_save_all_the_data_in_the_target_media_", resourceCulture);
            }
        }
        
        internal static string There_is_no_enough_space_to_save_all_the_data_in_the_target_media_ {
            get {
                return ResourceManager.GetString("There_is_no_enough_space_to_save_all_the_data_in_the_target_media_", resourceCulture);
            }
        }
        
        internal static string There_is_nothing_to_export__Please_select_items_to_export_ {
            get {
                return ResourceManager.GetString("There_is_nothing_to_export__Please_select_items_to_export_", resourceCulture);
            }
        }
        
        internal static string TissueTone_Btn {
            get {
                return ResourceManager.GetString("TissueTone_Btn", resourceCulture);
            }
        }
        
        internal static string Transparency_Label {
            get {
                return ResourceManager.GetString("Transparency_Label", resourceCulture);
            }
        }
        
        internal static string Trapezoid_Btn {
            get {
                return ResourceManager.GetString("Trapezoid_Btn", resourceCulture);
            }
        }
        
        internal static string TrapezoidBtn_TT {
            get {
                return ResourceManager.GetString("TrapezoidBtn_TT", resourceCulture);
            }
        }
        
        internal static string Try_to_reconnect_automatically_if_the_connection_drops {
            get {
                return ResourceManager.GetString("Try_to_reconnect_automatically_if_the_connection_drops", resourceCulture);
            }
        }
        
        internal static string TypeRegionOpacity_TT {
            get {
                return ResourceManager.GetString("TypeRegionOpacity_TT", resourceCulture);
            }
        }
        
        internal static string Unable_to_connect_to_Dalrilio_Msg {
            get {
                return ResourceManager.GetString("Unable_to_connect_to_Dalrilio_Msg", resourceCulture);
            }
        }
        
        internal static string Unknown {
            get {
                return ResourceManager.GetString("Unknown", resourceCulture);
            }
        }
        
        internal static string Unknown_Action_ {
            get {
                return ResourceManager.GetString("Unknown_Action_", resourceCulture);
            }
        }
        
        internal static string Username {
            get {
                return ResourceManager.GetString("Username", resourceCulture);
            }
        }
        
        internal static string Validating_media___ {
            get {
                return ResourceManager.GetString("Validating_media___", resourceCulture);
            }
        }
        
        internal static string VAT_0_1_2_is_already_in_profile_36 {
            get {
                return ResourceManager.GetString("VAT_0_1_2_is_already_in_profile_36", resourceCulture);
            }
        }
        
        internal static string VAT_About_Dalrilio_Enterprise_Suite_Administration_Tool_50 {
            get {
                return ResourceManager.GetString("VAT_About_Dalrilio_Enterprise_Suite_Administration_Tool_50", resourceCulture);
            }
        }
        
        internal static string VAT_Add_Appender_13 {
            get {
                return ResourceManager.GetString("VAT_Add_Appender_13", resourceCulture);
            }
        }
        
        internal static string VAT_Add_Profile_12 {
            get {
                return ResourceManager.GetString("VAT_Add_Profile_12", resourceCulture);
            }
        }
        
        internal static string VAT_Admin_6 {
            get {
                return ResourceManager.GetString("VAT_Admin_6", resourceCulture);
            }
        }
        
        internal static string VAT_administration_pages__22 {
            get {
                return ResourceManager.GetString("VAT_administration_pages__22", resourceCulture);
            }
        }
        
        internal static string VAT_Administrator_14 {
            get {
                return ResourceManager.GetString("VAT_Administrator_14", resourceCulture);
            }
        }
        
        internal static string VAT_Back_7 {
            get {
                return ResourceManager.GetString("VAT_Back_7", resourceCulture);
            }
        }
        
        internal static string VAT_Cancel_7 {
            get {
                return ResourceManager.GetString("VAT_Cancel_7", resourceCulture);
            }
        }
        
        internal static string VAT_Connect_8 {
            get {
                return ResourceManager.GetString("VAT_Connect_8", resourceCulture);
            }
        }
        
        internal static string VAT_Contents_9 {
            get {
                return ResourceManager.GetString("VAT_Contents_9", resourceCulture);
            }
        }
        
        internal static string VAT_Edit__8 {
            get {
                return ResourceManager.GetString("VAT_Edit__8", resourceCulture);
            }
        }
        
        internal static string VAT_Help_5 {
            get {
                return ResourceManager.GetString("VAT_Help_5", resourceCulture);
            }
        }
        
        internal static string VAT_Install_8 {
            get {
                return ResourceManager.GetString("VAT_Install_8", resourceCulture);
            }
        }
        
        internal static string VAT_Machine_Name__14 {
            get {
                return ResourceManager.GetString("VAT_Machine_Name__14", resourceCulture);
            }
        }
        
        internal static string VAT_Medium {
            get {
                return ResourceManager.GetString("VAT_Medium", resourceCulture);
            }
        }
        
        internal static string VAT_Min_Density {
            get {
                return ResourceManager.GetString("VAT_Min_Density", resourceCulture);
            }
        }
        
        internal static string VAT_New__7 {
            get {
                return ResourceManager.GetString("VAT_New__7", resourceCulture);
            }
        }
        
        internal static string VAT_Next__7 {
            get {
                return ResourceManager.GetString("VAT_Next__7", resourceCulture);
            }
        }
        
        internal static string VAT_OK_3 {
            get {
                return ResourceManager.GetString("VAT_OK_3", resourceCulture);
            }
        }
        
        internal static string VAT_Perform_Actions_16 {
            get {
                return ResourceManager.GetString("VAT_Perform_Actions_16", resourceCulture);
            }
        }
        
        internal static string VAT_Refresh_8 {
            get {
                return ResourceManager.GetString("VAT_Refresh_8", resourceCulture);
            }
        }
        
        internal static string VAT_Refresh_Configuration_Data_27 {
            get {
                return ResourceManager.GetString("VAT_Refresh_Configuration_Data_27", resourceCulture);
            }
        }
        
        internal static string VAT_Remove_7 {
            get {
                return ResourceManager.GetString("VAT_Remove_7", resourceCulture);
            }
        }
        
        internal static string VAT_Reset_6 {
            get {
                return ResourceManager.GetString("VAT_Reset_6", resourceCulture);
            }
        }
        
        internal static string VAT_Restart_All_Services_21 {
            get {
                return ResourceManager.GetString("VAT_Restart_All_Services_21", resourceCulture);
            }
        }
        
        internal static string VAT_Restart_Service_16 {
            get {
                return ResourceManager.GetString("VAT_Restart_Service_16", resourceCulture);
            }
        }
        
        internal static string VAT_Restart_Web_Services_21 {
            get {
                return ResourceManager.GetString("VAT_Restart_Web_Services_21", resourceCulture);
            }
        }
        
        internal static string VAT_Revert_to_this_revision_24 {
            get {
                return ResourceManager.GetString("VAT_Revert_to_this_revision_24", resourceCulture);
            }
        }
        
        internal static string VAT_rows_12 {
            get {
                return ResourceManager.GetString("VAT_rows_12", resourceCulture);
            }
        }
        
        internal static string VAT_rows_6 {
            get {
                return ResourceManager.GetString("VAT_rows_6", resourceCulture);
            }
        }
        
        internal static string VAT_Set_Service_Location__24 {
            get {
                return ResourceManager.GetString("VAT_Set_Service_Location__24", resourceCulture);
            }
        }
        
        internal static string VAT_Skip_5 {
            get {
                return ResourceManager.GetString("VAT_Skip_5", resourceCulture);
            }
        }
        
        internal static string VAT_Tools_6 {
            get {
                return ResourceManager.GetString("VAT_Tools_6", resourceCulture);
            }
        }
        
        internal static string VAT_Validation {
            get {
                return ResourceManager.GetString("VAT_Validation", resourceCulture);
            }
        }
        
        internal static string VAT_View_5 {
            get {
                return ResourceManager.GetString("VAT_View_5", resourceCulture);
            }
        }
        
        internal static string VAT_View_in_Event_Log_18 {
            get {
                return ResourceManager.GetString("VAT_View_in_Event_Log_18", resourceCulture);
            }
        }
        
        internal static string VAT1x1_3 {
            get {
                return ResourceManager.GetString("VAT1x1_3", resourceCulture);
            }
        }
        
        internal static string VAT1x2_3 {
            get {
                return ResourceManager.GetString("VAT1x2_3", resourceCulture);
            }
        }
        
        internal static string VAT2x2_3 {
            get {
                return ResourceManager.GetString("VAT2x2_3", resourceCulture);
            }
        }
        
        internal static string VAT2x3_3 {
            get {
                return ResourceManager.GetString("VAT2x3_3", resourceCulture);
            }
        }
        
        internal static string VAT3x3_3 {
            get {
                return ResourceManager.GetString("VAT3x3_3", resourceCulture);
            }
        }
        
        internal static string VAT3x4_3 {
            get {
                return ResourceManager.GetString("VAT3x4_3", resourceCulture);
            }
        }
        
        internal static string VAT4x4_3 {
            get {
                return ResourceManager.GetString("VAT4x4_3", resourceCulture);
            }
        }
        
        internal static string VAT4x5_3 {
            get {
                return ResourceManager.GetString("VAT4x5_3", resourceCulture);
            }
        }
        
        internal static string VAT4x6_3 {
            get {
                return ResourceManager.GetString("VAT4x6_3", resourceCulture);
            }
        }
        
        internal static string VATA_new_DICOM_sender_will_be_created_with_the_following_information__66 {
            get {
                return ResourceManager.GetString("VATA_new_DICOM_sender_will_be_created_with_the_following_information__66", resourceCulture);
            }
        }
        
        internal static string VATA_new_remote_DICOM_entity_will_be_created_with_the_following_information__73 {
            get {
                return ResourceManager.GetString("VATA_new_remote_DICOM_entity_will_be_created_with_the_following_information__73", resourceCulture);
            }
        }
        
        internal static string VATAbout {
            get {
                return ResourceManager.GetString("VATAbout", resourceCulture);
            }
        }
        
        internal static string VATAboutBox_8 {
            get {
                return ResourceManager.GetString("VATAboutBox_8", resourceCulture);
            }
        }
        
        internal static string VATAccepted_Options_16 {
            get {
                return ResourceManager.GetString("VATAccepted_Options_16", resourceCulture);
            }
        }
        
        internal static string VATAccess_the_web_based__21 {
            get {
                return ResourceManager.GetString("VATAccess_the_web_based__21", resourceCulture);
            }
        }
        
        internal static string VATAction_Request_14 {
            get {
                return ResourceManager.GetString("VATAction_Request_14", resourceCulture);
            }
        }
        
        internal static string VATactionColumn_HeaderText {
            get {
                return ResourceManager.GetString("VATactionColumn.HeaderText", resourceCulture);
            }
        }
        
        internal static string VATActions_to_Perform_18 {
            get {
                return ResourceManager.GetString("VATActions_to_Perform_18", resourceCulture);
            }
        }
        
        internal static string VATActiveVersionText {
            get {
                return ResourceManager.GetString("VATActiveVersionText", resourceCulture);
            }
        }
        
        internal static string VATAdd_3 {
            get {
                return ResourceManager.GetString("VATAdd_3", resourceCulture);
            }
        }
        
        internal static string VATAdd_a_new_logging_appender_to_this_profile__43 {
            get {
                return ResourceManager.GetString("VATAdd_a_new_logging_appender_to_this_profile__43", resourceCulture);
            }
        }
        
        internal static string VATAdd_Keyword_11 {
            get {
                return ResourceManager.GetString("VATAdd_Keyword_11", resourceCulture);
            }
        }
        
        internal static string VATAdministator_Group_Required_27 {
            get {
                return ResourceManager.GetString("VATAdministator_Group_Required_27", resourceCulture);
            }
        }
        
        internal static string VATAdvanced__11 {
            get {
                return ResourceManager.GetString("VATAdvanced__11", resourceCulture);
            }
        }
        
        internal static string VATAE_Title__9 {
            get {
                return ResourceManager.GetString("VATAE_Title__9", resourceCulture);
            }
        }
        
        internal static string VATaeTitleLabel_Text {
            get {
                return ResourceManager.GetString("VATaeTitleLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATaeTitleLabel_ToolTip {
            get {
                return ResourceManager.GetString("VATaeTitleLabel.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATAeTitleMissing {
            get {
                return ResourceManager.GetString("VATAeTitleMissing", resourceCulture);
            }
        }
        
        internal static string VATaeTitleValidationPictureBox_ToolTip {
            get {
                return ResourceManager.GetString("VATaeTitleValidationPictureBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATAfter__6 {
            get {
                return ResourceManager.GetString("VATAfter__6", resourceCulture);
            }
        }
        
        internal static string VATAlias__6 {
            get {
                return ResourceManager.GetString("VATAlias__6", resourceCulture);
            }
        }
        
        internal static string VATAlias_5 {
            get {
                return ResourceManager.GetString("VATAlias_5", resourceCulture);
            }
        }
        
        internal static string VATAlias_Changed_please_save_your_setting_before_testing__55 {
            get {
                return ResourceManager.GetString("VATAlias_Changed_please_save_your_setting_before_testing__55", resourceCulture);
            }
        }
        
        internal static string VATAliasCannotBeLocal {
            get {
                return ResourceManager.GetString("VATAliasCannotBeLocal", resourceCulture);
            }
        }
        
        internal static string VATaliasLabel_Text {
            get {
                return ResourceManager.GetString("VATaliasLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATaliasLabel_ToolTip {
            get {
                return ResourceManager.GetString("VATaliasLabel.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATAliasMissing {
            get {
                return ResourceManager.GetString("VATAliasMissing", resourceCulture);
            }
        }
        
        internal static string VATaliasValidationPictureBox_ToolTip {
            get {
                return ResourceManager.GetString("VATaliasValidationPictureBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATAll {
            get {
                return ResourceManager.GetString("VATAll", resourceCulture);
            }
        }
        
        internal static string VATAllFeatures_12 {
            get {
                return ResourceManager.GetString("VATAllFeatures_12", resourceCulture);
            }
        }
        
        internal static string VATAllow_Empty_11 {
            get {
                return ResourceManager.GetString("VATAllow_Empty_11", resourceCulture);
            }
        }
        
        internal static string VATand_3 {
            get {
                return ResourceManager.GetString("VATand_3", resourceCulture);
            }
        }
        
        internal static string VATAppender_Name__14 {
            get {
                return ResourceManager.GetString("VATAppender_Name__14", resourceCulture);
            }
        }
        
        internal static string VATAppTitle {
            get {
                return ResourceManager.GetString("VATAppTitle", resourceCulture);
            }
        }
        
        internal static string VATAppVersion {
            get {
                return ResourceManager.GetString("VATAppVersion", resourceCulture);
            }
        }
        
        internal static string VATArchive_7 {
            get {
                return ResourceManager.GetString("VATArchive_7", resourceCulture);
            }
        }
        
        internal static string VATArchive_Configuration_21 {
            get {
                return ResourceManager.GetString("VATArchive_Configuration_21", resourceCulture);
            }
        }
        
        internal static string VATArchive_Server_14 {
            get {
                return ResourceManager.GetString("VATArchive_Server_14", resourceCulture);
            }
        }
        
        internal static string VATAre_you_sure_you_want_to_delete_Group_0__43 {
            get {
                return ResourceManager.GetString("VATAre_you_sure_you_want_to_delete_Group_0__43", resourceCulture);
            }
        }
        
        internal static string VATAudit_5 {
            get {
                return ResourceManager.GetString("VATAudit_5", resourceCulture);
            }
        }
        
        internal static string VATAuditCategory {
            get {
                return ResourceManager.GetString("VATAuditCategory", resourceCulture);
            }
        }
        
        internal static string VATAuditLogInfoText {
            get {
                return ResourceManager.GetString("VATAuditLogInfoText", resourceCulture);
            }
        }
        
        internal static string VATAuthentication_14 {
            get {
                return ResourceManager.GetString("VATAuthentication_14", resourceCulture);
            }
        }
        
        internal static string VATauthenticationUrlLabel_Text {
            get {
                return ResourceManager.GetString("VATauthenticationUrlLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATauthenticationUrlLabel_ToolTip {
            get {
                return ResourceManager.GetString("VATauthenticationUrlLabel.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATAuto_Forward_12 {
            get {
                return ResourceManager.GetString("VATAuto_Forward_12", resourceCulture);
            }
        }
        
        internal static string VATAuto_Push_9 {
            get {
                return ResourceManager.GetString("VATAuto_Push_9", resourceCulture);
            }
        }
        
        internal static string VATAutoDeletePageTitle {
            get {
                return ResourceManager.GetString("VATAutoDeletePageTitle", resourceCulture);
            }
        }
        
        internal static string VATAutoDeleteUpdatedText {
            get {
                return ResourceManager.GetString("VATAutoDeleteUpdatedText", resourceCulture);
            }
        }
        
        internal static string VATAutoExport {
            get {
                return ResourceManager.GetString("VATAutoExport", resourceCulture);
            }
        }
        
        internal static string VATautoSyncDataCheckBox_Text {
            get {
                return ResourceManager.GetString("VATautoSyncDataCheckBox.Text", resourceCulture);
            }
        }
        
        internal static string VATautoSyncDataCheckBox_ToolTip {
            get {
                return ResourceManager.GetString("VATautoSyncDataCheckBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATAvailable {
            get {
                return ResourceManager.GetString("VATAvailable", resourceCulture);
            }
        }
        
        internal static string VATBars_4 {
            get {
                return ResourceManager.GetString("VATBars_4", resourceCulture);
            }
        }
        
        internal static string VATBetween_7 {
            get {
                return ResourceManager.GetString("VATBetween_7", resourceCulture);
            }
        }
        
        internal static string VATBiosSN {
            get {
                return ResourceManager.GetString("VATBiosSN", resourceCulture);
            }
        }
        
        internal static string VATBorder_Density__15 {
            get {
                return ResourceManager.GetString("VATBorder_Density__15", resourceCulture);
            }
        }
        
        internal static string VATBottom_Third_12 {
            get {
                return ResourceManager.GetString("VATBottom_Third_12", resourceCulture);
            }
        }
        
        internal static string VATbtnAdd_Text {
            get {
                return ResourceManager.GetString("VATbtnAdd.Text", resourceCulture);
            }
        }
        
        internal static string VATbtnLaunchMevis_Text {
            get {
                return ResourceManager.GetString("VATbtnLaunchMevis.Text", resourceCulture);
            }
        }
        
        internal static string VATbtnRemove_Text {
            get {
                return ResourceManager.GetString("VATbtnRemove.Text", resourceCulture);
            }
        }
        
        internal static string VATCancel_6 {
            get {
                return ResourceManager.GetString("VATCancel_6", resourceCulture);
            }
        }
        
        internal static string VATCentralized_Presets_Service_Path__33 {
            get {
                return ResourceManager.GetString("VATCentralized_Presets_Service_Path__33", resourceCulture);
            }
        }
        
        internal static string VATCentralizedPresetsInputFormInfo {
            get {
                return ResourceManager.GetString("VATCentralizedPresetsInputFormInfo", resourceCulture);
            }
        }
        
        internal static string VATCentralizedPresetsPageTitle {
            get {
                return ResourceManager.GetString("VATCentralizedPresetsPageTitle", resourceCulture);
            }
        }
        
        internal static string VATcheckBoxAllowUnknownQuery_Text {
            get {
                return ResourceManager.GetString("VATcheckBoxAllowUnknownQuery.Text", resourceCulture);
            }
        }
        
        internal static string VATcheckBoxAllowUnknownStore_Text {
            get {
                return ResourceManager.GetString("VATcheckBoxAllowUnknownStore.Text", resourceCulture);
            }
        }
        
        internal static string VATCheckBoxEnableApplicationMatch_Text {
            get {
                return ResourceManager.GetString("VATCheckBoxEnableApplicationMatch.Text", resourceCulture);
            }
        }
        
        internal static string VATcheckBoxEnableMintGeneration_Text {
            get {
                return ResourceManager.GetString("VATcheckBoxEnableMintGeneration.Text", resourceCulture);
            }
        }
        
        internal static string VATcheckBoxLicensingIsOnVims_Text {
            get {
                return ResourceManager.GetString("VATcheckBoxLicensingIsOnVims.Text", resourceCulture);
            }
        }
        
        internal static string VATcheckBoxShowUsernames_Text {
            get {
                return ResourceManager.GetString("VATcheckBoxShowUsernames.Text", resourceCulture);
            }
        }
        
        internal static string VATChecking_Status__18 {
            get {
                return ResourceManager.GetString("VATChecking_Status__18", resourceCulture);
            }
        }
        
        internal static string VATchkboxPickListShowPreviewImageToolTip {
            get {
                return ResourceManager.GetString("VATchkboxPickListShowPreviewImageToolTip", resourceCulture);
            }
        }
        
        internal static string VATClass__6 {
            get {
                return ResourceManager.GetString("VATClass__6", resourceCulture);
            }
        }
        
        internal static string VATCleanVitalSignsEvent {
            get {
                return ResourceManager.GetString("VATCleanVitalSignsEvent", resourceCulture);
            }
        }
        
        internal static string VATClear_the_VitalSigns_Database_29 {
            get {
                return ResourceManager.GetString("VATClear_the_VitalSigns_Database_29", resourceCulture);
            }
        }
        
        internal static string VATClear_VitalSigns_Events__26 {
            get {
                return ResourceManager.GetString("VATClear_VitalSigns_Events__26", resourceCulture);
            }
        }
        
        internal static string VATClearVitalSingsEvent {
            get {
                return ResourceManager.GetString("VATClearVitalSingsEvent", resourceCulture);
            }
        }
        
        internal static string VATClick_Finish_to_create_the_DICOM_sender__40 {
            get {
                return ResourceManager.GetString("VATClick_Finish_to_create_the_DICOM_sender__40", resourceCulture);
            }
        }
        
        internal static string VATClick_Finish_to_create_the_remote_DICOM_entity__47 {
            get {
                return ResourceManager.GetString("VATClick_Finish_to_create_the_remote_DICOM_entity__47", resourceCulture);
            }
        }
        
        internal static string VATClient {
            get {
                return ResourceManager.GetString("VATClient", resourceCulture);
            }
        }
        
        internal static string VATClient_Name__12 {
            get {
                return ResourceManager.GetString("VATClient_Name__12", resourceCulture);
            }
        }
        
        internal static string VATClone_this_DICOM_entity__26 {
            get {
                return ResourceManager.GetString("VATClone_this_DICOM_entity__26", resourceCulture);
            }
        }
        
        internal static string VATClone_this_profile__21 {
            get {
                return ResourceManager.GetString("VATClone_this_profile__21", resourceCulture);
            }
        }
        
        internal static string VATCloneProfilePromptText {
            get {
                return ResourceManager.GetString("VATCloneProfilePromptText", resourceCulture);
            }
        }
        
        internal static string VATCloneProfileTitle {
            get {
                return ResourceManager.GetString("VATCloneProfileTitle", resourceCulture);
            }
        }
        
        internal static string VATCloneRemoteDicomEntityPromptText {
            get {
                return ResourceManager.GetString("VATCloneRemoteDicomEntityPromptText", resourceCulture);
            }
        }
        
        internal static string VATCloneRemoteDicomEntityTitle {
            get {
                return ResourceManager.GetString("VATCloneRemoteDicomEntityTitle", resourceCulture);
            }
        }
        
        internal static string VATCloseText {
            get {
                return ResourceManager.GetString("VATCloseText", resourceCulture);
            }
        }
        
        internal static string VATCode_4 {
            get {
                return ResourceManager.GetString("VATCode_4", resourceCulture);
            }
        }
        
        internal static string VATcolHighCompression_HeaderText {
            get {
                return ResourceManager.GetString("VATcolHighCompression.HeaderText", resourceCulture);
            }
        }
        
        internal static string VATCollate_7 {
            get {
                return ResourceManager.GetString("VATCollate_7", resourceCulture);
            }
        }
        
        internal static string VATcolLowCompression_HeaderText {
            get {
                return ResourceManager.GetString("VATcolLowCompression.HeaderText", resourceCulture);
            }
        }
        
        internal static string VATCombined_8 {
            get {
                return ResourceManager.GetString("VATCombined_8", resourceCulture);
            }
        }
        
        internal static string VATComments_8 {
            get {
                return ResourceManager.GetString("VATComments_8", resourceCulture);
            }
        }
        
        internal static string VATCommunicationError {
            get {
                return ResourceManager.GetString("VATCommunicationError", resourceCulture);
            }
        }
        
        internal static string VATCompression_ratio_out_of_range_1_100__38 {
            get {
                return ResourceManager.GetString("VATCompression_ratio_out_of_range_1_100__38", resourceCulture);
            }
        }
        
        internal static string VATConcurent_Exports__18 {
            get {
                return ResourceManager.GetString("VATConcurent_Exports__18", resourceCulture);
            }
        }
        
        internal static string VATConcurrentUageText {
            get {
                return ResourceManager.GetString("VATConcurrentUageText", resourceCulture);
            }
        }
        
        internal static string VATConfiguration_Manager_21 {
            get {
                return ResourceManager.GetString("VATConfiguration_Manager_21", resourceCulture);
            }
        }
        
        internal static string VATConfiguration_Saved_19 {
            get {
                return ResourceManager.GetString("VATConfiguration_Saved_19", resourceCulture);
            }
        }
        
        internal static string VATConfiguration_Service_Path__27 {
            get {
                return ResourceManager.GetString("VATConfiguration_Service_Path__27", resourceCulture);
            }
        }
        
        internal static string VATConfigurationCategoryDescription {
            get {
                return ResourceManager.GetString("VATConfigurationCategoryDescription", resourceCulture);
            }
        }
        
        internal static string VATConfigurationCategoryTitle {
            get {
                return ResourceManager.GetString("VATConfigurationCategoryTitle", resourceCulture);
            }
        }
        
        internal static string VATConfigure_a_New_Remote_DICOM_Entity_35 {
            get {
                return ResourceManager.GetString("VATConfigure_a_New_Remote_DICOM_Entity_35", resourceCulture);
            }
        }
        
        internal static string VATConfigureTheArchiveNode {
            get {
                return ResourceManager.GetString("VATConfigureTheArchiveNode", resourceCulture);
            }
        }
        
        internal static string VATConfirm_Delete_14 {
            get {
                return ResourceManager.GetString("VATConfirm_Delete_14", resourceCulture);
            }
        }
        
        internal static string VATConnecting__13 {
            get {
                return ResourceManager.GetString("VATConnecting__13", resourceCulture);
            }
        }
        
        internal static string VATConnecting_to_License_Server_28 {
            get {
                return ResourceManager.GetString("VATConnecting_to_License_Server_28", resourceCulture);
            }
        }
        
        internal static string VATConnectingDescription {
            get {
                return ResourceManager.GetString("VATConnectingDescription", resourceCulture);
            }
        }
        
        internal static string VATConnectingTitle {
            get {
                return ResourceManager.GetString("VATConnectingTitle", resourceCulture);
            }
        }
        
        internal static string VATConnection_10 {
            get {
                return ResourceManager.GetString("VATConnection_10", resourceCulture);
            }
        }
        
        internal static string VATConnection_and_Implementation_29 {
            get {
                return ResourceManager.GetString("VATConnection_and_Implementation_29", resourceCulture);
            }
        }
        
        internal static string VATConnection_and_Services_23 {
            get {
                return ResourceManager.GetString("VATConnection_and_Services_23", resourceCulture);
            }
        }
        
        internal static string VATConnection_Information_22 {
            get {
                return ResourceManager.GetString("VATConnection_Information_22", resourceCulture);
            }
        }
        
        internal static string VATConnection_Manager_18 {
            get {
                return ResourceManager.GetString("VATConnection_Manager_18", resourceCulture);
            }
        }
        
        internal static string VATConnectionBad {
            get {
                return ResourceManager.GetString("VATConnectionBad", resourceCulture);
            }
        }
        
        internal static string VATconnectionGroupBox_Text {
            get {
                return ResourceManager.GetString("VATconnectionGroupBox.Text", resourceCulture);
            }
        }
        
        internal static string VATConnectionOk {
            get {
                return ResourceManager.GetString("VATConnectionOk", resourceCulture);
            }
        }
        
        internal static string VATConnections_11 {
            get {
                return ResourceManager.GetString("VATConnections_11", resourceCulture);
            }
        }
        
        internal static string VATConsole_Appender_16 {
            get {
                return ResourceManager.GetString("VATConsole_Appender_16", resourceCulture);
            }
        }
        
        internal static string VATConversion_Pattern__19 {
            get {
                return ResourceManager.GetString("VATConversion_Pattern__19", resourceCulture);
            }
        }
        
        internal static string VATCopyright_9 {
            get {
                return ResourceManager.GetString("VATCopyright_9", resourceCulture);
            }
        }
        
        internal static string VATCouldNotImportLicenseFileError {
            get {
                return ResourceManager.GetString("VATCouldNotImportLicenseFileError", resourceCulture);
            }
        }
        
        internal static string VATCouldNotLoadServicesConfiguration {
            get {
                return ResourceManager.GetString("VATCouldNotLoadServicesConfiguration", resourceCulture);
            }
        }
        
        internal static string VATcountReceivedSlicesCheckBox_Text {
            get {
                return ResourceManager.GetString("VATcountReceivedSlicesCheckBox.Text", resourceCulture);
            }
        }
        
        internal static string VATcountReceivedSlicesCheckBox_ToolTip {
            get {
                return ResourceManager.GetString("VATcountReceivedSlicesCheckBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATCreate_a_DICOM_Printer_22 {
            get {
                return ResourceManager.GetString("VATCreate_a_DICOM_Printer_22", resourceCulture);
            }
        }
        
        internal static string VATCreate_a_New_Connection_23 {
            get {
                return ResourceManager.GetString("VATCreate_a_New_Connection_23", resourceCulture);
            }
        }
        
        internal static string VATCreate_a_New_Profile_20 {
            get {
                return ResourceManager.GetString("VATCreate_a_New_Profile_20", resourceCulture);
            }
        }
        
        internal static string VATCreate_New_Dicom_Export_Group_29 {
            get {
                return ResourceManager.GetString("VATCreate_New_Dicom_Export_Group_29", resourceCulture);
            }
        }
        
        internal static string VATCreateANewRemoteDICOMEntity {
            get {
                return ResourceManager.GetString("VATCreateANewRemoteDICOMEntity", resourceCulture);
            }
        }
        
        internal static string VATCreated_by__18 {
            get {
                return ResourceManager.GetString("VATCreated_by__18", resourceCulture);
            }
        }
        
        internal static string VATCreated_by_0_at_1__21 {
            get {
                return ResourceManager.GetString("VATCreated_by_0_at_1__21", resourceCulture);
            }
        }
        
        internal static string VATCreatedProfileText {
            get {
                return ResourceManager.GetString("VATCreatedProfileText", resourceCulture);
            }
        }
        
        internal static string VATCreatedRemoteDicomEntry {
            get {
                return ResourceManager.GetString("VATCreatedRemoteDicomEntry", resourceCulture);
            }
        }
        
        internal static string VATCreatedText {
            get {
                return ResourceManager.GetString("VATCreatedText", resourceCulture);
            }
        }
        
        internal static string VATCreateUpdate {
            get {
                return ResourceManager.GetString("VATCreateUpdate", resourceCulture);
            }
        }
        
        internal static string VATCustom_Appender_15 {
            get {
                return ResourceManager.GetString("VATCustom_Appender_15", resourceCulture);
            }
        }
        
        internal static string VATDashboardCategoryDescription {
            get {
                return ResourceManager.GetString("VATDashboardCategoryDescription", resourceCulture);
            }
        }
        
        internal static string VATDashboardCategoryTitle {
            get {
                return ResourceManager.GetString("VATDashboardCategoryTitle", resourceCulture);
            }
        }
        
        internal static string VATData {
            get {
                return ResourceManager.GetString("VATData", resourceCulture);
            }
        }
        
        internal static string VATDatabase_and_File_System_24 {
            get {
                return ResourceManager.GetString("VATDatabase_and_File_System_24", resourceCulture);
            }
        }
        
        internal static string VATdatabaseGroupBox_Text {
            get {
                return ResourceManager.GetString("VATdatabaseGroupBox.Text", resourceCulture);
            }
        }
        
        internal static string VATDatabaseServerVersionIncorrect {
            get {
                return ResourceManager.GetString("VATDatabaseServerVersionIncorrect", resourceCulture);
            }
        }
        
        internal static string VATDataManagementCategory {
            get {
                return ResourceManager.GetString("VATDataManagementCategory", resourceCulture);
            }
        }
        
        internal static string VATDateAndTime {
            get {
                return ResourceManager.GetString("VATDateAndTime", resourceCulture);
            }
        }
        
        internal static string VATDates_5 {
            get {
                return ResourceManager.GetString("VATDates_5", resourceCulture);
            }
        }
        
        internal static string VATDay_3 {
            get {
                return ResourceManager.GetString("VATDay_3", resourceCulture);
            }
        }
        
        internal static string VATdays__5 {
            get {
                return ResourceManager.GetString("VATdays__5", resourceCulture);
            }
        }
        
        internal static string VATdaysLabel_Text {
            get {
                return ResourceManager.GetString("VATdaysLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATdaysLabel_ToolTip {
            get {
                return ResourceManager.GetString("VATdaysLabel.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATdbBatchSizeLabel_Text {
            get {
                return ResourceManager.GetString("VATdbBatchSizeLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATdbSleepTimeLabel_Text {
            get {
                return ResourceManager.GetString("VATdbSleepTimeLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATdbWorkersLabel_Text {
            get {
                return ResourceManager.GetString("VATdbWorkersLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATDebug_5 {
            get {
                return ResourceManager.GetString("VATDebug_5", resourceCulture);
            }
        }
        
        internal static string VATdebugGroupBox_Text {
            get {
                return ResourceManager.GetString("VATdebugGroupBox.Text", resourceCulture);
            }
        }
        
        internal static string VATDefault_7 {
            get {
                return ResourceManager.GetString("VATDefault_7", resourceCulture);
            }
        }
        
        internal static string VATDefault_Value__15 {
            get {
                return ResourceManager.GetString("VATDefault_Value__15", resourceCulture);
            }
        }
        
        internal static string VATDefinedText {
            get {
                return ResourceManager.GetString("VATDefinedText", resourceCulture);
            }
        }
        
        internal static string VATDelete_6 {
            get {
                return ResourceManager.GetString("VATDelete_6", resourceCulture);
            }
        }
        
        internal static string VATDelete_Events_13 {
            get {
                return ResourceManager.GetString("VATDelete_Events_13", resourceCulture);
            }
        }
        
        internal static string VATDelete_Modified_Config_Protocol_Preset_Combo_Region_LutInfo_Files_67 {
            get {
                return ResourceManager.GetString("VATDelete_Modified_Config_Protocol_Preset_Combo_Region_LutInfo_Files_67", resourceCulture);
            }
        }
        
        internal static string VATDelete_this_DICOM_entity_24 {
            get {
                return ResourceManager.GetString("VATDelete_this_DICOM_entity_24", resourceCulture);
            }
        }
        
        internal static string VATDelete_this_machine_19 {
            get {
                return ResourceManager.GetString("VATDelete_this_machine_19", resourceCulture);
            }
        }
        
        internal static string VATDelete_this_profile_19 {
            get {
                return ResourceManager.GetString("VATDelete_this_profile_19", resourceCulture);
            }
        }
        
        internal static string VATDelete_VitalSigns_events_older_than_35 {
            get {
                return ResourceManager.GetString("VATDelete_VitalSigns_events_older_than_35", resourceCulture);
            }
        }
        
        internal static string VATDeleteAllTablesMessageBox {
            get {
                return ResourceManager.GetString("VATDeleteAllTablesMessageBox", resourceCulture);
            }
        }
        
        internal static string VATdeleteButton_Text {
            get {
                return ResourceManager.GetString("VATdeleteButton.Text", resourceCulture);
            }
        }
        
        internal static string VATDeleteWhenDiskFull {
            get {
                return ResourceManager.GetString("VATDeleteWhenDiskFull", resourceCulture);
            }
        }
        
        internal static string VATDeleteWithStorageCommit {
            get {
                return ResourceManager.GetString("VATDeleteWithStorageCommit", resourceCulture);
            }
        }
        
        internal static string VATDescription_11 {
            get {
                return ResourceManager.GetString("VATDescription_11", resourceCulture);
            }
        }
        
        internal static string VATDescriptive_text__19 {
            get {
                return ResourceManager.GetString("VATDescriptive_text__19", resourceCulture);
            }
        }
        
        internal static string VATDestination__12 {
            get {
                return ResourceManager.GetString("VATDestination__12", resourceCulture);
            }
        }
        
        internal static string VATDetail_6 {
            get {
                return ResourceManager.GetString("VATDetail_6", resourceCulture);
            }
        }
        
        internal static string VATDicom_Entities_14 {
            get {
                return ResourceManager.GetString("VATDicom_Entities_14", resourceCulture);
            }
        }
        
        internal static string VATDicom_Export_12 {
            get {
                return ResourceManager.GetString("VATDicom_Export_12", resourceCulture);
            }
        }
        
        internal static string VATDICOM_File_Sentries_19 {
            get {
                return ResourceManager.GetString("VATDICOM_File_Sentries_19", resourceCulture);
            }
        }
        
        internal static string VATDICOM_Function_14 {
            get {
                return ResourceManager.GetString("VATDICOM_Function_14", resourceCulture);
            }
        }
        
        internal static string VATDicom_Modify_Profiles_21 {
            get {
                return ResourceManager.GetString("VATDicom_Modify_Profiles_21", resourceCulture);
            }
        }
        
        internal static string VATDicom_Print_11 {
            get {
                return ResourceManager.GetString("VATDicom_Print_11", resourceCulture);
            }
        }
        
        internal static string VATDicom_Print_setting_for_VIMS__29 {
            get {
                return ResourceManager.GetString("VATDicom_Print_setting_for_VIMS__29", resourceCulture);
            }
        }
        
        internal static string VATDICOM_Printer_13 {
            get {
                return ResourceManager.GetString("VATDICOM_Printer_13", resourceCulture);
            }
        }
        
        internal static string VATDICOM_Source_Information_24 {
            get {
                return ResourceManager.GetString("VATDICOM_Source_Information_24", resourceCulture);
            }
        }
        
        internal static string VATDICOM_Source_sends_to_VIMS__28 {
            get {
                return ResourceManager.GetString("VATDICOM_Source_sends_to_VIMS__28", resourceCulture);
            }
        }
        
        internal static string VATDICOM_Tag__11 {
            get {
                return ResourceManager.GetString("VATDICOM_Tag__11", resourceCulture);
            }
        }
        
        internal static string VATdicomEntityGroupBox_Text {
            get {
                return ResourceManager.GetString("VATdicomEntityGroupBox.Text", resourceCulture);
            }
        }
        
        internal static string VATDicomExportInputFormInfo {
            get {
                return ResourceManager.GetString("VATDicomExportInputFormInfo", resourceCulture);
            }
        }
        
        internal static string VATDicomExportPageTitle {
            get {
                return ResourceManager.GetString("VATDicomExportPageTitle", resourceCulture);
            }
        }
        
        internal static string VATDicomExportUpdatedText {
            get {
                return ResourceManager.GetString("VATDicomExportUpdatedText", resourceCulture);
            }
        }
        
        internal static string VATDicomExportValidationFailedText {
            get {
                return ResourceManager.GetString("VATDicomExportValidationFailedText", resourceCulture);
            }
        }
        
        internal static string VATDICOMFileCopierRestartService {
            get {
                return ResourceManager.GetString("VATDICOMFileCopierRestartService", resourceCulture);
            }
        }
        
        internal static string VATDicomModifyInputFormInfo {
            get {
                return ResourceManager.GetString("VATDicomModifyInputFormInfo", resourceCulture);
            }
        }
        
        internal static string VATDicomModifyPageTitle {
            get {
                return ResourceManager.GetString("VATDicomModifyPageTitle", resourceCulture);
            }
        }
        
        internal static string VATDicomModifyUpdatedText {
            get {
                return ResourceManager.GetString("VATDicomModifyUpdatedText", resourceCulture);
            }
        }
        
        internal static string VATDicomPrintPageTitle {
            get {
                return ResourceManager.GetString("VATDicomPrintPageTitle", resourceCulture);
            }
        }
        
        internal static string VATDicomPrintUpdatedText {
            get {
                return ResourceManager.GetString("VATDicomPrintUpdatedText", resourceCulture);
            }
        }
        
        internal static string VATDicomPrintValidationFailedText {
            get {
                return ResourceManager.GetString("VATDicomPrintValidationFailedText", resourceCulture);
            }
        }
        
        internal static string VATDicomReceiveInputFormInfo {
            get {
                return ResourceManager.GetString("VATDicomReceiveInputFormInfo", resourceCulture);
            }
        }
        
        internal static string VATDicomReceivePageTitle {
            get {
                return ResourceManager.GetString("VATDicomReceivePageTitle", resourceCulture);
            }
        }
        
        internal static string VATDicomReceiveUpdatedText {
            get {
                return ResourceManager.GetString("VATDicomReceiveUpdatedText", resourceCulture);
            }
        }
        
        internal static string VATDicomReceiveValidationFailedText {
            get {
                return ResourceManager.GetString("VATDicomReceiveValidationFailedText", resourceCulture);
            }
        }
        
        internal static string VATDicomSenderPageText {
            get {
                return ResourceManager.GetString("VATDicomSenderPageText", resourceCulture);
            }
        }
        
        internal static string VATDicomSenderUpdatedText {
            get {
                return ResourceManager.GetString("VATDicomSenderUpdatedText", resourceCulture);
            }
        }
        
        internal static string VATdicomServerLabel_Text {
            get {
                return ResourceManager.GetString("VATdicomServerLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATdicomServerLabel_ToolTip {
            get {
                return ResourceManager.GetString("VATdicomServerLabel.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATDisconnected_12 {
            get {
                return ResourceManager.GetString("VATDisconnected_12", resourceCulture);
            }
        }
        
        internal static string VATDisconnectedDescription {
            get {
                return ResourceManager.GetString("VATDisconnectedDescription", resourceCulture);
            }
        }
        
        internal static string VATDisconnectedTitle {
            get {
                return ResourceManager.GetString("VATDisconnectedTitle", resourceCulture);
            }
        }
        
        internal static string VATdisconnectedViewDesc {
            get {
                return ResourceManager.GetString("VATdisconnectedViewDesc", resourceCulture);
            }
        }
        
        internal static string VATDisk_Based_Marking_18 {
            get {
                return ResourceManager.GetString("VATDisk_Based_Marking_18", resourceCulture);
            }
        }
        
        internal static string VATDiskFullActions {
            get {
                return ResourceManager.GetString("VATDiskFullActions", resourceCulture);
            }
        }
        
        internal static string VATDisparateLoadUsageText {
            get {
                return ResourceManager.GetString("VATDisparateLoadUsageText", resourceCulture);
            }
        }
        
        internal static string VATDisplay_buttons_in_this_order_29 {
            get {
                return ResourceManager.GetString("VATDisplay_buttons_in_this_order_29", resourceCulture);
            }
        }
        
        internal static string VATdisplayWarningDialogCheckBox_Text {
            get {
                return ResourceManager.GetString("VATdisplayWarningDialogCheckBox.Text", resourceCulture);
            }
        }
        
        internal static string VATdisplayWarningDialogCheckBox_ToolTip {
            get {
                return ResourceManager.GetString("VATdisplayWarningDialogCheckBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATDnsResolutionFailed {
            get {
                return ResourceManager.GetString("VATDnsResolutionFailed", resourceCulture);
            }
        }
        
        internal static string VATDoes_this_archive_support_Query_functionality_on_the_same_Application_Entity_Titl_81 {
            get {
                return ResourceManager.GetString("VATDoes_this_archive_support_Query_functionality_on_the_same_Application_Entity_Titl_81", resourceCulture);
            }
        }
        
        internal static string VATDoesNotSupportQueryFunctionality {
            get {
                return ResourceManager.GetString("VATDoesNotSupportQueryFunctionality", resourceCulture);
            }
        }
        
        internal static string VATDomain__7 {
            get {
                return ResourceManager.GetString("VATDomain__7", resourceCulture);
            }
        }
        
        internal static string VATdrLoggingOptionsTable_Text {
            get {
                return ResourceManager.GetString("VATdrLoggingOptionsTable.Text", resourceCulture);
            }
        }
        
        internal static string VATdummyLoaderGroupBox_Text {
            get {
                return ResourceManager.GetString("VATdummyLoaderGroupBox.Text", resourceCulture);
            }
        }
        
        internal static string VATdummyLoaderNameLabel_Text {
            get {
                return ResourceManager.GetString("VATdummyLoaderNameLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATDuplicateProfileNameError {
            get {
                return ResourceManager.GetString("VATDuplicateProfileNameError", resourceCulture);
            }
        }
        
        internal static string VATE_xit_5 {
            get {
                return ResourceManager.GetString("VATE_xit_5", resourceCulture);
            }
        }
        
        internal static string VATEdit_4 {
            get {
                return ResourceManager.GetString("VATEdit_4", resourceCulture);
            }
        }
        
        internal static string VATEdit_VIMS_node_settings_and_DICOM_entities__43 {
            get {
                return ResourceManager.GetString("VATEdit_VIMS_node_settings_and_DICOM_entities__43", resourceCulture);
            }
        }
        
        internal static string VATElement_7 {
            get {
                return ResourceManager.GetString("VATElement_7", resourceCulture);
            }
        }
        
        internal static string VATEmpty_Density__14 {
            get {
                return ResourceManager.GetString("VATEmpty_Density__14", resourceCulture);
            }
        }
        
        internal static string VATEmpty_value_allowed_19 {
            get {
                return ResourceManager.GetString("VATEmpty_value_allowed_19", resourceCulture);
            }
        }
        
        internal static string VATEmptyProfileNameError {
            get {
                return ResourceManager.GetString("VATEmptyProfileNameError", resourceCulture);
            }
        }
        
        internal static string VATEnable_Location_Match_21 {
            get {
                return ResourceManager.GetString("VATEnable_Location_Match_21", resourceCulture);
            }
        }
        
        internal static string VATenableBOVLoadercheckBox_Text {
            get {
                return ResourceManager.GetString("VATenableBOVLoadercheckBox.Text", resourceCulture);
            }
        }
        
        internal static string VATenableBOVLoadercheckBox_ToolTip {
            get {
                return ResourceManager.GetString("VATenableBOVLoadercheckBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATenableDummyLoaderCheckBox_Text {
            get {
                return ResourceManager.GetString("VATenableDummyLoaderCheckBox.Text", resourceCulture);
            }
        }
        
        internal static string VATEnableRuleBasedMarking {
            get {
                return ResourceManager.GetString("VATEnableRuleBasedMarking", resourceCulture);
            }
        }
        
        internal static string VATenableThumbnailGenerationCheckBox_Text {
            get {
                return ResourceManager.GetString("VATenableThumbnailGenerationCheckBox.Text", resourceCulture);
            }
        }
        
        internal static string VATenableVitalConnectLoaderCheckBox_Text {
            get {
                return ResourceManager.GetString("VATenableVitalConnectLoaderCheckBox.Text", resourceCulture);
            }
        }
        
        internal static string VATenableVitalConnectLoaderCheckBox_ToolTip {
            get {
                return ResourceManager.GetString("VATenableVitalConnectLoaderCheckBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATenableDalrilioLoaderCheckBox_Text {
            get {
                return ResourceManager.GetString("VATenableDalrilioLoaderCheckBox.Text", resourceCulture);
            }
        }
        
        internal static string VATenableDalrilioLoaderCheckBox_ToolTip {
            get {
                return ResourceManager.GetString("VATenableDalrilioLoaderCheckBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATEnd {
            get {
                return ResourceManager.GetString("VATEnd", resourceCulture);
            }
        }
        
        internal static string VATEndTime {
            get {
                return ResourceManager.GetString("VATEndTime", resourceCulture);
            }
        }
        
        internal static string VATEnter_XML_that_represents_the_log4net_configuration_for_this_custom_appender__77 {
            get {
                return ResourceManager.GetString("VATEnter_XML_that_represents_the_log4net_configuration_for_this_custom_appender__77", resourceCulture);
            }
        }
        
        internal static string VATEnter_XML_that_represents_the_RuleZilla_volume_binding_rules__61 {
            get {
                return ResourceManager.GetString("VATEnter_XML_that_represents_the_RuleZilla_volume_binding_rules__61", resourceCulture);
            }
        }
        
        internal static string VATEnterCredentialsText {
            get {
                return ResourceManager.GetString("VATEnterCredentialsText", resourceCulture);
            }
        }
        
        internal static string VATEnterpriseProfileName {
            get {
                return ResourceManager.GetString("VATEnterpriseProfileName", resourceCulture);
            }
        }
        
        internal static string VATEnterpriseProfileText {
            get {
                return ResourceManager.GetString("VATEnterpriseProfileText", resourceCulture);
            }
        }
        
        internal static string VATEntityDeletedText {
            get {
                return ResourceManager.GetString("VATEntityDeletedText", resourceCulture);
            }
        }
        
        internal static string VATError_5 {
            get {
                return ResourceManager.GetString("VATError_5", resourceCulture);
            }
        }
        
        internal static string VATError_text_10 {
            get {
                return ResourceManager.GetString("VATError_text_10", resourceCulture);
            }
        }
        
        internal static string VATErrorClearingVitalSignsEvents {
            get {
                return ResourceManager.GetString("VATErrorClearingVitalSignsEvents", resourceCulture);
            }
        }
        
        internal static string VATEvent_Log_9 {
            get {
                return ResourceManager.GetString("VATEvent_Log_9", resourceCulture);
            }
        }
        
        internal static string VATExceptionReadLicenseInfo {
            get {
                return ResourceManager.GetString("VATExceptionReadLicenseInfo", resourceCulture);
            }
        }
        
        internal static string VATExport_6 {
            get {
                return ResourceManager.GetString("VATExport_6", resourceCulture);
            }
        }
        
        internal static string VATExportasSeparateSeries {
            get {
                return ResourceManager.GetString("VATExportasSeparateSeries", resourceCulture);
            }
        }
        
        internal static string VATExportasSingleSeries {
            get {
                return ResourceManager.GetString("VATExportasSingleSeries", resourceCulture);
            }
        }
        
        internal static string VATExportOptions {
            get {
                return ResourceManager.GetString("VATExportOptions", resourceCulture);
            }
        }
        
        internal static string VATExportWithAnnotations {
            get {
                return ResourceManager.GetString("VATExportWithAnnotations", resourceCulture);
            }
        }
        
        internal static string VATExtended_8 {
            get {
                return ResourceManager.GetString("VATExtended_8", resourceCulture);
            }
        }
        
        internal static string VATFatal_5 {
            get {
                return ResourceManager.GetString("VATFatal_5", resourceCulture);
            }
        }
        
        internal static string VATFeature__10 {
            get {
                return ResourceManager.GetString("VATFeature__10", resourceCulture);
            }
        }
        
        internal static string VATfetchDicomBySeriesCheckBox_Text {
            get {
                return ResourceManager.GetString("VATfetchDicomBySeriesCheckBox.Text", resourceCulture);
            }
        }
        
        internal static string VATfetchDicomBySeriesCheckBox_ToolTip {
            get {
                return ResourceManager.GetString("VATfetchDicomBySeriesCheckBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATFi_nish_7 {
            get {
                return ResourceManager.GetString("VATFi_nish_7", resourceCulture);
            }
        }
        
        internal static string VATFile_4 {
            get {
                return ResourceManager.GetString("VATFile_4", resourceCulture);
            }
        }
        
        internal static string VATfileBatchSizeLabel_Text {
            get {
                return ResourceManager.GetString("VATfileBatchSizeLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATfileSentryForSnapshotExtractionCheckBox_Text {
            get {
                return ResourceManager.GetString("VATfileSentryForSnapshotExtractionCheckBox.Text", resourceCulture);
            }
        }
        
        internal static string VATfileSentryForThumbnailCreationCheckBox_Text {
            get {
                return ResourceManager.GetString("VATfileSentryForThumbnailCreationCheckBox.Text", resourceCulture);
            }
        }
        
        internal static string VATfileSleepTimeLabel_Text {
            get {
                return ResourceManager.GetString("VATfileSleepTimeLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATfileSystemGroupBox_Text {
            get {
                return ResourceManager.GetString("VATfileSystemGroupBox.Text", resourceCulture);
            }
        }
        
        internal static string VATfileWorkersLabel_Text {
            get {
                return ResourceManager.GetString("VATfileWorkersLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATFind_SCP_8 {
            get {
                return ResourceManager.GetString("VATFind_SCP_8", resourceCulture);
            }
        }
        
        internal static string VATFlag_4 {
            get {
                return ResourceManager.GetString("VATFlag_4", resourceCulture);
            }
        }
        
        internal static string VATForceConversionToMonochrome {
            get {
                return ResourceManager.GetString("VATForceConversionToMonochrome", resourceCulture);
            }
        }
        
        internal static string VATgamHostLabel_Text {
            get {
                return ResourceManager.GetString("VATgamHostLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATgamHostLabel_ToolTip {
            get {
                return ResourceManager.GetString("VATgamHostLabel.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATGeneral_7 {
            get {
                return ResourceManager.GetString("VATGeneral_7", resourceCulture);
            }
        }
        
        internal static string VATGenericTcpPortCheckFailure {
            get {
                return ResourceManager.GetString("VATGenericTcpPortCheckFailure", resourceCulture);
            }
        }
        
        internal static string VATGo_to_first_match_17 {
            get {
                return ResourceManager.GetString("VATGo_to_first_match_17", resourceCulture);
            }
        }
        
        internal static string VATGo_to_last_match_16 {
            get {
                return ResourceManager.GetString("VATGo_to_last_match_16", resourceCulture);
            }
        }
        
        internal static string VATGo_to_next_match_16 {
            get {
                return ResourceManager.GetString("VATGo_to_next_match_16", resourceCulture);
            }
        }
        
        internal static string VATGo_to_previous_match_20 {
            get {
                return ResourceManager.GetString("VATGo_to_previous_match_20", resourceCulture);
            }
        }
        
        internal static string VATGrayscale_Only_14 {
            get {
                return ResourceManager.GetString("VATGrayscale_Only_14", resourceCulture);
            }
        }
        
        internal static string VATGroup_5 {
            get {
                return ResourceManager.GetString("VATGroup_5", resourceCulture);
            }
        }
        
        internal static string VATGroup_Configuration_19 {
            get {
                return ResourceManager.GetString("VATGroup_Configuration_19", resourceCulture);
            }
        }
        
        internal static string VATGroup_Name__11 {
            get {
                return ResourceManager.GetString("VATGroup_Name__11", resourceCulture);
            }
        }
        
        internal static string VATGroup_saved_11 {
            get {
                return ResourceManager.GetString("VATGroup_saved_11", resourceCulture);
            }
        }
        
        internal static string VATgroupbox_Text {
            get {
                return ResourceManager.GetString("VATgroupbox.Text", resourceCulture);
            }
        }
        
        internal static string VATGroupBoxApplication_Text {
            get {
                return ResourceManager.GetString("VATGroupBoxApplication.Text", resourceCulture);
            }
        }
        
        internal static string VATGroupBoxAutoPush_Text {
            get {
                return ResourceManager.GetString("VATGroupBoxAutoPush.Text", resourceCulture);
            }
        }
        
        internal static string VATgroupNameLabel_Text {
            get {
                return ResourceManager.GetString("VATgroupNameLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATGuid {
            get {
                return ResourceManager.GetString("VATGuid", resourceCulture);
            }
        }
        
        internal static string VATHardwareId {
            get {
                return ResourceManager.GetString("VATHardwareId", resourceCulture);
            }
        }
        
        internal static string VATHeader_Text_11 {
            get {
                return ResourceManager.GetString("VATHeader_Text_11", resourceCulture);
            }
        }
        
        internal static string VATHideRevisionsText {
            get {
                return ResourceManager.GetString("VATHideRevisionsText", resourceCulture);
            }
        }
        
        internal static string VATHideSearchText {
            get {
                return ResourceManager.GetString("VATHideSearchText", resourceCulture);
            }
        }
        
        internal static string VATHigh_Compression_ration_should_be_greater_than_the_Low_54 {
            get {
                return ResourceManager.GetString("VATHigh_Compression_ration_should_be_greater_than_the_Low_54", resourceCulture);
            }
        }
        
        internal static string VAThighWatermarkValidationPictureBox_ToolTip {
            get {
                return ResourceManager.GetString("VAThighWatermarkValidationPictureBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATHost_4 {
            get {
                return ResourceManager.GetString("VATHost_4", resourceCulture);
            }
        }
        
        internal static string VATHost_Name__10 {
            get {
                return ResourceManager.GetString("VATHost_Name__10", resourceCulture);
            }
        }
        
        internal static string VATHost_Name_9 {
            get {
                return ResourceManager.GetString("VATHost_Name_9", resourceCulture);
            }
        }
        
        internal static string VATHostEntriesPageTitle {
            get {
                return ResourceManager.GetString("VATHostEntriesPageTitle", resourceCulture);
            }
        }
        
        internal static string VATHostEntriesUpdatedText {
            get {
                return ResourceManager.GetString("VATHostEntriesUpdatedText", resourceCulture);
            }
        }
        
        internal static string VATHostEntryAliasExists {
            get {
                return ResourceManager.GetString("VATHostEntryAliasExists", resourceCulture);
            }
        }
        
        internal static string VATHostEntryValidationFailedText {
            get {
                return ResourceManager.GetString("VATHostEntryValidationFailedText", resourceCulture);
            }
        }
        
        internal static string VATHostNameMissing {
            get {
                return ResourceManager.GetString("VATHostNameMissing", resourceCulture);
            }
        }
        
        internal static string VATHosts__6 {
            get {
                return ResourceManager.GetString("VATHosts__6", resourceCulture);
            }
        }
        
        internal static string VATHour_4 {
            get {
                return ResourceManager.GetString("VATHour_4", resourceCulture);
            }
        }
        
        internal static string VATID__3 {
            get {
                return ResourceManager.GetString("VATID__3", resourceCulture);
            }
        }
        
        internal static string VATIdentifyTheDICOMNode {
            get {
                return ResourceManager.GetString("VATIdentifyTheDICOMNode", resourceCulture);
            }
        }
        
        internal static string VATIdle_Claim_Time_min__22 {
            get {
                return ResourceManager.GetString("VATIdle_Claim_Time_min__22", resourceCulture);
            }
        }
        
        internal static string VATImplementation_14 {
            get {
                return ResourceManager.GetString("VATImplementation_14", resourceCulture);
            }
        }
        
        internal static string VATImplementation_UID__19 {
            get {
                return ResourceManager.GetString("VATImplementation_UID__19", resourceCulture);
            }
        }
        
        internal static string VATImplementation_Version__23 {
            get {
                return ResourceManager.GetString("VATImplementation_Version__23", resourceCulture);
            }
        }
        
        internal static string VATimplementationGroupBox_Text {
            get {
                return ResourceManager.GetString("VATimplementationGroupBox.Text", resourceCulture);
            }
        }
        
        internal static string VATimplementationUidLabel_Text {
            get {
                return ResourceManager.GetString("VATimplementationUidLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATImplementationUidMissing {
            get {
                return ResourceManager.GetString("VATImplementationUidMissing", resourceCulture);
            }
        }
        
        internal static string VATimplementationVersionLabel_Text {
            get {
                return ResourceManager.GetString("VATimplementationVersionLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATImplementationVersionMissing {
            get {
                return ResourceManager.GetString("VATImplementationVersionMissing", resourceCulture);
            }
        }
        
        internal static string VATImport_a_License_File_21 {
            get {
                return ResourceManager.GetString("VATImport_a_License_File_21", resourceCulture);
            }
        }
        
        internal static string VATInactiveProfileText {
            get {
                return ResourceManager.GetString("VATInactiveProfileText", resourceCulture);
            }
        }
        
        internal static string VATInfo_4 {
            get {
                return ResourceManager.GetString("VATInfo_4", resourceCulture);
            }
        }
        
        internal static string VATinfoPanel_Status {
            get {
                return ResourceManager.GetString("VATinfoPanel.Status", resourceCulture);
            }
        }
        
        internal static string VATInheritedText {
            get {
                return ResourceManager.GetString("VATInheritedText", resourceCulture);
            }
        }
        
        internal static string VATInheritingEnterpriseText {
            get {
                return ResourceManager.GetString("VATInheritingEnterpriseText", resourceCulture);
            }
        }
        
        internal static string VATInheritText {
            get {
                return ResourceManager.GetString("VATInheritText", resourceCulture);
            }
        }
        
        internal static string VATInstancesReceivedReportName {
            get {
                return ResourceManager.GetString("VATInstancesReceivedReportName", resourceCulture);
            }
        }
        
        internal static string VATInstancesReceivedUnitText {
            get {
                return ResourceManager.GetString("VATInstancesReceivedUnitText", resourceCulture);
            }
        }
        
        internal static string VATIntegrationRouterInputFormInfo {
            get {
                return ResourceManager.GetString("VATIntegrationRouterInputFormInfo", resourceCulture);
            }
        }
        
        internal static string VATIntegrationRouterPageTitle {
            get {
                return ResourceManager.GetString("VATIntegrationRouterPageTitle", resourceCulture);
            }
        }
        
        internal static string VATIntegrationRouterUpdatedText {
            get {
                return ResourceManager.GetString("VATIntegrationRouterUpdatedText", resourceCulture);
            }
        }
        
        internal static string VATIntegrationRouterValidationFailedText {
            get {
                return ResourceManager.GetString("VATIntegrationRouterValidationFailedText", resourceCulture);
            }
        }
        
        internal static string VATInvalidUserNamePassword {
            get {
                return ResourceManager.GetString("VATInvalidUserNamePassword", resourceCulture);
            }
        }
        
        internal static string VATIPPingText {
            get {
                return ResourceManager.GetString("VATIPPingText", resourceCulture);
            }
        }
        
        internal static string VATItem_Count_10 {
            get {
                return ResourceManager.GetString("VATItem_Count_10", resourceCulture);
            }
        }
        
        internal static string VATKeyword__9 {
            get {
                return ResourceManager.GetString("VATKeyword__9", resourceCulture);
            }
        }
        
        internal static string VATlabel1_Text {
            get {
                return ResourceManager.GetString("VATlabel1.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel14_Text {
            get {
                return ResourceManager.GetString("VATlabel14.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel15_Text {
            get {
                return ResourceManager.GetString("VATlabel15.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel16_Text {
            get {
                return ResourceManager.GetString("VATlabel16.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel17_Text {
            get {
                return ResourceManager.GetString("VATlabel17.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel18_Text {
            get {
                return ResourceManager.GetString("VATlabel18.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel19_Text {
            get {
                return ResourceManager.GetString("VATlabel19.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel2_Text {
            get {
                return ResourceManager.GetString("VATlabel2.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel2_ToolTip {
            get {
                return ResourceManager.GetString("VATlabel2.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATlabel20_Text {
            get {
                return ResourceManager.GetString("VATlabel20.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel21_Text {
            get {
                return ResourceManager.GetString("VATlabel21.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel22_Text {
            get {
                return ResourceManager.GetString("VATlabel22.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel23_Text {
            get {
                return ResourceManager.GetString("VATlabel23.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel24_Text {
            get {
                return ResourceManager.GetString("VATlabel24.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel25_Text {
            get {
                return ResourceManager.GetString("VATlabel25.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel26_Text {
            get {
                return ResourceManager.GetString("VATlabel26.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel27_Text {
            get {
                return ResourceManager.GetString("VATlabel27.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel28_Text {
            get {
                return ResourceManager.GetString("VATlabel28.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel29_Text {
            get {
                return ResourceManager.GetString("VATlabel29.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel3_Text {
            get {
                return ResourceManager.GetString("VATlabel3.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel3_ToolTip {
            get {
                return ResourceManager.GetString("VATlabel3.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATlabel30_Text {
            get {
                return ResourceManager.GetString("VATlabel30.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel31_Text {
            get {
                return ResourceManager.GetString("VATlabel31.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel32_Text {
            get {
                return ResourceManager.GetString("VATlabel32.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel33_Text {
            get {
                return ResourceManager.GetString("VATlabel33.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel36_Text {
            get {
                return ResourceManager.GetString("VATlabel36.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel37_Text {
            get {
                return ResourceManager.GetString("VATlabel37.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel38_Text {
            get {
                return ResourceManager.GetString("VATlabel38.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel39_Text {
            get {
                return ResourceManager.GetString("VATlabel39.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel4_Text {
            get {
                return ResourceManager.GetString("VATlabel4.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel4_ToolTip {
            get {
                return ResourceManager.GetString("VATlabel4.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATlabel40_Text {
            get {
                return ResourceManager.GetString("VATlabel40.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel41_Text {
            get {
                return ResourceManager.GetString("VATlabel41.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel42_Text {
            get {
                return ResourceManager.GetString("VATlabel42.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel43_Text {
            get {
                return ResourceManager.GetString("VATlabel43.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel44_Text {
            get {
                return ResourceManager.GetString("VATlabel44.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel45_Text {
            get {
                return ResourceManager.GetString("VATlabel45.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel46_Text {
            get {
                return ResourceManager.GetString("VATlabel46.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel47_Text {
            get {
                return ResourceManager.GetString("VATlabel47.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel48_Text {
            get {
                return ResourceManager.GetString("VATlabel48.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel49_Text {
            get {
                return ResourceManager.GetString("VATlabel49.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel5_Text {
            get {
                return ResourceManager.GetString("VATlabel5.Text", resourceCulture);
            }
        }
        
        internal static string VATlabel5_ToolTip {
            get {
                return ResourceManager.GetString("VATlabel5.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATlabel6_Text {
            get {
                return ResourceManager.GetString("VATlabel6.Text", resourceCulture);
            }
        }
        
        internal static string VATLabelAutoPushNote_Text {
            get {
                return ResourceManager.GetString("VATLabelAutoPushNote.Text", resourceCulture);
            }
        }
        
        internal static string VATlabelConcurrent_Text {
            get {
                return ResourceManager.GetString("VATlabelConcurrent.Text", resourceCulture);
            }
        }
        
        internal static string VATlabelEnterpriseOnly_Text {
            get {
                return ResourceManager.GetString("VATlabelEnterpriseOnly.Text", resourceCulture);
            }
        }
        
        internal static string VATlabelLicenseService_Text {
            get {
                return ResourceManager.GetString("VATlabelLicenseService.Text", resourceCulture);
            }
        }
        
        internal static string VATlabelMevisUri_Text {
            get {
                return ResourceManager.GetString("VATlabelMevisUri.Text", resourceCulture);
            }
        }
        
        internal static string VATlabelPowerScribeBaseUrl_Text {
            get {
                return ResourceManager.GetString("VATlabelPowerScribeBaseUrl.Text", resourceCulture);
            }
        }
        
        internal static string VATlabelPowerScribePassword_Text {
            get {
                return ResourceManager.GetString("VATlabelPowerScribePassword.Text", resourceCulture);
            }
        }
        
        internal static string VATlabelPowerScribeUsername_Text {
            get {
                return ResourceManager.GetString("VATlabelPowerScribeUsername.Text", resourceCulture);
            }
        }
        
        internal static string VATlabelShowPassword_Text {
            get {
                return ResourceManager.GetString("VATlabelShowPassword.Text", resourceCulture);
            }
        }
        
        internal static string VATlabelWorker_Text {
            get {
                return ResourceManager.GetString("VATlabelWorker.Text", resourceCulture);
            }
        }
        
        internal static string VATLackOfHardwareText {
            get {
                return ResourceManager.GetString("VATLackOfHardwareText", resourceCulture);
            }
        }
        
        internal static string VATLackOfLicenseText {
            get {
                return ResourceManager.GetString("VATLackOfLicenseText", resourceCulture);
            }
        }
        
        internal static string VATLast_Write_Time_UTC__21 {
            get {
                return ResourceManager.GetString("VATLast_Write_Time_UTC__21", resourceCulture);
            }
        }
        
        internal static string VATLicense_7 {
            get {
                return ResourceManager.GetString("VATLicense_7", resourceCulture);
            }
        }
        
        internal static string VATLicense_File_12 {
            get {
                return ResourceManager.GetString("VATLicense_File_12", resourceCulture);
            }
        }
        
        internal static string VATLicense_Server_Location__24 {
            get {
                return ResourceManager.GetString("VATLicense_Server_Location__24", resourceCulture);
            }
        }
        
        internal static string VATLicense_setting_for_VIMS__25 {
            get {
                return ResourceManager.GetString("VATLicense_setting_for_VIMS__25", resourceCulture);
            }
        }
        
        internal static string VATLicense_Summary_15 {
            get {
                return ResourceManager.GetString("VATLicense_Summary_15", resourceCulture);
            }
        }
        
        internal static string VATLicenseConnectionForm_21 {
            get {
                return ResourceManager.GetString("VATLicenseConnectionForm_21", resourceCulture);
            }
        }
        
        internal static string VATLicensedApplication {
            get {
                return ResourceManager.GetString("VATLicensedApplication", resourceCulture);
            }
        }
        
        internal static string VATLicenseDenyRemoteAdmin {
            get {
                return ResourceManager.GetString("VATLicenseDenyRemoteAdmin", resourceCulture);
            }
        }
        
        internal static string VATLicensee_8 {
            get {
                return ResourceManager.GetString("VATLicensee_8", resourceCulture);
            }
        }
        
        internal static string VATLicenseFileUpdated {
            get {
                return ResourceManager.GetString("VATLicenseFileUpdated", resourceCulture);
            }
        }
        
        internal static string VATLicensePageTitle {
            get {
                return ResourceManager.GetString("VATLicensePageTitle", resourceCulture);
            }
        }
        
        internal static string VATLicenseServer {
            get {
                return ResourceManager.GetString("VATLicenseServer", resourceCulture);
            }
        }
        
        internal static string VATLicenseServiceUrlError {
            get {
                return ResourceManager.GetString("VATLicenseServiceUrlError", resourceCulture);
            }
        }
        
        internal static string VATLicenseUpdatedText {
            get {
                return ResourceManager.GetString("VATLicenseUpdatedText", resourceCulture);
            }
        }
        
        internal static string VATLicenseValidationFailedText {
            get {
                return ResourceManager.GetString("VATLicenseValidationFailedText", resourceCulture);
            }
        }
        
        internal static string VATLicensing_Configuration_23 {
            get {
                return ResourceManager.GetString("VATLicensing_Configuration_23", resourceCulture);
            }
        }
        
        internal static string VATLicensingCategoryDescription {
            get {
                return ResourceManager.GetString("VATLicensingCategoryDescription", resourceCulture);
            }
        }
        
        internal static string VATLicensingCategoryTitle {
            get {
                return ResourceManager.GetString("VATLicensingCategoryTitle", resourceCulture);
            }
        }
        
        internal static string VATLimit_5 {
            get {
                return ResourceManager.GetString("VATLimit_5", resourceCulture);
            }
        }
        
        internal static string VATLines_5 {
            get {
                return ResourceManager.GetString("VATLines_5", resourceCulture);
            }
        }
        
        internal static string VATListenCount {
            get {
                return ResourceManager.GetString("VATListenCount", resourceCulture);
            }
        }
        
        internal static string VATLocal_DICOM_entity_settings_are_read_only_To_edit_these_settings_use_the_DICOM__81 {
            get {
                return ResourceManager.GetString("VATLocal_DICOM_entity_settings_are_read_only_To_edit_these_settings_use_the_DICOM__81", resourceCulture);
            }
        }
        
        internal static string VATLocalDicomEntriesText {
            get {
                return ResourceManager.GetString("VATLocalDicomEntriesText", resourceCulture);
            }
        }
        
        internal static string VATlocalhost_9 {
            get {
                return ResourceManager.GetString("VATlocalhost_9", resourceCulture);
            }
        }
        
        internal static string VATLocation_Key_Word_optional__28 {
            get {
                return ResourceManager.GetString("VATLocation_Key_Word_optional__28", resourceCulture);
            }
        }
        
        internal static string VATLog_in_6 {
            get {
                return ResourceManager.GetString("VATLog_in_6", resourceCulture);
            }
        }
        
        internal static string VATLog_the_following_message_levels__33 {
            get {
                return ResourceManager.GetString("VATLog_the_following_message_levels__33", resourceCulture);
            }
        }
        
        internal static string VATlogFileLocationTextBox_Text {
            get {
                return ResourceManager.GetString("VATlogFileLocationTextBox.Text", resourceCulture);
            }
        }
        
        internal static string VATLogging_and_Debug_17 {
            get {
                return ResourceManager.GetString("VATLogging_and_Debug_17", resourceCulture);
            }
        }
        
        internal static string VATLogging_Appenders_17 {
            get {
                return ResourceManager.GetString("VATLogging_Appenders_17", resourceCulture);
            }
        }
        
        internal static string VATLogTitle {
            get {
                return ResourceManager.GetString("VATLogTitle", resourceCulture);
            }
        }
        
        internal static string VATlowWatermarkValidationPictureBox_ToolTip {
            get {
                return ResourceManager.GetString("VATlowWatermarkValidationPictureBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATMachineDeletedText {
            get {
                return ResourceManager.GetString("VATMachineDeletedText", resourceCulture);
            }
        }
        
        internal static string VATMachinesText {
            get {
                return ResourceManager.GetString("VATMachinesText", resourceCulture);
            }
        }
        
        internal static string VATMagnification__14 {
            get {
                return ResourceManager.GetString("VATMagnification__14", resourceCulture);
            }
        }
        
        internal static string VATManage_license_files__21 {
            get {
                return ResourceManager.GetString("VATManage_license_files__21", resourceCulture);
            }
        }
        
        internal static string VATMark_Application_for_20 {
            get {
                return ResourceManager.GetString("VATMark_Application_for_20", resourceCulture);
            }
        }
        
        internal static string VATmarkerBatchSizeLabel_Text {
            get {
                return ResourceManager.GetString("VATmarkerBatchSizeLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATmarkerDirectoryLabel_Text {
            get {
                return ResourceManager.GetString("VATmarkerDirectoryLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATmarkerDiskBasedCheckBox_Text {
            get {
                return ResourceManager.GetString("VATmarkerDiskBasedCheckBox.Text", resourceCulture);
            }
        }
        
        internal static string VATmarkerMaxDiskLabel_Text {
            get {
                return ResourceManager.GetString("VATmarkerMaxDiskLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATmarkerMinDiskLabel_Text {
            get {
                return ResourceManager.GetString("VATmarkerMinDiskLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATMarkers_7 {
            get {
                return ResourceManager.GetString("VATMarkers_7", resourceCulture);
            }
        }
        
        internal static string VATmarkersGroupBox_Text {
            get {
                return ResourceManager.GetString("VATmarkersGroupBox.Text", resourceCulture);
            }
        }
        
        internal static string VATmarkerSleepTimeLabel_Text {
            get {
                return ResourceManager.GetString("VATmarkerSleepTimeLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATmarkerTimeBasedCheckBox_Text {
            get {
                return ResourceManager.GetString("VATmarkerTimeBasedCheckBox.Text", resourceCulture);
            }
        }
        
        internal static string VATmarkerTimeSpanLabel_Text {
            get {
                return ResourceManager.GetString("VATmarkerTimeSpanLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATmarkerWorkersLabel_Text {
            get {
                return ResourceManager.GetString("VATmarkerWorkersLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATMax_Density__12 {
            get {
                return ResourceManager.GetString("VATMax_Density__12", resourceCulture);
            }
        }
        
        internal static string VATMaximum_PDU__12 {
            get {
                return ResourceManager.GetString("VATMaximum_PDU__12", resourceCulture);
            }
        }
        
        internal static string VATMaximum_Retries__16 {
            get {
                return ResourceManager.GetString("VATMaximum_Retries__16", resourceCulture);
            }
        }
        
        internal static string VATmaxPduLabel_Text {
            get {
                return ResourceManager.GetString("VATmaxPduLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATmaxRetriesLabel_Text {
            get {
                return ResourceManager.GetString("VATmaxRetriesLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATmaxRetriesLabel_ToolTip {
            get {
                return ResourceManager.GetString("VATmaxRetriesLabel.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATmaxStorageTimeValidationPictureBox_ToolTip {
            get {
                return ResourceManager.GetString("VATmaxStorageTimeValidationPictureBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATMedicsight_Colon_CAD_20 {
            get {
                return ResourceManager.GetString("VATMedicsight_Colon_CAD_20", resourceCulture);
            }
        }
        
        internal static string VATmedicsightGroupBox_Text {
            get {
                return ResourceManager.GetString("VATmedicsightGroupBox.Text", resourceCulture);
            }
        }
        
        internal static string VATmedicsightNotelabel_Text {
            get {
                return ResourceManager.GetString("VATmedicsightNotelabel.Text", resourceCulture);
            }
        }
        
        internal static string VATMen_Options_12 {
            get {
                return ResourceManager.GetString("VATMen_Options_12", resourceCulture);
            }
        }
        
        internal static string VATmenuStrip1_10 {
            get {
                return ResourceManager.GetString("VATmenuStrip1_10", resourceCulture);
            }
        }
        
        internal static string VATMessage_7 {
            get {
                return ResourceManager.GetString("VATMessage_7", resourceCulture);
            }
        }
        
        internal static string VATMevis_Lung_CAD_14 {
            get {
                return ResourceManager.GetString("VATMevis_Lung_CAD_14", resourceCulture);
            }
        }
        
        internal static string VATMiddle_Third_12 {
            get {
                return ResourceManager.GetString("VATMiddle_Third_12", resourceCulture);
            }
        }
        
        internal static string VATMin__4 {
            get {
                return ResourceManager.GetString("VATMin__4", resourceCulture);
            }
        }
        
        internal static string VATminimizeAdvancedSessionCheckBox_Text {
            get {
                return ResourceManager.GetString("VATminimizeAdvancedSessionCheckBox.Text", resourceCulture);
            }
        }
        
        internal static string VATminimizeAdvancedSessionCheckBox_ToolTip {
            get {
                return ResourceManager.GetString("VATminimizeAdvancedSessionCheckBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATMINT_4 {
            get {
                return ResourceManager.GetString("VATMINT_4", resourceCulture);
            }
        }
        
        internal static string VATMINT_setting_for_VIMS__22 {
            get {
                return ResourceManager.GetString("VATMINT_setting_for_VIMS__22", resourceCulture);
            }
        }
        
        internal static string VATMintPageTitle {
            get {
                return ResourceManager.GetString("VATMintPageTitle", resourceCulture);
            }
        }
        
        internal static string VATMintRestartService {
            get {
                return ResourceManager.GetString("VATMintRestartService", resourceCulture);
            }
        }
        
        internal static string VATMintUpdatedText {
            get {
                return ResourceManager.GetString("VATMintUpdatedText", resourceCulture);
            }
        }
        
        internal static string VATMintValidationFailedText {
            get {
                return ResourceManager.GetString("VATMintValidationFailedText", resourceCulture);
            }
        }
        
        internal static string VATminutesLabel_Text {
            get {
                return ResourceManager.GetString("VATminutesLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATMinVersion {
            get {
                return ResourceManager.GetString("VATMinVersion", resourceCulture);
            }
        }
        
        internal static string VATMiscellaneous_13 {
            get {
                return ResourceManager.GetString("VATMiscellaneous_13", resourceCulture);
            }
        }
        
        internal static string VATModality {
            get {
                return ResourceManager.GetString("VATModality", resourceCulture);
            }
        }
        
        internal static string VATModality__9 {
            get {
                return ResourceManager.GetString("VATModality__9", resourceCulture);
            }
        }
        
        internal static string VATmonitorSleepIntervalLabel_Text {
            get {
                return ResourceManager.GetString("VATmonitorSleepIntervalLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATmonitorSleepIntervalLabel_ToolTip {
            get {
                return ResourceManager.GetString("VATmonitorSleepIntervalLabel.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATMonth_5 {
            get {
                return ResourceManager.GetString("VATMonth_5", resourceCulture);
            }
        }
        
        internal static string VATMove_Down_10 {
            get {
                return ResourceManager.GetString("VATMove_Down_10", resourceCulture);
            }
        }
        
        internal static string VATMove_Up_8 {
            get {
                return ResourceManager.GetString("VATMove_Up_8", resourceCulture);
            }
        }
        
        internal static string VATMSDTCNotRunning {
            get {
                return ResourceManager.GetString("VATMSDTCNotRunning", resourceCulture);
            }
        }
        
        internal static string VATName__5 {
            get {
                return ResourceManager.GetString("VATName__5", resourceCulture);
            }
        }
        
        internal static string VATNew_3 {
            get {
                return ResourceManager.GetString("VATNew_3", resourceCulture);
            }
        }
        
        internal static string VATNew_DICOM_Sender_16 {
            get {
                return ResourceManager.GetString("VATNew_DICOM_Sender_16", resourceCulture);
            }
        }
        
        internal static string VATNew_Host_Entry_14 {
            get {
                return ResourceManager.GetString("VATNew_Host_Entry_14", resourceCulture);
            }
        }
        
        internal static string VATNew_Profile_11 {
            get {
                return ResourceManager.GetString("VATNew_Profile_11", resourceCulture);
            }
        }
        
        internal static string VATNew_Remote_DICOM_Entity_23 {
            get {
                return ResourceManager.GetString("VATNew_Remote_DICOM_Entity_23", resourceCulture);
            }
        }
        
        internal static string VATnewButton_Text {
            get {
                return ResourceManager.GetString("VATnewButton.Text", resourceCulture);
            }
        }
        
        internal static string VATNewItemText {
            get {
                return ResourceManager.GetString("VATNewItemText", resourceCulture);
            }
        }
        
        internal static string VATNo_Data_7 {
            get {
                return ResourceManager.GetString("VATNo_Data_7", resourceCulture);
            }
        }
        
        internal static string VATNo_export_group_found_Click_New_to_create_a_group_52 {
            get {
                return ResourceManager.GetString("VATNo_export_group_found_Click_New_to_create_a_group_52", resourceCulture);
            }
        }
        
        internal static string VATNo_machines_or_remote_DICOM_entities_are_defined__49 {
            get {
                return ResourceManager.GetString("VATNo_machines_or_remote_DICOM_entities_are_defined__49", resourceCulture);
            }
        }
        
        internal static string VATNoAuditLog {
            get {
                return ResourceManager.GetString("VATNoAuditLog", resourceCulture);
            }
        }
        
        internal static string VATNodes_Added_11 {
            get {
                return ResourceManager.GetString("VATNodes_Added_11", resourceCulture);
            }
        }
        
        internal static string VATNoEventsForTimeline {
            get {
                return ResourceManager.GetString("VATNoEventsForTimeline", resourceCulture);
            }
        }
        
        internal static string VATOK_2 {
            get {
                return ResourceManager.GetString("VATOK_2", resourceCulture);
            }
        }
        
        internal static string VATOptions {
            get {
                return ResourceManager.GetString("VATOptions", resourceCulture);
            }
        }
        
        internal static string VATOptions__8 {
            get {
                return ResourceManager.GetString("VATOptions__8", resourceCulture);
            }
        }
        
        internal static string VATOrientation__12 {
            get {
                return ResourceManager.GetString("VATOrientation__12", resourceCulture);
            }
        }
        
        internal static string VATOther_Loaders_13 {
            get {
                return ResourceManager.GetString("VATOther_Loaders_13", resourceCulture);
            }
        }
        
        internal static string VATOverrides_9 {
            get {
                return ResourceManager.GetString("VATOverrides_9", resourceCulture);
            }
        }
        
        internal static string VATOverrideText {
            get {
                return ResourceManager.GetString("VATOverrideText", resourceCulture);
            }
        }
        
        internal static string VATOverridingEnterpriseText {
            get {
                return ResourceManager.GetString("VATOverridingEnterpriseText", resourceCulture);
            }
        }
        
        internal static string VATOverviewPageTitle {
            get {
                return ResourceManager.GetString("VATOverviewPageTitle", resourceCulture);
            }
        }
        
        internal static string VATPareto_6 {
            get {
                return ResourceManager.GetString("VATPareto_6", resourceCulture);
            }
        }
        
        internal static string VATPassword__9 {
            get {
                return ResourceManager.GetString("VATPassword__9", resourceCulture);
            }
        }
        
        internal static string VATpathLocalInstanceLabel_Text {
            get {
                return ResourceManager.GetString("VATpathLocalInstanceLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATpathLocalInstanceTextBox_Text {
            get {
                return ResourceManager.GetString("VATpathLocalInstanceTextBox.Text", resourceCulture);
            }
        }
        
        internal static string VATpathLocalInstanceValidationPictureBox_ToolTip {
            get {
                return ResourceManager.GetString("VATpathLocalInstanceValidationPictureBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATpathLocalRootLabel_Text {
            get {
                return ResourceManager.GetString("VATpathLocalRootLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATpathLocalRootTextBox_Text {
            get {
                return ResourceManager.GetString("VATpathLocalRootTextBox.Text", resourceCulture);
            }
        }
        
        internal static string VATpathLocalRootValidationPictureBox_ToolTip {
            get {
                return ResourceManager.GetString("VATpathLocalRootValidationPictureBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATpathPermanentInstanceLabel_Text {
            get {
                return ResourceManager.GetString("VATpathPermanentInstanceLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATpathPermanentInstanceTextBox_Text {
            get {
                return ResourceManager.GetString("VATpathPermanentInstanceTextBox.Text", resourceCulture);
            }
        }
        
        internal static string VATpathPermanentInstanceValidationPictureBox_ToolTip {
            get {
                return ResourceManager.GetString("VATpathPermanentInstanceValidationPictureBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATpathPermanentRootLabel_Text {
            get {
                return ResourceManager.GetString("VATpathPermanentRootLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATpathPermanentRootValidationPictureBox_ToolTip {
            get {
                return ResourceManager.GetString("VATpathPermanentRootValidationPictureBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATpathPermanentThumbnailLabel_Text {
            get {
                return ResourceManager.GetString("VATpathPermanentThumbnailLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATpathPermanentThumbnailTextBox_Text {
            get {
                return ResourceManager.GetString("VATpathPermanentThumbnailTextBox.Text", resourceCulture);
            }
        }
        
        internal static string VATpathPermanentThumbnailValidationPictureBox_ToolTip {
            get {
                return ResourceManager.GetString("VATpathPermanentThumbnailValidationPictureBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATpathsGroupBox_Text {
            get {
                return ResourceManager.GetString("VATpathsGroupBox.Text", resourceCulture);
            }
        }
        
        internal static string VATPatient_ID__11 {
            get {
                return ResourceManager.GetString("VATPatient_ID__11", resourceCulture);
            }
        }
        
        internal static string VATPatient_Name__13 {
            get {
                return ResourceManager.GetString("VATPatient_Name__13", resourceCulture);
            }
        }
        
        internal static string VATPatientID {
            get {
                return ResourceManager.GetString("VATPatientID", resourceCulture);
            }
        }
        
        internal static string VATPatientName {
            get {
                return ResourceManager.GetString("VATPatientName", resourceCulture);
            }
        }
        
        internal static string VATPerformActionsText {
            get {
                return ResourceManager.GetString("VATPerformActionsText", resourceCulture);
            }
        }
        
        internal static string VATPerforming_actions__21 {
            get {
                return ResourceManager.GetString("VATPerforming_actions__21", resourceCulture);
            }
        }
        
        internal static string VATPermanentNote {
            get {
                return ResourceManager.GetString("VATPermanentNote", resourceCulture);
            }
        }
        
        internal static string VATPickListShowPreviewImage {
            get {
                return ResourceManager.GetString("VATPickListShowPreviewImage", resourceCulture);
            }
        }
        
        internal static string VATPie_3 {
            get {
                return ResourceManager.GetString("VATPie_3", resourceCulture);
            }
        }
        
        internal static string VATPingResponseText {
            get {
                return ResourceManager.GetString("VATPingResponseText", resourceCulture);
            }
        }
        
        internal static string VATPlease_check_the_boxes_next_to_the_actions_you_would_like_to_perform__69 {
            get {
                return ResourceManager.GetString("VATPlease_check_the_boxes_next_to_the_actions_you_would_like_to_perform__69", resourceCulture);
            }
        }
        
        internal static string VATPlease_enter_connection_information_for_the_DICOM_node__55 {
            get {
                return ResourceManager.GetString("VATPlease_enter_connection_information_for_the_DICOM_node__55", resourceCulture);
            }
        }
        
        internal static string VATPlease_enter_connection_information_for_the_DICOM_sender__57 {
            get {
                return ResourceManager.GetString("VATPlease_enter_connection_information_for_the_DICOM_sender__57", resourceCulture);
            }
        }
        
        internal static string VATPlease_enter_Group_Name__24 {
            get {
                return ResourceManager.GetString("VATPlease_enter_Group_Name__24", resourceCulture);
            }
        }
        
        internal static string VATPlease_input_the_Low_High_Compression_for_0__46 {
            get {
                return ResourceManager.GetString("VATPlease_input_the_Low_High_Compression_for_0__46", resourceCulture);
            }
        }
        
        internal static string VATPlease_select_at_least_1_Dicom_Entities__40 {
            get {
                return ResourceManager.GetString("VATPlease_select_at_least_1_Dicom_Entities__40", resourceCulture);
            }
        }
        
        internal static string VATPoints_6 {
            get {
                return ResourceManager.GetString("VATPoints_6", resourceCulture);
            }
        }
        
        internal static string VATPort__5 {
            get {
                return ResourceManager.GetString("VATPort__5", resourceCulture);
            }
        }
        
        internal static string VATPort_4 {
            get {
                return ResourceManager.GetString("VATPort_4", resourceCulture);
            }
        }
        
        internal static string VATportLabel_Text {
            get {
                return ResourceManager.GetString("VATportLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATportLabel_ToolTip {
            get {
                return ResourceManager.GetString("VATportLabel.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATPortNotListening {
            get {
                return ResourceManager.GetString("VATPortNotListening", resourceCulture);
            }
        }
        
        internal static string VATPost_Processing_15 {
            get {
                return ResourceManager.GetString("VATPost_Processing_15", resourceCulture);
            }
        }
        
        internal static string VATPost_Processing_setting_for_VIMS__33 {
            get {
                return ResourceManager.GetString("VATPost_Processing_setting_for_VIMS__33", resourceCulture);
            }
        }
        
        internal static string VATPostProcessingPageTitle {
            get {
                return ResourceManager.GetString("VATPostProcessingPageTitle", resourceCulture);
            }
        }
        
        internal static string VATPostProcessingUpdatedText {
            get {
                return ResourceManager.GetString("VATPostProcessingUpdatedText", resourceCulture);
            }
        }
        
        internal static string VATPostProcessingValidationFailedText {
            get {
                return ResourceManager.GetString("VATPostProcessingValidationFailedText", resourceCulture);
            }
        }
        
        internal static string VATPowerScribe_Credentials_15 {
            get {
                return ResourceManager.GetString("VATPowerScribe_Credentials_15", resourceCulture);
            }
        }
        
        internal static string VATPPUsage {
            get {
                return ResourceManager.GetString("VATPPUsage", resourceCulture);
            }
        }
        
        internal static string VATPresets {
            get {
                return ResourceManager.GetString("VATPresets", resourceCulture);
            }
        }
        
        internal static string VATPrint_Job_Support_17 {
            get {
                return ResourceManager.GetString("VATPrint_Job_Support_17", resourceCulture);
            }
        }
        
        internal static string VATPrint_Options_13 {
            get {
                return ResourceManager.GetString("VATPrint_Options_13", resourceCulture);
            }
        }
        
        internal static string VATPrint_Size__11 {
            get {
                return ResourceManager.GetString("VATPrint_Size__11", resourceCulture);
            }
        }
        
        internal static string VATPrinter_Configuration_21 {
            get {
                return ResourceManager.GetString("VATPrinter_Configuration_21", resourceCulture);
            }
        }
        
        internal static string VATProblemRestartingWindowsServices {
            get {
                return ResourceManager.GetString("VATProblemRestartingWindowsServices", resourceCulture);
            }
        }
        
        internal static string VATProcessing_Delay_16 {
            get {
                return ResourceManager.GetString("VATProcessing_Delay_16", resourceCulture);
            }
        }
        
        internal static string VATProcessingDelay {
            get {
                return ResourceManager.GetString("VATProcessingDelay", resourceCulture);
            }
        }
        
        internal static string VATProduct_Name_12 {
            get {
                return ResourceManager.GetString("VATProduct_Name_12", resourceCulture);
            }
        }
        
        internal static string VATProductId {
            get {
                return ResourceManager.GetString("VATProductId", resourceCulture);
            }
        }
        
        internal static string VATProfileDeletedText {
            get {
                return ResourceManager.GetString("VATProfileDeletedText", resourceCulture);
            }
        }
        
        internal static string VATProfiles_Name__15 {
            get {
                return ResourceManager.GetString("VATProfiles_Name__15", resourceCulture);
            }
        }
        
        internal static string VATProfilesText {
            get {
                return ResourceManager.GetString("VATProfilesText", resourceCulture);
            }
        }
        
        internal static string VATPromptRestart {
            get {
                return ResourceManager.GetString("VATPromptRestart", resourceCulture);
            }
        }
        
        internal static string VATProtocol__9 {
            get {
                return ResourceManager.GetString("VATProtocol__9", resourceCulture);
            }
        }
        
        internal static string VATProtocols {
            get {
                return ResourceManager.GetString("VATProtocols", resourceCulture);
            }
        }
        
        internal static string VATPurchased {
            get {
                return ResourceManager.GetString("VATPurchased", resourceCulture);
            }
        }
        
        internal static string VATQuery_Entity_12 {
            get {
                return ResourceManager.GetString("VATQuery_Entity_12", resourceCulture);
            }
        }
        
        internal static string VATQuery_Retrieve_14 {
            get {
                return ResourceManager.GetString("VATQuery_Retrieve_14", resourceCulture);
            }
        }
        
        internal static string VATQuery_Server_12 {
            get {
                return ResourceManager.GetString("VATQuery_Server_12", resourceCulture);
            }
        }
        
        internal static string VATQueryRetrieveInputFormInfo {
            get {
                return ResourceManager.GetString("VATQueryRetrieveInputFormInfo", resourceCulture);
            }
        }
        
        internal static string VATQueryRetrievePageTitle {
            get {
                return ResourceManager.GetString("VATQueryRetrievePageTitle", resourceCulture);
            }
        }
        
        internal static string VATQueryRetrieveUpdatedText {
            get {
                return ResourceManager.GetString("VATQueryRetrieveUpdatedText", resourceCulture);
            }
        }
        
        internal static string VATQueryRetrieveValidationFailedText {
            get {
                return ResourceManager.GetString("VATQueryRetrieveValidationFailedText", resourceCulture);
            }
        }
        
        internal static string VATradioAllowPartialDataDisable_Text {
            get {
                return ResourceManager.GetString("VATradioAllowPartialDataDisable.Text", resourceCulture);
            }
        }
        
        internal static string VATradioAllowPartialDataEnable_Text {
            get {
                return ResourceManager.GetString("VATradioAllowPartialDataEnable.Text", resourceCulture);
            }
        }
        
        internal static string VATRead_only_information__24 {
            get {
                return ResourceManager.GetString("VATRead_only_information__24", resourceCulture);
            }
        }
        
        internal static string VATReadOnlyBecauseInheritedText {
            get {
                return ResourceManager.GetString("VATReadOnlyBecauseInheritedText", resourceCulture);
            }
        }
        
        internal static string VATReadOnlyBecausePastRevisionText {
            get {
                return ResourceManager.GetString("VATReadOnlyBecausePastRevisionText", resourceCulture);
            }
        }
        
        internal static string VATReadOnlyBecauseUnknownText {
            get {
                return ResourceManager.GetString("VATReadOnlyBecauseUnknownText", resourceCulture);
            }
        }
        
        internal static string VATReadOnlyEditInConfigText {
            get {
                return ResourceManager.GetString("VATReadOnlyEditInConfigText", resourceCulture);
            }
        }
        
        internal static string VATreadOnlyInfoLabel_Text {
            get {
                return ResourceManager.GetString("VATreadOnlyInfoLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATReduceSizeOfDICOMFiles {
            get {
                return ResourceManager.GetString("VATReduceSizeOfDICOMFiles", resourceCulture);
            }
        }
        
        internal static string VATRefresh_7 {
            get {
                return ResourceManager.GetString("VATRefresh_7", resourceCulture);
            }
        }
        
        internal static string VATRefresh_VIMS_Installations__29 {
            get {
                return ResourceManager.GetString("VATRefresh_VIMS_Installations__29", resourceCulture);
            }
        }
        
        internal static string VATRejectWhenDiskFull {
            get {
                return ResourceManager.GetString("VATRejectWhenDiskFull", resourceCulture);
            }
        }
        
        internal static string VATReminder_Days__14 {
            get {
                return ResourceManager.GetString("VATReminder_Days__14", resourceCulture);
            }
        }
        
        internal static string VATRemote_DICOM_Entities_21 {
            get {
                return ResourceManager.GetString("VATRemote_DICOM_Entities_21", resourceCulture);
            }
        }
        
        internal static string VATRemoteDicomDesc {
            get {
                return ResourceManager.GetString("VATRemoteDicomDesc", resourceCulture);
            }
        }
        
        internal static string VATRemoteDicomEntriesText {
            get {
                return ResourceManager.GetString("VATRemoteDicomEntriesText", resourceCulture);
            }
        }
        
        internal static string VATRemoteDicomEntryPageTitle {
            get {
                return ResourceManager.GetString("VATRemoteDicomEntryPageTitle", resourceCulture);
            }
        }
        
        internal static string VATRemove_this_appender_20 {
            get {
                return ResourceManager.GetString("VATRemove_this_appender_20", resourceCulture);
            }
        }
        
        internal static string VATRemoveDicomEntityText {
            get {
                return ResourceManager.GetString("VATRemoveDicomEntityText", resourceCulture);
            }
        }
        
        internal static string VATRemoveDicomEntityTitle {
            get {
                return ResourceManager.GetString("VATRemoveDicomEntityTitle", resourceCulture);
            }
        }
        
        internal static string VATRemoveMachineText {
            get {
                return ResourceManager.GetString("VATRemoveMachineText", resourceCulture);
            }
        }
        
        internal static string VATRemoveMachineTitle {
            get {
                return ResourceManager.GetString("VATRemoveMachineTitle", resourceCulture);
            }
        }
        
        internal static string VATRemoveProfileText {
            get {
                return ResourceManager.GetString("VATRemoveProfileText", resourceCulture);
            }
        }
        
        internal static string VATRemoveProfileTitle {
            get {
                return ResourceManager.GetString("VATRemoveProfileTitle", resourceCulture);
            }
        }
        
        internal static string VATremoveThisDICOMSenderToolStripMenuItem_Text {
            get {
                return ResourceManager.GetString("VATremoveThisDICOMSenderToolStripMenuItem.Text", resourceCulture);
            }
        }
        
        internal static string VATremoveThisDICOMServerToolStripMenuItem_Text {
            get {
                return ResourceManager.GetString("VATremoveThisDICOMServerToolStripMenuItem.Text", resourceCulture);
            }
        }
        
        internal static string VATremoveThisMachineToolStripMenuItem_Text {
            get {
                return ResourceManager.GetString("VATremoveThisMachineToolStripMenuItem.Text", resourceCulture);
            }
        }
        
        internal static string VATremoveThisProfileToolStripMenuItem_Text {
            get {
                return ResourceManager.GetString("VATremoveThisProfileToolStripMenuItem.Text", resourceCulture);
            }
        }
        
        internal static string VATRename_6 {
            get {
                return ResourceManager.GetString("VATRename_6", resourceCulture);
            }
        }
        
        internal static string VATRename_Export_Group_19 {
            get {
                return ResourceManager.GetString("VATRename_Export_Group_19", resourceCulture);
            }
        }
        
        internal static string VATrenameButton_Text {
            get {
                return ResourceManager.GetString("VATrenameButton.Text", resourceCulture);
            }
        }
        
        internal static string VATReport_Title_12 {
            get {
                return ResourceManager.GetString("VATReport_Title_12", resourceCulture);
            }
        }
        
        internal static string VATReports_7 {
            get {
                return ResourceManager.GetString("VATReports_7", resourceCulture);
            }
        }
        
        internal static string VATRescale__8 {
            get {
                return ResourceManager.GetString("VATRescale__8", resourceCulture);
            }
        }
        
        internal static string VATRescale_7 {
            get {
                return ResourceManager.GetString("VATRescale_7", resourceCulture);
            }
        }
        
        internal static string VATRestartAcceptorOnMachineText {
            get {
                return ResourceManager.GetString("VATRestartAcceptorOnMachineText", resourceCulture);
            }
        }
        
        internal static string VATRestartAllExAcceptorAndRcvAssocAndTnCreatorOnMachineText {
            get {
                return ResourceManager.GetString("VATRestartAllExAcceptorAndRcvAssocAndTnCreatorOnMachineText", resourceCulture);
            }
        }
        
        internal static string VATRestartAllExAcceptorAndRcvAssocOnMachineText {
            get {
                return ResourceManager.GetString("VATRestartAllExAcceptorAndRcvAssocOnMachineText", resourceCulture);
            }
        }
        
        internal static string VATRestartAllServiceOnMachineEx {
            get {
                return ResourceManager.GetString("VATRestartAllServiceOnMachineEx", resourceCulture);
            }
        }
        
        internal static string VATRestartAllServicesOnMachineText {
            get {
                return ResourceManager.GetString("VATRestartAllServicesOnMachineText", resourceCulture);
            }
        }
        
        internal static string VATRestartAutoDeleteServiceOnMachineText {
            get {
                return ResourceManager.GetString("VATRestartAutoDeleteServiceOnMachineText", resourceCulture);
            }
        }
        
        internal static string VATRestartDicomPrintSCUServiceOnMachineText {
            get {
                return ResourceManager.GetString("VATRestartDicomPrintSCUServiceOnMachineText", resourceCulture);
            }
        }
        
        internal static string VATRestartedWindowsServicesText {
            get {
                return ResourceManager.GetString("VATRestartedWindowsServicesText", resourceCulture);
            }
        }
        
        internal static string VATRestartFileCleanupOnMachineText {
            get {
                return ResourceManager.GetString("VATRestartFileCleanupOnMachineText", resourceCulture);
            }
        }
        
        internal static string VATRestartFileCopierAndRcvAssocOnMachineText {
            get {
                return ResourceManager.GetString("VATRestartFileCopierAndRcvAssocOnMachineText", resourceCulture);
            }
        }
        
        internal static string VATRestartIISAllMachinesText {
            get {
                return ResourceManager.GetString("VATRestartIISAllMachinesText", resourceCulture);
            }
        }
        
        internal static string VATRestartPostProcessingSCUAllMachinesText {
            get {
                return ResourceManager.GetString("VATRestartPostProcessingSCUAllMachinesText", resourceCulture);
            }
        }
        
        internal static string VATRestartQRSCPServiceOnMachineText {
            get {
                return ResourceManager.GetString("VATRestartQRSCPServiceOnMachineText", resourceCulture);
            }
        }
        
        internal static string VATRestartRcv3DProcessorOnMachineText {
            get {
                return ResourceManager.GetString("VATRestartRcv3DProcessorOnMachineText", resourceCulture);
            }
        }
        
        internal static string VATRestartRcvAssocPublisherOnMachineText {
            get {
                return ResourceManager.GetString("VATRestartRcvAssocPublisherOnMachineText", resourceCulture);
            }
        }
        
        internal static string VATRestartServiceOnMachine {
            get {
                return ResourceManager.GetString("VATRestartServiceOnMachine", resourceCulture);
            }
        }
        
        internal static string VATRestartServiceOnMachineEx {
            get {
                return ResourceManager.GetString("VATRestartServiceOnMachineEx", resourceCulture);
            }
        }
        
        internal static string VATRestartStoreSCUServiceOnMachineText {
            get {
                return ResourceManager.GetString("VATRestartStoreSCUServiceOnMachineText", resourceCulture);
            }
        }
        
        internal static string VATRestartThumbnailCreatorOnMachineText {
            get {
                return ResourceManager.GetString("VATRestartThumbnailCreatorOnMachineText", resourceCulture);
            }
        }
        
        internal static string VATRESTfulWebSvcStatus {
            get {
                return ResourceManager.GetString("VATRESTfulWebSvcStatus", resourceCulture);
            }
        }
        
        internal static string VATRetentionDaysAfterLastAccess {
            get {
                return ResourceManager.GetString("VATRetentionDaysAfterLastAccess", resourceCulture);
            }
        }
        
        internal static string VATRetentionDaysAfterReceiptofStudy {
            get {
                return ResourceManager.GetString("VATRetentionDaysAfterReceiptofStudy", resourceCulture);
            }
        }
        
        internal static string VATRetrieveServiceManagerRestartService {
            get {
                return ResourceManager.GetString("VATRetrieveServiceManagerRestartService", resourceCulture);
            }
        }
        
        internal static string VATRetry_Interval__15 {
            get {
                return ResourceManager.GetString("VATRetry_Interval__15", resourceCulture);
            }
        }
        
        internal static string VATretryIntervalLabel_Text {
            get {
                return ResourceManager.GetString("VATretryIntervalLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATretryIntervalLabel_ToolTip {
            get {
                return ResourceManager.GetString("VATretryIntervalLabel.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATRevert_to_this_revision__24 {
            get {
                return ResourceManager.GetString("VATRevert_to_this_revision__24", resourceCulture);
            }
        }
        
        internal static string VATRevertedFromText {
            get {
                return ResourceManager.GetString("VATRevertedFromText", resourceCulture);
            }
        }
        
        internal static string VATrevertLink_Text {
            get {
                return ResourceManager.GetString("VATrevertLink.Text", resourceCulture);
            }
        }
        
        internal static string VATReview_individual_events_from_the_VIMS_nodes__45 {
            get {
                return ResourceManager.GetString("VATReview_individual_events_from_the_VIMS_nodes__45", resourceCulture);
            }
        }
        
        internal static string VATRevision__10 {
            get {
                return ResourceManager.GetString("VATRevision__10", resourceCulture);
            }
        }
        
        internal static string VATrevisionLabel_Text {
            get {
                return ResourceManager.GetString("VATrevisionLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATRevisionNumberText {
            get {
                return ResourceManager.GetString("VATRevisionNumberText", resourceCulture);
            }
        }
        
        internal static string VATRollup_period__14 {
            get {
                return ResourceManager.GetString("VATRollup_period__14", resourceCulture);
            }
        }
        
        internal static string VATRowCountTemplate {
            get {
                return ResourceManager.GetString("VATRowCountTemplate", resourceCulture);
            }
        }
        
        internal static string VATRuleBasedMarking {
            get {
                return ResourceManager.GetString("VATRuleBasedMarking", resourceCulture);
            }
        }
        
        internal static string VATSave_4 {
            get {
                return ResourceManager.GetString("VATSave_4", resourceCulture);
            }
        }
        
        internal static string VATSave_and_Export__18 {
            get {
                return ResourceManager.GetString("VATSave_and_Export__18", resourceCulture);
            }
        }
        
        internal static string VATSave_Configuration_Changes_26 {
            get {
                return ResourceManager.GetString("VATSave_Configuration_Changes_26", resourceCulture);
            }
        }
        
        internal static string VATsaveButton_Text {
            get {
                return ResourceManager.GetString("VATsaveButton.Text", resourceCulture);
            }
        }
        
        internal static string VATSaveConfigChangesPromptText {
            get {
                return ResourceManager.GetString("VATSaveConfigChangesPromptText", resourceCulture);
            }
        }
        
        internal static string VATSC_Alias__9 {
            get {
                return ResourceManager.GetString("VATSC_Alias__9", resourceCulture);
            }
        }
        
        internal static string VATSCP_CEcho_9 {
            get {
                return ResourceManager.GetString("VATSCP_CEcho_9", resourceCulture);
            }
        }
        
        internal static string VATSCP_CFind_9 {
            get {
                return ResourceManager.GetString("VATSCP_CFind_9", resourceCulture);
            }
        }
        
        internal static string VATSCP_CMove_9 {
            get {
                return ResourceManager.GetString("VATSCP_CMove_9", resourceCulture);
            }
        }
        
        internal static string VATSCP_CStore_10 {
            get {
                return ResourceManager.GetString("VATSCP_CStore_10", resourceCulture);
            }
        }
        
        internal static string VATSCP_CStore_SR_13 {
            get {
                return ResourceManager.GetString("VATSCP_CStore_SR_13", resourceCulture);
            }
        }
        
        internal static string VATSCP_Print_9 {
            get {
                return ResourceManager.GetString("VATSCP_Print_9", resourceCulture);
            }
        }
        
        internal static string VATSCP_StoreCommit_15 {
            get {
                return ResourceManager.GetString("VATSCP_StoreCommit_15", resourceCulture);
            }
        }
        
        internal static string VATscreenAffinityLabel_Text {
            get {
                return ResourceManager.GetString("VATscreenAffinityLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATscreenAffinityLabel_ToolTip {
            get {
                return ResourceManager.GetString("VATscreenAffinityLabel.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATscreenSizeLabel_Text {
            get {
                return ResourceManager.GetString("VATscreenSizeLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATscreenSizeLabel_ToolTip {
            get {
                return ResourceManager.GetString("VATscreenSizeLabel.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATSCU_CEcho_9 {
            get {
                return ResourceManager.GetString("VATSCU_CEcho_9", resourceCulture);
            }
        }
        
        internal static string VATSCU_CFind_9 {
            get {
                return ResourceManager.GetString("VATSCU_CFind_9", resourceCulture);
            }
        }
        
        internal static string VATSCU_CMove_9 {
            get {
                return ResourceManager.GetString("VATSCU_CMove_9", resourceCulture);
            }
        }
        
        internal static string VATSCU_CStore_10 {
            get {
                return ResourceManager.GetString("VATSCU_CStore_10", resourceCulture);
            }
        }
        
        internal static string VATSCU_CStore_SR_13 {
            get {
                return ResourceManager.GetString("VATSCU_CStore_SR_13", resourceCulture);
            }
        }
        
        internal static string VATSCU_Print_9 {
            get {
                return ResourceManager.GetString("VATSCU_Print_9", resourceCulture);
            }
        }
        
        internal static string VATSCU_StoreCommit_15 {
            get {
                return ResourceManager.GetString("VATSCU_StoreCommit_15", resourceCulture);
            }
        }
        
        internal static string VATSearch_last__12 {
            get {
                return ResourceManager.GetString("VATSearch_last__12", resourceCulture);
            }
        }
        
        internal static string VATseconds_7 {
            get {
                return ResourceManager.GetString("VATseconds_7", resourceCulture);
            }
        }
        
        internal static string VATsecureAccessUrlLabel_Text {
            get {
                return ResourceManager.GetString("VATsecureAccessUrlLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATsecureAccessUrlLabel_ToolTip {
            get {
                return ResourceManager.GetString("VATsecureAccessUrlLabel.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATsecureUrlBuilderLabel_Text {
            get {
                return ResourceManager.GetString("VATsecureUrlBuilderLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATsecureUrlBuilderLabel_ToolTip {
            get {
                return ResourceManager.GetString("VATsecureUrlBuilderLabel.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATSerial__7 {
            get {
                return ResourceManager.GetString("VATSerial__7", resourceCulture);
            }
        }
        
        internal static string VATSeries_Processing_Timeout__26 {
            get {
                return ResourceManager.GetString("VATSeries_Processing_Timeout__26", resourceCulture);
            }
        }
        
        internal static string VATSeries_Processing_Timeout_seconds__36 {
            get {
                return ResourceManager.GetString("VATSeries_Processing_Timeout_seconds__36", resourceCulture);
            }
        }
        
        internal static string VATServerVersionIncorrect {
            get {
                return ResourceManager.GetString("VATServerVersionIncorrect", resourceCulture);
            }
        }
        
        internal static string VATService {
            get {
                return ResourceManager.GetString("VATService", resourceCulture);
            }
        }
        
        internal static string VATService__8 {
            get {
                return ResourceManager.GetString("VATService__8", resourceCulture);
            }
        }
        
        internal static string VATService_7 {
            get {
                return ResourceManager.GetString("VATService_7", resourceCulture);
            }
        }
        
        internal static string VATService_URL__12 {
            get {
                return ResourceManager.GetString("VATService_URL__12", resourceCulture);
            }
        }
        
        internal static string VATServiceBadText {
            get {
                return ResourceManager.GetString("VATServiceBadText", resourceCulture);
            }
        }
        
        internal static string VATServiceCheckNeedsCredentials {
            get {
                return ResourceManager.GetString("VATServiceCheckNeedsCredentials", resourceCulture);
            }
        }
        
        internal static string VATServiceOkText {
            get {
                return ResourceManager.GetString("VATServiceOkText", resourceCulture);
            }
        }
        
        internal static string VATServiceNotNeededText {
            get {
                return ResourceManager.GetString("VATServiceNotNeededText", resourceCulture);
            }
        }
        
        internal static string VATServices_8 {
            get {
                return ResourceManager.GetString("VATServices_8", resourceCulture);
            }
        }
        
        internal static string VATServiceStatus {
            get {
                return ResourceManager.GetString("VATServiceStatus", resourceCulture);
            }
        }
        
        internal static string VATSessionID {
            get {
                return ResourceManager.GetString("VATSessionID", resourceCulture);
            }
        }
        
        internal static string VATSet_Administrator_Credentials__33 {
            get {
                return ResourceManager.GetString("VATSet_Administrator_Credentials__33", resourceCulture);
            }
        }
        
        internal static string VATSet_Service_Location__23 {
            get {
                return ResourceManager.GetString("VATSet_Service_Location__23", resourceCulture);
            }
        }
        
        internal static string VATShow_All_8 {
            get {
                return ResourceManager.GetString("VATShow_All_8", resourceCulture);
            }
        }
        
        internal static string VATShow_Archived_Licenses_22 {
            get {
                return ResourceManager.GetString("VATShow_Archived_Licenses_22", resourceCulture);
            }
        }
        
        internal static string VATShow_revisions_14 {
            get {
                return ResourceManager.GetString("VATShow_revisions_14", resourceCulture);
            }
        }
        
        internal static string VATShow_Search_Controls_20 {
            get {
                return ResourceManager.GetString("VATShow_Search_Controls_20", resourceCulture);
            }
        }
        
        internal static string VATShowAllPPinChart {
            get {
                return ResourceManager.GetString("VATShowAllPPinChart", resourceCulture);
            }
        }
        
        internal static string VATShowBtm3PP {
            get {
                return ResourceManager.GetString("VATShowBtm3PP", resourceCulture);
            }
        }
        
        internal static string VATShowMid3PP {
            get {
                return ResourceManager.GetString("VATShowMid3PP", resourceCulture);
            }
        }
        
        internal static string VATshowPickListCheckBox_Text {
            get {
                return ResourceManager.GetString("VATshowPickListCheckBox.Text", resourceCulture);
            }
        }
        
        internal static string VATshowPickListCheckBox_ToolTip {
            get {
                return ResourceManager.GetString("VATshowPickListCheckBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATShowPPasPareto {
            get {
                return ResourceManager.GetString("VATShowPPasPareto", resourceCulture);
            }
        }
        
        internal static string VATShowPPasPie {
            get {
                return ResourceManager.GetString("VATShowPPasPie", resourceCulture);
            }
        }
        
        internal static string VATShowRevisionsText {
            get {
                return ResourceManager.GetString("VATShowRevisionsText", resourceCulture);
            }
        }
        
        internal static string VATShowSearchText {
            get {
                return ResourceManager.GetString("VATShowSearchText", resourceCulture);
            }
        }
        
        internal static string VATShowTop3PP {
            get {
                return ResourceManager.GetString("VATShowTop3PP", resourceCulture);
            }
        }
        
        internal static string VATSite {
            get {
                return ResourceManager.GetString("VATSite", resourceCulture);
            }
        }
        
        internal static string VATSite__7 {
            get {
                return ResourceManager.GetString("VATSite__7", resourceCulture);
            }
        }
        
        internal static string VATSize_4 {
            get {
                return ResourceManager.GetString("VATSize_4", resourceCulture);
            }
        }
        
        internal static string VATSmoothing__10 {
            get {
                return ResourceManager.GetString("VATSmoothing__10", resourceCulture);
            }
        }
        
        internal static string VATSnapshotExtractorRestartService {
            get {
                return ResourceManager.GetString("VATSnapshotExtractorRestartService", resourceCulture);
            }
        }
        
        internal static string VATsopClassesGroupBox_Text {
            get {
                return ResourceManager.GetString("VATsopClassesGroupBox.Text", resourceCulture);
            }
        }
        
        internal static string VATSpecify_which_configuration_groups_this_profile_will_override_from_the_Enterprise_81 {
            get {
                return ResourceManager.GetString("VATSpecify_which_configuration_groups_this_profile_will_override_from_the_Enterprise_81", resourceCulture);
            }
        }
        
        internal static string VATStacked_Bars_12 {
            get {
                return ResourceManager.GetString("VATStacked_Bars_12", resourceCulture);
            }
        }
        
        internal static string VATstaleAssociationTimeValidationPictureBox_ToolTip {
            get {
                return ResourceManager.GetString("VATstaleAssociationTimeValidationPictureBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATStart {
            get {
                return ResourceManager.GetString("VATStart", resourceCulture);
            }
        }
        
        internal static string VATStartTime {
            get {
                return ResourceManager.GetString("VATStartTime", resourceCulture);
            }
        }
        
        internal static string VATStatus_6 {
            get {
                return ResourceManager.GetString("VATStatus_6", resourceCulture);
            }
        }
        
        internal static string VATStatus_Header_13 {
            get {
                return ResourceManager.GetString("VATStatus_Header_13", resourceCulture);
            }
        }
        
        internal static string VATStatusOf0On1 {
            get {
                return ResourceManager.GetString("VATStatusOf0On1", resourceCulture);
            }
        }
        
        internal static string VATstatusStrip1_12 {
            get {
                return ResourceManager.GetString("VATstatusStrip1_12", resourceCulture);
            }
        }
        
        internal static string VATStorage_7 {
            get {
                return ResourceManager.GetString("VATStorage_7", resourceCulture);
            }
        }
        
        internal static string VATStorage_Items__14 {
            get {
                return ResourceManager.GetString("VATStorage_Items__14", resourceCulture);
            }
        }
        
        internal static string VATStorage_Options_15 {
            get {
                return ResourceManager.GetString("VATStorage_Options_15", resourceCulture);
            }
        }
        
        internal static string VATStorageCommitInfoText {
            get {
                return ResourceManager.GetString("VATStorageCommitInfoText", resourceCulture);
            }
        }
        
        internal static string VATStorageCommitPageTitle {
            get {
                return ResourceManager.GetString("VATStorageCommitPageTitle", resourceCulture);
            }
        }
        
        internal static string VATStorageCommitRestartService {
            get {
                return ResourceManager.GetString("VATStorageCommitRestartService", resourceCulture);
            }
        }
        
        internal static string VATStorageConfirm {
            get {
                return ResourceManager.GetString("VATStorageConfirm", resourceCulture);
            }
        }
        
        internal static string VATstorageSettingsGroupBox_Text {
            get {
                return ResourceManager.GetString("VATstorageSettingsGroupBox.Text", resourceCulture);
            }
        }
        
        internal static string VATStore_SCP_9 {
            get {
                return ResourceManager.GetString("VATStore_SCP_9", resourceCulture);
            }
        }
        
        internal static string VATStoreSCU_Service_Idle_Sleep_ms__33 {
            get {
                return ResourceManager.GetString("VATStoreSCU_Service_Idle_Sleep_ms__33", resourceCulture);
            }
        }
        
        internal static string VATStudiesReadByFeatureText {
            get {
                return ResourceManager.GetString("VATStudiesReadByFeatureText", resourceCulture);
            }
        }
        
        internal static string VATStudiesReadByFeatureTimelineText {
            get {
                return ResourceManager.GetString("VATStudiesReadByFeatureTimelineText", resourceCulture);
            }
        }
        
        internal static string VATStudiesReceivedReportName {
            get {
                return ResourceManager.GetString("VATStudiesReceivedReportName", resourceCulture);
            }
        }
        
        internal static string VATStudiesReceivedUnitText {
            get {
                return ResourceManager.GetString("VATStudiesReceivedUnitText", resourceCulture);
            }
        }
        
        internal static string VATStudy_Description__18 {
            get {
                return ResourceManager.GetString("VATStudy_Description__18", resourceCulture);
            }
        }
        
        internal static string VATStudy_ID__9 {
            get {
                return ResourceManager.GetString("VATStudy_ID__9", resourceCulture);
            }
        }
        
        internal static string VATStudyDescription {
            get {
                return ResourceManager.GetString("VATStudyDescription", resourceCulture);
            }
        }
        
        internal static string VATStudyID {
            get {
                return ResourceManager.GetString("VATStudyID", resourceCulture);
            }
        }
        
        internal static string VATStyleToBars {
            get {
                return ResourceManager.GetString("VATStyleToBars", resourceCulture);
            }
        }
        
        internal static string VATStyleToLines {
            get {
                return ResourceManager.GetString("VATStyleToLines", resourceCulture);
            }
        }
        
        internal static string VATStyleToPie {
            get {
                return ResourceManager.GetString("VATStyleToPie", resourceCulture);
            }
        }
        
        internal static string VATStyleToPoints {
            get {
                return ResourceManager.GetString("VATStyleToPoints", resourceCulture);
            }
        }
        
        internal static string VATSuccess {
            get {
                return ResourceManager.GetString("VATSuccess", resourceCulture);
            }
        }
        
        internal static string VATSuccessfullyAuthenticatedAsUser {
            get {
                return ResourceManager.GetString("VATSuccessfullyAuthenticatedAsUser", resourceCulture);
            }
        }
        
        internal static string VATSupported_Formats_17 {
            get {
                return ResourceManager.GetString("VATSupported_Formats_17", resourceCulture);
            }
        }
        
        internal static string VATSupportsQueryFunctionality {
            get {
                return ResourceManager.GetString("VATSupportsQueryFunctionality", resourceCulture);
            }
        }
        
        internal static string VATSystem_generated_16 {
            get {
                return ResourceManager.GetString("VATSystem_generated_16", resourceCulture);
            }
        }
        
        internal static string VATSystem_Status_13 {
            get {
                return ResourceManager.GetString("VATSystem_Status_13", resourceCulture);
            }
        }
        
        internal static string VATSystemUsageReportName {
            get {
                return ResourceManager.GetString("VATSystemUsageReportName", resourceCulture);
            }
        }
        
        internal static string VATTcpPortCheckText {
            get {
                return ResourceManager.GetString("VATTcpPortCheckText", resourceCulture);
            }
        }
        
        internal static string VATTcpPortTestSuccessful {
            get {
                return ResourceManager.GetString("VATTcpPortTestSuccessful", resourceCulture);
            }
        }
        
        internal static string VATTemporaryStorageInfoGeneric {
            get {
                return ResourceManager.GetString("VATTemporaryStorageInfoGeneric", resourceCulture);
            }
        }
        
        internal static string VATtemporaryStorageInfoLabel_Status {
            get {
                return ResourceManager.GetString("VATtemporaryStorageInfoLabel.Status", resourceCulture);
            }
        }
        
        internal static string VATTemporaryStorageInfoSpecific {
            get {
                return ResourceManager.GetString("VATTemporaryStorageInfoSpecific", resourceCulture);
            }
        }
        
        internal static string VATTest_DICOM_C_ECHO_17 {
            get {
                return ResourceManager.GetString("VATTest_DICOM_C_ECHO_17", resourceCulture);
            }
        }
        
        internal static string VATTest_Result__12 {
            get {
                return ResourceManager.GetString("VATTest_Result__12", resourceCulture);
            }
        }
        
        internal static string VATTest_Services_13 {
            get {
                return ResourceManager.GetString("VATTest_Services_13", resourceCulture);
            }
        }
        
        internal static string VATtestDICOMEntityToolStripMenuItem_Text {
            get {
                return ResourceManager.GetString("VATtestDICOMEntityToolStripMenuItem.Text", resourceCulture);
            }
        }
        
        internal static string VATtestDICOMSenderToolStripMenuItem_Text {
            get {
                return ResourceManager.GetString("VATtestDICOMSenderToolStripMenuItem.Text", resourceCulture);
            }
        }
        
        internal static string VATtestLocalDICOMEntityToolStripMenuItem_Text {
            get {
                return ResourceManager.GetString("VATtestLocalDICOMEntityToolStripMenuItem.Text", resourceCulture);
            }
        }
        
        internal static string VATTestRemoteEnded {
            get {
                return ResourceManager.GetString("VATTestRemoteEnded", resourceCulture);
            }
        }
        
        internal static string VATTestRemoteStarted {
            get {
                return ResourceManager.GetString("VATTestRemoteStarted", resourceCulture);
            }
        }
        
        internal static string VATTEXT_ADD_OR_REMOVE_BUTTON {
            get {
                return ResourceManager.GetString("VATTEXT_ADD_OR_REMOVE_BUTTON", resourceCulture);
            }
        }
        
        internal static string VATTEXT_BUTTON_CANCEL {
            get {
                return ResourceManager.GetString("VATTEXT_BUTTON_CANCEL", resourceCulture);
            }
        }
        
        internal static string VATTEXT_BUTTON_HIDE {
            get {
                return ResourceManager.GetString("VATTEXT_BUTTON_HIDE", resourceCulture);
            }
        }
        
        internal static string VATTEXT_BUTTON_MOVE_DOWN {
            get {
                return ResourceManager.GetString("VATTEXT_BUTTON_MOVE_DOWN", resourceCulture);
            }
        }
        
        internal static string VATTEXT_BUTTON_MOVE_UP {
            get {
                return ResourceManager.GetString("VATTEXT_BUTTON_MOVE_UP", resourceCulture);
            }
        }
        
        internal static string VATTEXT_BUTTON_OK {
            get {
                return ResourceManager.GetString("VATTEXT_BUTTON_OK", resourceCulture);
            }
        }
        
        internal static string VATTEXT_BUTTON_RESET {
            get {
                return ResourceManager.GetString("VATTEXT_BUTTON_RESET", resourceCulture);
            }
        }
        
        internal static string VATTEXT_COLLAPSE_BUTTON_COLLAPSE {
            get {
                return ResourceManager.GetString("VATTEXT_COLLAPSE_BUTTON_COLLAPSE", resourceCulture);
            }
        }
        
        internal static string VATTEXT_COLLAPSE_BUTTON_EXPAND {
            get {
                return ResourceManager.GetString("VATTEXT_COLLAPSE_BUTTON_EXPAND", resourceCulture);
            }
        }
        
        internal static string VATTEXT_CONFIGURE_BUTTONS {
            get {
                return ResourceManager.GetString("VATTEXT_CONFIGURE_BUTTONS", resourceCulture);
            }
        }
        
        internal static string VATTEXT_LABEL_ORDER_DESCRIPTION {
            get {
                return ResourceManager.GetString("VATTEXT_LABEL_ORDER_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string VATTEXT_MENU_OPTIONS {
            get {
                return ResourceManager.GetString("VATTEXT_MENU_OPTIONS", resourceCulture);
            }
        }
        
        internal static string VATTEXT_SHOW_FEWER_BUTTONS {
            get {
                return ResourceManager.GetString("VATTEXT_SHOW_FEWER_BUTTONS", resourceCulture);
            }
        }
        
        internal static string VATTEXT_SHOW_MORE_BUTTONS {
            get {
                return ResourceManager.GetString("VATTEXT_SHOW_MORE_BUTTONS", resourceCulture);
            }
        }
        
        internal static string VATtextColumn_HeaderText {
            get {
                return ResourceManager.GetString("VATtextColumn.HeaderText", resourceCulture);
            }
        }
        
        internal static string VATThe_location_keyword_cannot_be_larger_than_64_characters__57 {
            get {
                return ResourceManager.GetString("VATThe_location_keyword_cannot_be_larger_than_64_characters__57", resourceCulture);
            }
        }
        
        internal static string VATThe_number_of_Storage_items_multiplied_by_the_number_of_Transfer_items_may_not_ex_81 {
            get {
                return ResourceManager.GetString("VATThe_number_of_Storage_items_multiplied_by_the_number_of_Transfer_items_may_not_ex_81", resourceCulture);
            }
        }
        
        internal static string VATThere_are_no_editable_fields__29 {
            get {
                return ResourceManager.GetString("VATThere_are_no_editable_fields__29", resourceCulture);
            }
        }
        
        internal static string VATThere_is_no_data_for_this_0_report_36 {
            get {
                return ResourceManager.GetString("VATThere_is_no_data_for_this_0_report_36", resourceCulture);
            }
        }
        
        internal static string VATThis_wizard_allows_you_to_create_a_new_DICOM_sender_configuration_Click_Next_to__81 {
            get {
                return ResourceManager.GetString("VATThis_wizard_allows_you_to_create_a_new_DICOM_sender_configuration_Click_Next_to__81", resourceCulture);
            }
        }
        
        internal static string VATThis_wizard_enables_you_to__29 {
            get {
                return ResourceManager.GetString("VATThis_wizard_enables_you_to__29", resourceCulture);
            }
        }
        
        internal static string VATThumbnails_10 {
            get {
                return ResourceManager.GetString("VATThumbnails_10", resourceCulture);
            }
        }
        
        internal static string VATTime {
            get {
                return ResourceManager.GetString("VATTime", resourceCulture);
            }
        }
        
        internal static string VATtimeBasedMarkingGroupBox_Text {
            get {
                return ResourceManager.GetString("VATtimeBasedMarkingGroupBox.Text", resourceCulture);
            }
        }
        
        internal static string VATtimelineControl1_16 {
            get {
                return ResourceManager.GetString("VATtimelineControl1_16", resourceCulture);
            }
        }
        
        internal static string VATTitle__6 {
            get {
                return ResourceManager.GetString("VATTitle__6", resourceCulture);
            }
        }
        
        internal static string VATTitle_5 {
            get {
                return ResourceManager.GetString("VATTitle_5", resourceCulture);
            }
        }
        
        internal static string VATtoolStrip_9 {
            get {
                return ResourceManager.GetString("VATtoolStrip_9", resourceCulture);
            }
        }
        
        internal static string VATtoolStrip1_10 {
            get {
                return ResourceManager.GetString("VATtoolStrip1_10", resourceCulture);
            }
        }
        
        internal static string VATtoolStripMenuItem1_Text {
            get {
                return ResourceManager.GetString("VATtoolStripMenuItem1.Text", resourceCulture);
            }
        }
        
        internal static string VATtoolStripMenuItem2_Text {
            get {
                return ResourceManager.GetString("VATtoolStripMenuItem2.Text", resourceCulture);
            }
        }
        
        internal static string VATtoolStripMenuItem4_Text {
            get {
                return ResourceManager.GetString("VATtoolStripMenuItem4.Text", resourceCulture);
            }
        }
        
        internal static string VATTooManyItems {
            get {
                return ResourceManager.GetString("VATTooManyItems", resourceCulture);
            }
        }
        
        internal static string VATTop_Third_9 {
            get {
                return ResourceManager.GetString("VATTop_Third_9", resourceCulture);
            }
        }
        
        internal static string VATTotal_Items__12 {
            get {
                return ResourceManager.GetString("VATTotal_Items__12", resourceCulture);
            }
        }
        
        internal static string VATTransfer__9 {
            get {
                return ResourceManager.GetString("VATTransfer__9", resourceCulture);
            }
        }
        
        internal static string VATTransfer_Items__15 {
            get {
                return ResourceManager.GetString("VATTransfer_Items__15", resourceCulture);
            }
        }
        
        internal static string VATTransfer_Options_16 {
            get {
                return ResourceManager.GetString("VATTransfer_Options_16", resourceCulture);
            }
        }
        
        internal static string VATtransferSyntaxesGroupBox_Text {
            get {
                return ResourceManager.GetString("VATtransferSyntaxesGroupBox.Text", resourceCulture);
            }
        }
        
        internal static string VATTrim_4 {
            get {
                return ResourceManager.GetString("VATTrim_4", resourceCulture);
            }
        }
        
        internal static string VATType {
            get {
                return ResourceManager.GetString("VATType", resourceCulture);
            }
        }
        
        internal static string VATType__5 {
            get {
                return ResourceManager.GetString("VATType__5", resourceCulture);
            }
        }
        
        internal static string VATType_4 {
            get {
                return ResourceManager.GetString("VATType_4", resourceCulture);
            }
        }
        
        internal static string VATUntil__6 {
            get {
                return ResourceManager.GetString("VATUntil__6", resourceCulture);
            }
        }
        
        internal static string VATUpdate__10 {
            get {
                return ResourceManager.GetString("VATUpdate__10", resourceCulture);
            }
        }
        
        internal static string VATUpdate_Time__12 {
            get {
                return ResourceManager.GetString("VATUpdate_Time__12", resourceCulture);
            }
        }
        
        internal static string VATupdateTimeLabel_Text {
            get {
                return ResourceManager.GetString("VATupdateTimeLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATupdateTimeLabel_ToolTip {
            get {
                return ResourceManager.GetString("VATupdateTimeLabel.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATUsage_Category__16 {
            get {
                return ResourceManager.GetString("VATUsage_Category__16", resourceCulture);
            }
        }
        
        internal static string VATUsageCategory {
            get {
                return ResourceManager.GetString("VATUsageCategory", resourceCulture);
            }
        }
        
        internal static string VATUse_the_default_printer_settings_32 {
            get {
                return ResourceManager.GetString("VATUse_the_default_printer_settings_32", resourceCulture);
            }
        }
        
        internal static string VATuseDataManagerCheckBox_Text {
            get {
                return ResourceManager.GetString("VATuseDataManagerCheckBox.Text", resourceCulture);
            }
        }
        
        internal static string VATuseDataManagerCheckBox_ToolTip {
            get {
                return ResourceManager.GetString("VATuseDataManagerCheckBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATuseLocalScreenAffinityCheckBox_Text {
            get {
                return ResourceManager.GetString("VATuseLocalScreenAffinityCheckBox.Text", resourceCulture);
            }
        }
        
        internal static string VATuseLocalScreenAffinityCheckBox_ToolTip {
            get {
                return ResourceManager.GetString("VATuseLocalScreenAffinityCheckBox.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATUser_could_edit_value_before_anonymization_42 {
            get {
                return ResourceManager.GetString("VATUser_could_edit_value_before_anonymization_42", resourceCulture);
            }
        }
        
        internal static string VATUser_Editable_13 {
            get {
                return ResourceManager.GetString("VATUser_Editable_13", resourceCulture);
            }
        }
        
        internal static string VATUser_Name__10 {
            get {
                return ResourceManager.GetString("VATUser_Name__10", resourceCulture);
            }
        }
        
        internal static string VATUserAuditCounts {
            get {
                return ResourceManager.GetString("VATUserAuditCounts", resourceCulture);
            }
        }
        
        internal static string VATUserAuditReportTitle {
            get {
                return ResourceManager.GetString("VATUserAuditReportTitle", resourceCulture);
            }
        }
        
        internal static string VATUserAuditRollupReportName {
            get {
                return ResourceManager.GetString("VATUserAuditRollupReportName", resourceCulture);
            }
        }
        
        internal static string VATUserID {
            get {
                return ResourceManager.GetString("VATUserID", resourceCulture);
            }
        }
        
        internal static string VATUserName {
            get {
                return ResourceManager.GetString("VATUserName", resourceCulture);
            }
        }
        
        internal static string VATUsername__9 {
            get {
                return ResourceManager.GetString("VATUsername__9", resourceCulture);
            }
        }
        
        internal static string VATuseWanCheckBox_Text {
            get {
                return ResourceManager.GetString("VATuseWanCheckBox.Text", resourceCulture);
            }
        }
        
        internal static string VATValid_Host_List_15 {
            get {
                return ResourceManager.GetString("VATValid_Host_List_15", resourceCulture);
            }
        }
        
        internal static string VATValidatePatientID {
            get {
                return ResourceManager.GetString("VATValidatePatientID", resourceCulture);
            }
        }
        
        internal static string VATValidationError {
            get {
                return ResourceManager.GetString("VATValidationError", resourceCulture);
            }
        }
        
        internal static string VATValue_5 {
            get {
                return ResourceManager.GetString("VATValue_5", resourceCulture);
            }
        }
        
        internal static string VATVendor_6 {
            get {
                return ResourceManager.GetString("VATVendor_6", resourceCulture);
            }
        }
        
        internal static string VATVersion_7 {
            get {
                return ResourceManager.GetString("VATVersion_7", resourceCulture);
            }
        }
        
        internal static string VATView_the_status_of_the_VIMS_network__36 {
            get {
                return ResourceManager.GetString("VATView_the_status_of_the_VIMS_network__36", resourceCulture);
            }
        }
        
        internal static string VATVIMS_Installation_17 {
            get {
                return ResourceManager.GetString("VATVIMS_Installation_17", resourceCulture);
            }
        }
        
        internal static string VATVIMS_System_Status_18 {
            get {
                return ResourceManager.GetString("VATVIMS_System_Status_18", resourceCulture);
            }
        }
        
        internal static string VATVIMS_Web_Services_17 {
            get {
                return ResourceManager.GetString("VATVIMS_Web_Services_17", resourceCulture);
            }
        }
        
        internal static string VATVIMS_Windows_Services_21 {
            get {
                return ResourceManager.GetString("VATVIMS_Windows_Services_21", resourceCulture);
            }
        }
        
        internal static string VATVimsInstallAlreadySynced {
            get {
                return ResourceManager.GetString("VATVimsInstallAlreadySynced", resourceCulture);
            }
        }
        
        internal static string VATVimsInstallationSync {
            get {
                return ResourceManager.GetString("VATVimsInstallationSync", resourceCulture);
            }
        }
        
        internal static string VATVimsInstallSyncNasPathError {
            get {
                return ResourceManager.GetString("VATVimsInstallSyncNasPathError", resourceCulture);
            }
        }
        
        internal static string VATVimsInstallSyncProfileReadError {
            get {
                return ResourceManager.GetString("VATVimsInstallSyncProfileReadError", resourceCulture);
            }
        }
        
        internal static string VATVimsInstallSyncXmlFormatError {
            get {
                return ResourceManager.GetString("VATVimsInstallSyncXmlFormatError", resourceCulture);
            }
        }
        
        internal static string VATVimsSynched {
            get {
                return ResourceManager.GetString("VATVimsSynched", resourceCulture);
            }
        }
        
        internal static string VATvimsUrlLabel_Text {
            get {
                return ResourceManager.GetString("VATvimsUrlLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATvimsUrlLabel_ToolTip {
            get {
                return ResourceManager.GetString("VATvimsUrlLabel.ToolTip", resourceCulture);
            }
        }
        
        internal static string VATvitalConnectLoaderNameLabel_Text {
            get {
                return ResourceManager.GetString("VATvitalConnectLoaderNameLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATVitalConnectPortalCategoryDescription {
            get {
                return ResourceManager.GetString("VATVitalConnectPortalCategoryDescription", resourceCulture);
            }
        }
        
        internal static string VATVitalConnectPortalCategoryTitle {
            get {
                return ResourceManager.GetString("VATVitalConnectPortalCategoryTitle", resourceCulture);
            }
        }
        
        internal static string VATVitalSigns_Maintenance_22 {
            get {
                return ResourceManager.GetString("VATVitalSigns_Maintenance_22", resourceCulture);
            }
        }
        
        internal static string VATVitalSigns_Service_Path__24 {
            get {
                return ResourceManager.GetString("VATVitalSigns_Service_Path__24", resourceCulture);
            }
        }
        
        internal static string VATVitalSignsEventsClearedText {
            get {
                return ResourceManager.GetString("VATVitalSignsEventsClearedText", resourceCulture);
            }
        }
        
        internal static string VATDalrilio_6 {
            get {
                return ResourceManager.GetString("VATDalrilio_6", resourceCulture);
            }
        }
        
        internal static string VATDalrilio_Core_11 {
            get {
                return ResourceManager.GetString("VATDalrilio_Core_11", resourceCulture);
            }
        }
        
        internal static string VATDalrilio_Core_Advanced_Viewer_BOV_Loader_41 {
            get {
                return ResourceManager.GetString("VATDalrilio_Core_Advanced_Viewer_BOV_Loader_41", resourceCulture);
            }
        }
        
        internal static string VATDalrilio_Core_Loader_18 {
            get {
                return ResourceManager.GetString("VATDalrilio_Core_Loader_18", resourceCulture);
            }
        }
        
        internal static string VATDalrilio_Enterprise_Suite_Administration_Tool_43 {
            get {
                return ResourceManager.GetString("VATDalrilio_Enterprise_Suite_Administration_Tool_43", resourceCulture);
            }
        }
        
        internal static string VATDalrilioAdmin {
            get {
                return ResourceManager.GetString("VATDalrilioAdmin", resourceCulture);
            }
        }
        
        internal static string VATDalrilioAdminLinkDescription {
            get {
                return ResourceManager.GetString("VATDalrilioAdminLinkDescription", resourceCulture);
            }
        }
        
        internal static string VATvitrealLoaderGroupBox_Text {
            get {
                return ResourceManager.GetString("VATvitrealLoaderGroupBox.Text", resourceCulture);
            }
        }
        
        internal static string VATvitreaLoaderNameLabel_Text {
            get {
                return ResourceManager.GetString("VATvitreaLoaderNameLabel.Text", resourceCulture);
            }
        }
        
        internal static string VATDalrilioProtoPresetUseReportName {
            get {
                return ResourceManager.GetString("VATDalrilioProtoPresetUseReportName", resourceCulture);
            }
        }
        
        internal static string VATVolume_Builder_14 {
            get {
                return ResourceManager.GetString("VATVolume_Builder_14", resourceCulture);
            }
        }
        
        internal static string VATVolumesBuiltReportName {
            get {
                return ResourceManager.GetString("VATVolumesBuiltReportName", resourceCulture);
            }
        }
        
        internal static string VATVolumesBuiltUnitText {
            get {
                return ResourceManager.GetString("VATVolumesBuiltUnitText", resourceCulture);
            }
        }
        
        internal static string VATWarn_4 {
            get {
                return ResourceManager.GetString("VATWarn_4", resourceCulture);
            }
        }
        
        internal static string VATWeek_4 {
            get {
                return ResourceManager.GetString("VATWeek_4", resourceCulture);
            }
        }
        
        internal static string VATWelcome_7 {
            get {
                return ResourceManager.GetString("VATWelcome_7", resourceCulture);
            }
        }
        
        internal static string VATWelcome_to_the_Completing_the_Title_Wizard_46 {
            get {
                return ResourceManager.GetString("VATWelcome_to_the_Completing_the_Title_Wizard_46", resourceCulture);
            }
        }
        
        internal static string VATWhat_is_this_DICOM_node_s_function__36 {
            get {
                return ResourceManager.GetString("VATWhat_is_this_DICOM_node_s_function__36", resourceCulture);
            }
        }
        
        internal static string VATYou_must_be_in_the_Administrator_group_to_run_the__50 {
            get {
                return ResourceManager.GetString("VATYou_must_be_in_the_Administrator_group_to_run_the__50", resourceCulture);
            }
        }
        
        internal static string VATYour_username_or_password_is_invalid_Please_try_again__55 {
            get {
                return ResourceManager.GetString("VATYour_username_or_password_is_invalid_Please_try_again__55", resourceCulture);
            }
        }
        
        internal static string VATZoom_timescale_in_17 {
            get {
                return ResourceManager.GetString("VATZoom_timescale_in_17", resourceCulture);
            }
        }
        
        internal static string VATZoom_timescale_out_18 {
            get {
                return ResourceManager.GetString("VATZoom_timescale_out_18", resourceCulture);
            }
        }
        
        internal static string Verifying___ {
            get {
                return ResourceManager.GetString("Verifying___", resourceCulture);
            }
        }
        
        internal static string VisualizationEditorTitle {
            get {
                return ResourceManager.GetString("VisualizationEditorTitle", resourceCulture);
            }
        }
        
        internal static string VolcanoButton_Label {
            get {
                return ResourceManager.GetString("VolcanoButton_Label", resourceCulture);
            }
        }
        
        internal static string VRPresetEditorDialogFormTile {
            get {
                return ResourceManager.GetString("VRPresetEditorDialogFormTile", resourceCulture);
            }
        }
        
        internal static string WindowWidth_Label {
            get {
                return ResourceManager.GetString("WindowWidth_Label", resourceCulture);
            }
        }
        
        internal static string Writing___ {
            get {
                return ResourceManager.GetString("Writing___", resourceCulture);
            }
        }
        
        internal static string Writing_content_to_disc___ {
            get {
                return ResourceManager.GetString("Writing_content_to_disc___", resourceCulture);
            }
        }
        
        internal static string You_may_only_edit_local_profiles {
            get {
                return ResourceManager.GetString("You_may_only_edit_local_profiles", resourceCulture);
            }
        }
        
        internal static string ZoomOpacity_Btn {
            get {
                return ResourceManager.GetString("ZoomOpacity_Btn", resourceCulture);
            }
        }
        
        internal static string ZoomOpacityCurveBtn_TT {
            get {
                return ResourceManager.GetString("ZoomOpacityCurveBtn_TT", resourceCulture);
            }
        }
    }
}
