using System.ComponentModel;
using System.Diagnostics;

namespace QuaraNo.Common.IO.Cli;

/// <summary>
/// Runs a command line program without a shell and waits for it, on System.Diagnostics.Process.
/// </summary>
public static class Process
{
    /// <summary>
    /// True only when the command started and exited with code 0; a command that cannot be started
    /// gives false.
    /// </summary>
    public static bool Execute(string command, string arguments)
    {
        try
        {
            using var process = System.Diagnostics.Process.Start(CreateStartInfo(command, arguments))!;
            process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return process.ExitCode == 0;
        }
        catch (Win32Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Gives the first line of standard output, or null when the command printed nothing or was
    /// still running after timeout milliseconds, in which case it is killed.
    /// </summary>
    public static string? ExecuteGetFirstLine(string command, string arguments, int timeout,
        Dictionary<string, string>? envVars)
    {
        var startInfo = CreateStartInfo(command, arguments);
        if (envVars != null)
        {
            foreach (var envVar in envVars)
            {
                startInfo.Environment[envVar.Key] = envVar.Value;
            }
        }

        using var process = System.Diagnostics.Process.Start(startInfo)!;
        var output = process.StandardOutput.ReadToEndAsync();
        if (!process.WaitForExit(timeout))
        {
            process.Kill(true);
            return null;
        }

        return new StringReader(output.Result).ReadLine();
    }

    private static ProcessStartInfo CreateStartInfo(string command, string arguments)
    {
        return new ProcessStartInfo(command, arguments)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
        };
    }
}
