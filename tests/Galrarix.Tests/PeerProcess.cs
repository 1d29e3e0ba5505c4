using System;
using System.Diagnostics;
using System.IO;

namespace Galrarix.Tests
{
    /// <summary>
    /// Runs Galrarix.Peer.exe (copied beside the tests) as a second process under mono.
    /// </summary>
    public sealed class PeerProcess : IDisposable
    {
        public Process Process { get; }

        public PeerProcess(params string[] args)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Galrarix.Peer.exe");
            Process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
        }

        /// <summary>The next line the peer prints, or null after 15 s.</summary>
        public string ReadLine()
        {
            var line = Process.StandardOutput.ReadLineAsync();
            return line.Wait(15000) ? line.Result : null;
        }

        public void Dispose()
        {
            if (!Process.HasExited) Process.Kill();
            Process.Dispose();
        }
    }
}
