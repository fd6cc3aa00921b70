using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the host (stubs/Host) as a player would: a new game process, with its own server stand-in and
// saved settings, driven by typed lines; returns what it printed.
public static class HostRun
{
    public static string Run(params string[] lines)
    {
        // One game at a time on this machine: the server stand-in listens on the config's fixed ports.
        using (FileStream hostLock = Lock(Path.Combine(Path.GetTempPath(), "game-host.lock")))
            return RunAlone(lines);
    }

    /// <summary>
    /// Takes the lock by opening the file with FileShare.None, so another run's open throws
    /// IOException until this stream is disposed. It retries every 50 ms; after 6000 failures,
    /// about five minutes, the filter lets the IOException through and the test fails.
    /// </summary>
    static FileStream Lock(string path)
    {
        for (int i = 0; ; i++)
        {
            try
            {
                return new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException) when (i < 6000)
            {
                System.Threading.Thread.Sleep(50);
            }
        }
    }

    static string RunAlone(string[] lines)
    {
        // A new directory name for every run, so no run sees settings saved by another; the host
        // is pointed at it through GAME_PERSISTENT_PATH.
        string settings = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            UseShellExecute = false,
        };
        start.Environment["GAME_PERSISTENT_PATH"] = settings;
        using (Process host = Process.Start(start))
        {
            // Both streams are drained from the start, before any input is written, so the host
            // cannot stall on a full output or error pipe while this side waits for it to end.
            System.Threading.Tasks.Task<string> output = host.StandardOutput.ReadToEndAsync();
            System.Threading.Tasks.Task<string> errors = host.StandardError.ReadToEndAsync();
            foreach (string line in lines)
                host.StandardInput.WriteLine(line);
            // Every script ends with "quit" and a closed input, so the host is told to stop
            // however the given lines end.
            host.StandardInput.WriteLine("quit");
            host.StandardInput.Close();
            // Two minutes for the whole script; a longer run fails the test here.
            Assert.True(host.WaitForExit(120000), "the host did not end");
            // Removed only after the host has exited, and only if the host created it.
            if (Directory.Exists(settings))
                Directory.Delete(settings, true);
            // The error text follows all of standard output rather than being interleaved with it.
            return output.Result + errors.Result;
        }
    }
}
