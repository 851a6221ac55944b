/*
 * Gives the tests a running server and a way to run the app against it. One fixture picks a free
 * loopback port and starts the in-process server there, with the data file taken from the test
 * output folder, and xUnit shares that fixture across the app collection. Device launches the app
 * executable under mono, writes the newline-joined commands to its input and returns the printed
 * transcript, in which each command echo begins with "$ ". The sign-in helpers only prepend login
 * commands.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace b2bMobile.Tests
{
    /// <summary>The server stand-in, started in-process on a free port for all the tests.</summary>
    public class ServerFixture : IDisposable
    {
        public readonly string Address;
        public readonly Server.B2BServer Server;

        public ServerFixture()
        {
            // Binding to port 0 lets the operating system choose a free port; the probe is stopped
            // at once so the server can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Address = "http://127.0.0.1:" + port + "/";
            Server = new Server.B2BServer(Address, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json"));
            Server.Start();
        }

        public void Dispose() { Server.Stop(); }
    }

    /// <summary>
    /// Ties the collection name to the fixture, so xUnit builds one ServerFixture for all the tests
    /// in it and disposes it after the last one.
    /// </summary>
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<ServerFixture> { }

    /// <summary>Runs the app on the device, fed the commands, and gives what it printed.</summary>
    public static class Device
    {
        static Process Start(string address)
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Device.exe");
            // The executable path is quoted so that a folder name with spaces still parses as one
            // argument.
            return Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" --server " + address)
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true,
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory
            });
        }

        public static Output Run(ServerFixture server, params string[] commands)
        {
            using (var p = Start(server.Address))
            {
                // The trailing newline ends the last command, and closing the input tells the app
                // that no more commands follow, so it can exit.
                p.StandardInput.Write(string.Join("\n", commands) + "\n");
                p.StandardInput.Close();
                // Output is read to the end before waiting for exit, so the app never blocks on a
                // full output pipe.
                var text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return new Output(text, p.ExitCode);
            }
        }

        /// <summary>Runs the app on a server of its own that goes down once the commands before the cut have run: after it the network fails.</summary>
        public static Output RunCutOff(string[] before, params string[] after)
        {
            // A private server is used so that stopping it leaves the shared fixture running for
            // the other tests.
            var own = new ServerFixture();
            using (var p = Start(own.Address))
            {
                var text = new StringBuilder();
                // A show command is appended as a marker; reading stops at its echo, which means
                // every before command has been processed.
                p.StandardInput.Write(string.Join("\n", before.Concat(new[] { "show" })) + "\n");
                p.StandardInput.Flush();
                string line;
                while ((line = p.StandardOutput.ReadLine()) != null && line != "$ show") text.Append(line).Append('\n');
                // The server is stopped only now, so every later request fails while the earlier
                // ones could succeed.
                own.Dispose();
                // The marker line is kept in the transcript; if the output ended early, the null
                // line adds only a newline.
                text.Append(line).Append('\n');
                p.StandardInput.Write(string.Join("\n", after) + "\n");
                p.StandardInput.Close();
                text.Append(p.StandardOutput.ReadToEnd());
                p.WaitForExit();
                return new Output(text.ToString(), p.ExitCode);
            }
        }

        public static string[] SignedInAs(string agentId, string password, params string[] commands)
        {
            return new[] { "type txtAgntLogin_Username " + agentId, "type txtAgntLogin_Password " + password, "tap btnAgntLogin_login" }.Concat(commands).ToArray();
        }

        /// <summary>
        /// The default sign-in is built once, and Concat with ToArray makes new arrays, so callers
        /// never change it.
        /// </summary>
        public static readonly string[] SignIn = SignedInAs("AG1001", "demo@123");

        public static string[] SignedIn(params string[] commands) { return SignIn.Concat(commands).ToArray(); }
    }

    public class Output
    {
        public readonly string Text;
        public readonly int ExitCode;
        public Output(string text, int exitCode) { Text = text; ExitCode = exitCode; }

        /// <summary>The screen printed after the last command.</summary>
        public string Last { get { var i = Text.LastIndexOf("\n$ "); return i < 0 ? Text : Text.Substring(i + 1); } }

        public override string ToString() { return Text; }
    }
}
