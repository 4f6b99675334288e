/*
 * Models an explicit study → series → SOP instance tree for data-contract serialization. Each
 * level owns a list of the next level, created empty by its constructor, so callers can add items
 * without null checks. The DataMember names ("studies", "series", "sopInstances" and the uid
 * names) are the serialized keys.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
 
namespace Dalrilio.Conduit.Framework
{
    [DataContract]
    public class ExplicitClinicalData : IClinicalData
    {
        /// <summary>
        /// The setter is private, so code outside the class can add to this list but cannot replace
        /// the list instance.
        /// </summary>
        [DataMember(Name = "studies")]
        public List<ExplicitClinicalStudy> Studies { get; private set; }
 
        public ExplicitClinicalData()
        {
            Studies = new List<ExplicitClinicalStudy>();
        }
    }
 
    [DataContract]
    public class ExplicitClinicalStudy
    {
        [DataMember(Name = "studyInstanceUid")]
        public string StudyInstanceUid { get; set; }
 
        [DataMember(Name = "series")]
        public List<ExplicitClinicalSeries> Series { get; private set; }
 
        public ExplicitClinicalStudy()
        {
            StudyInstanceUid = null;
            Series = new List<ExplicitClinicalSeries>();
        }
    }
 
    [DataContract]
    public class ExplicitClinicalSeries
    {
        [DataMember(Name = "seriesInstanceUid")]
        public string SeriesInstanceUid { get; set; }
 
        [DataMember(Name = "sopInstances")]
        public List<ExplicitClinicalSopInstance> SopInstances { get; private set; }
 
        public ExplicitClinicalSeries()
        {
            SopInstances = new List<ExplicitClinicalSopInstance>();
        }
    }
 
    [DataContract]
    public class ExplicitClinicalSopInstance
    {
        [DataMember(Name = "sopInstanceUid")]
        public string SopInstanceUid { get; set; }
    }
}
