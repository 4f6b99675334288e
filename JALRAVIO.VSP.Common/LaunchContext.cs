/*
 * Data contracts for the launch-context JSON. Each DataMember Name sets the JSON key a property
 * reads from and writes to, so renaming a C# property leaves the wire format alone while changing
 * a Name breaks it. Under DataContract only members marked DataMember take part. The root holds
 * the user, the API endpoints, the application and the archives; the application nests launch data
 * with its studies, series and access lists. Any key absent from the input leaves its property at
 * its default: null for strings, lists and objects, and false or 0 for value types.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JALRAVIO.VSP.Common
{
    /// <summary>
    /// Root of the document; any child may be null when its key is missing, so readers must check
    /// before walking down.
    /// </summary>
    [DataContract]
    public class LaunchContext
    {
        [DataMember(Name = "user")]
        public User User { get; set; }

        [DataMember(Name = "apis")]
        public List<API> APIs { get; set; }

        [DataMember(Name = "application")]
        public Application Application { get; set; }

        /// <summary>
        /// Archives is an array whereas APIs is a List, so Archives can't grow in place.
        /// </summary>
        [DataMember(Name = "archives")]
        public Archive[] Archives { get; set; }

    }

    [DataContract]
    public class User
    {
        [DataMember(Name = "profileId")]
        public string ProfileId { get; set; }

        [DataMember(Name = "locale")]
        public string Locale { get; set; }

        [DataMember(Name = "permissions")]
        public List<string> Permissions { get; set; }

        [DataMember(Name = "userName")]
        public string UserName { get; set; }

        [DataMember(Name = "displayName")]
        public string DisplayName { get; set; }

        [DataMember(Name = "tickets")]
        public List<Ticket> Tickets { get; set; }
    }

    [DataContract]
    public class API
    {
        [DataMember(Name = "baseUrl")]
        public string BaseURL { get; set; }

        [DataMember(Name = "ticketId")]
        public string TicketId { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }
    }

    [DataContract]
    public class Application
    {
        /// <summary>
        /// Resource allocations arrive as strings, not numbers, so any arithmetic on them needs
        /// parsing first.
        /// </summary>
        [DataMember(Name = "gpuAllocation")]
        public string GPUAllocation { get; set; }

        /// <summary>
        /// Free-form string key/value settings; a missing key leaves the whole dictionary null
        /// rather than empty.
        /// </summary>
        [DataMember(Name = "settings")]
        public Dictionary<string, string> Settings { get; set; }

        [DataMember(Name = "locale")]
        public string Locale { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "memoryAllocation")]
        public string MemoryAllocation { get; set; }

        [DataMember(Name = "launchData")]
        public LaunchData LaunchData { get; set; }

        [DataMember(Name = "cpuCoreAllocation")]
        public string CPUCoreAllocation { get; set; }

        [DataMember(Name = "tempLocation")]
        public string TempLocation { get; set; }

        [DataMember(Name = "scratchLocation")]
        public string ScratchLocation { get; set; }

        [DataMember(Name = "logLevel")]
        public string LogLevel { get; set; }

        [DataMember(Name = "logLocation")]
        public string LogLocation { get; set; }

        [DataMember(Name = "version")]
        public string Version { get; set; }

        [DataMember(Name = "installRoot")]
        public string InstallRoot { get; set; }

        [DataMember(Name = "provisionId")]
        public string ProvisionId { get; set; }
    }

    [DataContract]
    public class Ticket
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "url")]
        public string URL { get; set; }
    }

    /// <summary>
    /// Holds single-value study, series and instance UIDs alongside a Studies list; BaseWorkItem
    /// takes StudyInstanceUID from the launch data that LaunchContextHelper returns.
    /// </summary>
    [DataContract]
    public class LaunchData
    {
        [DataMember(Name = "customParameters")]
        public CustomParameters CustomParameters { get; set; }

        [DataMember(Name = "evidence")]
        public string Evidence { get; set; }

        [DataMember(Name = "evidenceType")]
        public string EvidenceType { get; set; }

        [DataMember(Name = "location")]
        public string Location { get; set; }

        [DataMember(Name = "patientContext")]
        public string PatientContext { get; set; }

        /// <summary>
        /// The property ends in UID while the JSON key ends in Uid; the DataMember Name, not the
        /// property name, sets the key.
        /// </summary>
        [DataMember(Name = "seriesInstanceUid")]
        public string SeriesInstanceUID { get; set; }

        [DataMember(Name = "sopInstanceUid")]
        public string SopInstanceUID { get; set; }

        /// <summary>
        /// Studies is null when absent; each study carries its own archive key and URL alongside
        /// its series.
        /// </summary>
        [DataMember(Name = "studies")]
        public List<Study> Studies { get; set; }

        [DataMember(Name = "archiveKey")]
        public string ArchiveKey { get; set; }

        [DataMember(Name = "studyInstanceUid")]
        public string StudyInstanceUID { get; set; }

        [DataMember(Name = "triggeringEventType")]
        public string TriggeringEventType { get; set; }
    }

    [DataContract]
    public class Study
    {
        [DataMember(Name = "archiveKey")]
        public string ArchiveKey { get; set; }

        [DataMember(Name = "archiveUrl")]
        public string ArchiveUrl { get; set; }

        [DataMember(Name = "studyInstanceUid")]
        public string StudyInstanceUID { get; set; }

        /// <summary>
        /// Access data appears both per study and per series; each entry has a type and a list of
        /// access strings.
        /// </summary>
        [DataMember(Name = "accessData")]
        public List<AccessData> AccessData { get; set; }

        [DataMember(Name = "series")]
        public List<Series> Series { get; set; }
    }

    [DataContract]
    public class Series
    {
        [DataMember(Name = "seriesInstanceUid")]
        public string SeriesInstanceUID { get; set; }

        [DataMember(Name = "accessData")]
        public List<AccessData> AccessData { get; set; }

        [DataMember(Name = "tags")]
        public Tag Tags { get; set; }
    }

    /// <summary>
    /// Has no DataMember members, so whatever object sits under a series' tags key deserializes to
    /// an empty instance and its content is dropped.
    /// </summary>
    [DataContract]
    public class Tag
    {
    }

    [DataContract]
    public class AccessData
    {
        [DataMember(Name = "access")]
        public List<string> Access { get; set; }

        [DataMember(Name = "type")]
        public string Type { get; set; }
    }

    [DataContract]
    public class Archive
    {
        [DataMember(Name = "key")]
        public string Key { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// With no JSON key this bool stays false.
        /// </summary>
        [DataMember(Name = "generatedDicomDestination")]
        public bool GeneratedDicomDestination { get; set; }

        /// <summary>
        /// Each interface has a type plus an address, port, AE title and authentication.
        /// </summary>
        [DataMember(Name = "interfaces")]
        public ArchiveInterface[] Interfaces { get; set; }
    }

    [DataContract]
    public class ArchiveInterface
    {
        [DataMember(Name = "type")]
        public string Type { get; set; }

        [DataMember(Name = "authentication")]
        public Authentication Authentication { get; set; }

        [DataMember(Name = "baseUrl")]
        public string BaseUrl { get; set; }

        [DataMember(Name = "ip")]
        public string IP { get; set; }

        /// <summary>
        /// Port is an int, so a missing port key reads as 0.
        /// </summary>
        [DataMember(Name = "port")]
        public int Port { get; set; }

        [DataMember(Name = "aeTitle")]
        public string AETitle { get; set; }

        [DataMember(Name = "latestChangeReceived")]
        public string LatestChangeReceived { get; set; }

        [DataMember(Name = "earliestStudy")]
        public string EarliestStudy { get; set; }

        [DataMember(Name = "nextPoll")]
        public string NextPoll { get; set; }

        [DataMember(Name = "volumeService")]
        public string VolumeService { get; set; }
    }

    [DataContract]
    public class Authentication
    {
        [DataMember(Name = "ticketId")]
        public string TicketId { get; set; }

        /// <summary>
        /// The property is Type but the JSON key is authType.
        /// </summary>
        [DataMember(Name = "authType")]
        public string Type { get; set; }

        [DataMember(Name = "credentials")]
        public string Credentials { get; set; }
    }

    /// <summary>
    /// Three optional strings passed in the launch data under customParameters; each is null when
    /// absent.
    /// </summary>
    [DataContract]
    public class CustomParameters
    {
        [DataMember(Name = "launchedBy")]
        public string LaunchedBy { get; set; }

        [DataMember(Name = "protocol")]
        public string Protocol { get; set; }

        [DataMember(Name = "preset")]
        public string Preset { get; set; }
    }
}
