/*
 * Runs the program's scenes for the tests and starts a node game server for them when needed.
 * Game.Start sends all console output into a shared StringWriter, registers the scenes with a
 * server URL and starts one scene. After that, Frames and Until advance it with an input line held
 * for every frame. Server takes a free loopback port, runs server.js under node on it and gathers
 * the server's output lines into a log that tests search for packets. Test parallelization is
 * turned off for the assembly, since Output, the console and the program's statics are shared by
 * every test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes frame by frame, as the example does, and keeps what they print.
/// </summary>
public static class Game
{
    /// <summary>
    /// Holds everything printed since the last Start. Tests read it through Printed and may clear
    /// its buffer.
    /// </summary>
    public static StringWriter Output;

    /// <summary>
    /// The default URL is the one LoginWithoutServerLogsTheErrorAndStays expects in its "could not
    /// connect" error, so Login scenes started without a Server fail to connect.
    /// </summary>
    public static void Start(string scene, string serverUrl = "http://127.0.0.1:9")
    {
        Output = new StringWriter();
        // Synchronized serializes writes, so lines printed from more than one thread are each
        // stored whole in Output.
        Console.SetOut(TextWriter.Synchronized(Output));
        Scenes.Register(serverUrl);
        Program.Start(scene);
    }

    /// <summary>
    /// Every frame gets the same input line, so a key named in it counts as held for all count
    /// frames.
    /// </summary>
    public static void Frames(int count, string line = "")
    {
        for (int i = 0; i < count; i++)
        {
            Program.Play(line);
        }
    }

    /// <summary>
    /// Plays real-time frames until the condition holds, for at most about ten seconds.
    /// </summary>
    public static bool Until(Func<bool> condition, string line = "")
    {
        // The condition is checked before each frame and again after the loop. The result is true
        // as soon as it holds and false after 200 frames without it.
        for (int i = 0; i < 200 && !condition(); i++)
        {
            Program.Play(line);
            // Sleeping one frame's length between frames gives network replies, which arrive in
            // real time, a chance to land.
            Thread.Sleep((int)(Program.FrameTime * 1000));
        }
        return condition();
    }

    public static string Printed
    {
        get { return Output.ToString(); }
    }
}

/// <summary>
/// The game server stand-in on a free port of 127.0.0.1, printing every packet it decodes.
/// </summary>
public sealed class Server : IDisposable
{
    readonly Process process;
    readonly StringBuilder log = new StringBuilder();
    public readonly string Url;

    public Server()
    {
        // Binding port 0 lets the system choose a free port, which is then released so node can
        // bind it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Url = "http://127.0.0.1:" + port;
        string root = AppContext.BaseDirectory;
        // Walks up from the test output folder, one parent at a time, to the folder holding
        // stubs/server/server.js.
        while (!File.Exists(Path.Combine(root, "stubs", "server", "server.js")))
        {
            root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
        }
        var start = new ProcessStartInfo("node", Path.Combine(root, "stubs", "server", "server.js"))
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        start.Environment["PORT"] = port.ToString();
        // This DEBUG value makes node's debug module print socket.io-parser's packet logging.
        // Tests match these lines, for example ["LoadedLevel"].
        start.Environment["DEBUG"] = "socket.io-parser";
        process = Process.Start(start);
        process.OutputDataReceived += (sender, e) => Append(e.Data);
        process.ErrorDataReceived += (sender, e) => Append(e.Data);
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        // Waits at most 100 × 50 ms, about 5 s, for the server's "listening" line, and goes on
        // even if it never appears.
        for (int i = 0; i < 100 && !Log.Contains("listening"); i++)
        {
            Thread.Sleep(50);
        }
    }

    void Append(string line)
    {
        // Output and error lines come in on other threads, so appends and reads of log share this
        // lock.
        lock (log)
        {
            log.AppendLine(line);
        }
    }

    public string Log
    {
        get
        {
            lock (log)
            {
                return log.ToString();
            }
        }
    }

    public void Dispose()
    {
        // Host is reset here, before node is killed, so each test that disposes its Server ends
        // with Host reset.
        Host.Reset();
        process.Kill();
        process.WaitForExit();
    }
}
