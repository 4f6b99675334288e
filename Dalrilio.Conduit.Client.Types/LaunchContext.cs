/*
 * Declares data contracts whose DataMember names set the camelCase keys a data contract serializer
 * reads and writes. LaunchContext carries one patient and one study as flat strings.
 * LaunchDirectContext nests arrays that go from studies to series to instances, ending at SOP
 * instance UIDs. EnvironmentContext stands apart and holds a management host and a profile.
 */
using System.Runtime.Serialization;

namespace Dalrilio.Conduit.Client.Types
{
  [DataContract]
  public class EnvironmentContext
  {
    [DataMember(Name = "managementHost")]
    public string ManagementHost { get; set; }
    [DataMember(Name = "profile")]
    public string Profile { get; set; }
  }

  [DataContract]
  public class LaunchContext
  {
    [DataMember(Name = "applicationId")]
    public string ApplicationId { get; set; }
    [DataMember(Name = "patientId")]
    public string PatientId { get; set; }
    [DataMember(Name = "patientName")]
    public string PatientName { get; set; }
    [DataMember(Name = "patientSex")]
    public string PatientSex { get; set; }
    /// <summary>
    /// Birth date, study date and study time are kept as plain strings, and nothing here parses or
    /// checks their format.
    /// </summary>
    [DataMember(Name = "patientBirthDate")]
    public string PatientBirthDate { get; set; }
    [DataMember(Name = "accessionNumber")]
    public string AccessionNumber { get; set; }
    [DataMember(Name = "studyId")]
    public string StudyId { get; set; }
    [DataMember(Name = "studyDescription")]
    public string StudyDescription { get; set; }
    [DataMember(Name = "studyDate")]
    public string StudyDate { get; set; }
    [DataMember(Name = "studyTime")]
    public string StudyTime { get; set; }
  }

  [DataContract]
  public class LaunchDirectContext
  {
    [DataMember(Name = "applicationId")]
    public string ApplicationId { get; set; }
    /// <summary>
    /// A missing key leaves an array null after deserialization, since no member is marked
    /// IsRequired, so check each level before iterating.
    /// </summary>
    [DataMember(Name = "studies")]
    public StudyContext[] Studies { get; set; }
  }

  [DataContract]
  public class StudyContext
  {
    [DataMember(Name = "studyInstanceUid")]
    public string StudyInstanceUid { get; set; }
    [DataMember(Name = "series")]
    public SeriesContext[] Series { get; set; }
  }

  [DataContract]
  public class SeriesContext
  {
    [DataMember(Name = "seriesInstanceUid")]
    public string SeriesInstanceUid { get; set; }
    [DataMember(Name = "instances")]
    public InstanceContext[] Instances { get; set; }
  }

  [DataContract]
  public class InstanceContext
  {
    [DataMember(Name = "sopInstanceUid")]
    public string SopInstanceUid { get; set; }
  }
}
