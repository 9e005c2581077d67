/*
 * Finds the build output of sibling projects and runs their programs as child processes with
 * standard output captured, for use by the test classes. The assembly attribute below turns off
 * parallel test execution for the whole test assembly.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    static class Built
    {
        // The build folder of a project of the same configuration as this test assembly.
        public static string Folder(string project)
        {
            // With a base directory such as root/tests/bin/Debug/net48/, the trailing slash is
            // trimmed so the DirectoryInfo is net48; four Parent steps reach root, and Parent.Name
            // is Debug, giving root/project/bin/Debug/net48.
            DirectoryInfo testFolder = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/'));
            return Path.Combine(testFolder.Parent.Parent.Parent.Parent.FullName, project, "bin", testFolder.Parent.Name, "net48");
        }

        public static Process Start(string fileName, string workingDirectory, params string[] args)
        {
            // Each argument is wrapped in double quotes with inner quotes escaped by a backslash,
            // so Generic - 8" is passed as "Generic - 8\"".
            ProcessStartInfo info = new ProcessStartInfo(fileName, string.Join(" ", Array.ConvertAll(args, arg => "\"" + arg.Replace("\"", "\\\"") + "\"")))
            {
                WorkingDirectory = workingDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            return Process.Start(info);
        }

        // Runs a built program under Mono and gives its standard output.
        public static string Run(string folder, string exe, params string[] args)
        {
            string[] monoArgs = new string[args.Length + 1];
            monoArgs[0] = Path.Combine(folder, exe);
            args.CopyTo(monoArgs, 1);
            using (Process process = Start("mono", folder, monoArgs))
            {
                // Standard output is read to its end before waiting, so the child never blocks on
                // a full output pipe while the test waits; the assert fails if the program is
                // still running after 120 seconds.
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(120000));
                return output;
            }
        }
    }
}
