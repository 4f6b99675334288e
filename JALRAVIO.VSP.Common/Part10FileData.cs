/*
 * One entry of a getPart10Files response; each field stays null until set.
 */
namespace JALRAVIO.VSP.Common
{
    public class Part10FileData
    {
        public string StudyInstanceUid  { get; set; } = null;

        public string SeriesInstanceUid { get; set; } = null;

        public string SeriesPath { get; set; } = null;
    }
}
