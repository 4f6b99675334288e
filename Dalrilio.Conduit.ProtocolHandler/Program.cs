using System;
using JALRAVIO.Logging;

namespace Dalrilio.Conduit.ProtocolHandler
{
    static class Program
    {
        /// <summary>
        /// Always returns 0, even with no arguments or a failed command. Failures show only in the
        /// log.
        /// </summary>
        static int Main(string[] args)
        {
            var log = new Log(typeof(ProtocolHandler));

            if (args.Length == 0)
            {
                log.Error("No arguments specified.");
                return 0;
            }

            // Extract Actual Command Line
            string rawCommand = args[0];

            if (args.Length > 1)
            {
                // The URL has been passed on the command line as multiple
                // arguments meaning that it had spaces in it and windows provides seperated multiple
                // arguments instead of a single combined one.
                //
                // Check to see if spaces were in the original string, and
                // re-combin the args to build the original string.
                // https://docs.microsoft.com/en-us/windows/win32/api/shellapi/ns-shellapi-shellexecuteinfow

                var index = 0;
                var expectedRawCommandLength = 0;
                foreach (var element in args)
                {
                    if (index == 0)
                    {
                        // First element is where part of the uri chunk is - its
                        // not the space but the first chunk.
                        expectedRawCommandLength += element.Length;
                    }
                    else
                    {
                        rawCommand = $"{rawCommand} {element}";

                        // Add 1 to allow for the space that split this string as a command
                        // line arg also.
                        expectedRawCommandLength += element.Length + 1;
                    }

                    ++index;
                }

                // A mismatch is only logged, and the joined string is still used.
                if (rawCommand.Length != expectedRawCommandLength)
                {
                    log.Error("Something went wrong parsing multiple arguments.");
                }
            }

            var caller = new ProtocolHandler(log);
            try
            {
                caller.Do(rawCommand);
            }
            catch (Exception e)
            {
                // Exceptions from Do already carry the request key. They are logged and swallowed
                // so the process still exits with 0.
                log.ErrorFormat("Failed to execute command, ex: {0}", e);
            }

            return 0;
        }
    }
}
