/*
 * Starts a program with arguments, without the shell, and blocks until it exits.
 */
using System.Diagnostics;

namespace Tests
{
    public static class Shell
    {
        public static void Run(string file, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false }))
                p.WaitForExit();
        }
    }
}
