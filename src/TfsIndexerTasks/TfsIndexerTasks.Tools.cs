using System;
using System.Diagnostics;
using System.IO;

namespace TfsIndexerTasks
{
    public partial class TfsIndex
    {
        /// <summary>
        /// Resolves a path such as dbgtools\pdbstr.exe against the folder of this task's assembly.
        /// </summary>
        internal string relativePath(string path)
        {
            string folder = Path.GetDirectoryName(typeof(TfsIndex).Assembly.Location);
            return Path.Combine(folder, path.Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// Runs the tool as executeRead does, and waits for it to end.
        /// </summary>
        internal void execute(string fileName, string arguments)
        {
            ProcessStartInfo startinfo = new ProcessStartInfo(fileName, arguments);
            startinfo.UseShellExecute = false;
            startinfo.CreateNoWindow = true;
            using (Process process = Process.Start(startinfo))
            {
                process.WaitForExit();
            }
        }
    }
}
