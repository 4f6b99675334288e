/*
 * Starts a program from the test output folder under the mono runtime with stdout and stderr
 * redirected, optionally adding environment variables.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Program.Tests.Database
{
    /// <summary>
    /// Starts a program of the test output folder under mono.
    /// </summary>
    public static class Mono
    {
        public static Process Start(string program, string arguments, IDictionary<string, string> environment)
        {
            // The program path is quoted so a base directory with spaces stays one argument;
            // arguments are appended as given, so callers quote their own.
            var startInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program) + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // A null environment adds nothing, and the child keeps the environment copied from the
            // current process.
            foreach (var variable in environment ?? new Dictionary<string, string>())
            {
                startInfo.EnvironmentVariables[variable.Key] = variable.Value;
            }
            // The caller owns the returned Process and must read its redirected streams and
            // dispose it.
            return Process.Start(startInfo);
        }
    }
}
