using System.IO;

namespace JALRAVIO.Common
{
    /// <summary>
    /// A FileStream opened on a long path (see LongPath).
    /// </summary>
    public class LongFileStream : FileStream
    {
        public LongFileStream(string path, FileMode mode, FileAccess access)
            : base(LongPath.ToLocal(path), mode, access)
        {
        }
    }
}
