using log4net.Layout;
using System.IO;

namespace JALRAVIO.CentralizedLogging.Log4netExtensions
{
    /// <summary>
    /// Single Line Log Layout
    /// </summary>
    public class SingleLinePatternLayout : PatternLayout
    {

        /// <summary>
        /// Format Output to Single Line
        /// </summary>
        public override void Format(TextWriter writer, log4net.Core.LoggingEvent loggingEvent)
        {
            // Formats into a buffer first so the whole event can be flattened before it reaches
            // the real writer.
            StringWriter strWriter = new StringWriter();
            base.Format(strWriter, loggingEvent);
            string formattedMessage = MultiLinesToSingleLine(strWriter.ToString());
            // The only line terminator for the event is written here.
            writer.WriteLine(formattedMessage);
        }

        /// <summary>
        /// Converts a Message with multiple lines to a single line message
        /// </summary>
        private static string MultiLinesToSingleLine(string oriMessage)
        {
            if (oriMessage == null) throw new System.ArgumentNullException("oriMessage must be provided.", "oriMessage");
            StringReader reader = new StringReader(oriMessage);
            string result = string.Empty;
            while (true)
            {
                string line = reader.ReadLine();
                if (line == null) break;
                // Blank lines are dropped, so the pattern's trailing newline adds no separator at
                // the end.
                if (line.Length == 0) continue;
                // Joins with a literal backslash and n, two characters rather than a line break,
                // so every event stays on one physical line.
                if (result.Length > 0) result += @"\n";
                result += line;
            }

            return result;
        }
    }
}
