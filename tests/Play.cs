/*
 * Drives the built game as a child process. Each Run starts it on a data folder, writes the given
 * commands and a closing quit to its standard input, and returns everything it printed. Saved
 * state carries over only between runs that share a folder. After cuts the output at a command's
 * echo.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>
/// Runs the game's start as a player does: a new process fed commands on standard input.
/// </summary>
static class Play
{
    public static readonly string Root = FindRoot();

    /// <summary>
    /// The caller file path is this source file, so going two directories up gives the folder above
    /// tests, which becomes the working directory.
    /// </summary>
    static string FindRoot([System.Runtime.CompilerServices.CallerFilePath] string source = "")
    {
        return Path.GetDirectoryName(Path.GetDirectoryName(source));
    }

    public static string NewData()
    {
        string dir = Path.Combine(Path.GetTempPath(), "cat-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static string Run(string data, params string[] commands)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet");
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "VirtualCat.dll"));
        info.ArgumentList.Add("--data");
        info.ArgumentList.Add(data);
        info.WorkingDirectory = Root;
        info.RedirectStandardInput = true;
        info.RedirectStandardOutput = true;
        info.RedirectStandardError = true;
        info.StandardOutputEncoding = System.Text.Encoding.UTF8;
        info.StandardInputEncoding = new System.Text.UTF8Encoding(false);
        using (Process p = Process.Start(info))
        {
            // Standard error is drained in the background before any input is written, so a full
            // error pipe cannot block the child while output is read.
            var err = p.StandardError.ReadToEndAsync();
            foreach (string c in commands)
            {
                p.StandardInput.WriteLine(c);
            }
            p.StandardInput.WriteLine("quit");
            // Closing input after quit ends the stream, so ReadToEnd returns once the child exits.
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.True(p.ExitCode == 0, output + err.Result);
            return output;
        }
    }

    /// <summary>A new data folder with a cat made on the creation screen.</summary>
    public static string NewCat()
    {
        string data = NewData();
        Run(data, "wait 8", "type InputName Mimi", "click CreatCalsaDexBtn", "wait 3");
        return data;
    }

    /// <summary>The part of the output after the last echo of that command.</summary>
    public static string After(string output, string command)
    {
        int at = output.LastIndexOf("> " + command);
        Assert.True(at >= 0, output);
        return output.Substring(at);
    }
}
