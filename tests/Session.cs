/*
 * Starts the exchange service as a local dotnet process and keeps one signed-in add-in session
 * that all tests share. Session's static constructor puts stubs/browser on PATH and moves the
 * working directory to a per-process temp folder. Main starts the service on first use, and
 * ProcessExit stops it. Connect signs in only when the add-in has no proxy or one pointing
 * elsewhere, scripting the dialog through SignIn. Open loads a plan from the example folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.MSProject.Application;
using MSProjectCore.WebServer;

namespace MSProjectCore.Tests
{
    /// <summary>
    /// The web-service stand-in, started on a free loopback port.
    /// </summary>
    internal sealed class Service : IDisposable
    {
        /// <summary>
        /// Owned by this instance and killed in Dispose if it is still running.
        /// </summary>
        private readonly Process process;

        public Service(string arguments = "")
        {
            // The port is chosen before start and passed with --urls, so Address is known up
            // front.
            int port = FreePort();
            Address = "http://127.0.0.1:" + port;
            string dll = Path.Combine(Session.Root, "stubs", "ExchangeService", "bin", "Debug", "net10.0", "ExchangeService.dll");
            process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls {Address} {arguments}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Output is redirected and read with an empty handler, so the pipe is drained and the
            // child never blocks writing to it.
            process.OutputDataReceived += (s, e) => { };
            process.BeginOutputReadLine();
            // Polls up to 300 times, 100 ms apart (about 30 seconds), and returns as soon as a TCP
            // connection succeeds.
            for (int i = 0; i < 300; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new Exception("The service stand-in did not start");
        }

        public string Address { get; }

        public static int FreePort()
        {
            // Binding to port 0 lets the system pick a free loopback port, which is read and then
            // released.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            if (!process.HasExited)
                process.Kill();
        }
    }

    /// <summary>
    /// One signed-in session with the stand-in for all tests, with the browser stand-in on PATH,
    /// as a user has it.
    /// </summary>
    internal static class Session
    {
        /// <summary>
        /// The folder holding MSProjectCore.sln, found by walking up from the test binaries.
        /// </summary>
        public static readonly string Root = FindRoot();

        private static Service main;

        static Session()
        {
            // Prepended so that signing in through the browser finds the script in stubs/browser
            // first.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(Root, "stubs", "browser") + ":" + Environment.GetEnvironmentVariable("PATH"));
            // Named by the process id, so settings.json and the exported files of one run stay
            // apart from other runs.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "msprojectcore-tests-" + Process.GetCurrentProcess().Id)).FullName;
            AppDomain.CurrentDomain.ProcessExit += (s, e) => main?.Dispose();
        }

        public static Service Main => main ?? (main = new Service());

        /// <summary>
        /// The proxy the add-in holds, or null.
        /// </summary>
        public static MSProjectExchange Proxy =>
            (MSProjectExchange)typeof(ServiceManager).GetProperty("service", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ServiceManager.Current);

        /// <summary>
        /// Makes sure the add-in is signed in to the main stand-in.
        /// </summary>
        public static MSProjectExchange Connect()
        {
            // A proxy for another address, left behind by tests that start their own service,
            // triggers a fresh sign-in.
            if (Proxy == null || !Proxy.Url.StartsWith(Main.Address))
            {
                ServiceManager.Current.CanceledConnect = true;
                Ui.Run(() => ServiceManager.Current.Service, SignIn(Main.Address));
            }
            return Proxy;
        }

        /// <summary>
        /// The user's part in the sign-in dialog: address, a free port, then "Войти через браузер".
        /// </summary>
        public static Step SignIn(string address, bool log = false, string port = null)
        {
            return Ui.Window("FormConnect", f =>
            {
                Ui.Get<TextBox>(f, "tbUrl").Text = address;
                // When no port is given, a free one is found at the moment the dialog is filled.
                Ui.Get<TextBox>(f, "tbPort").Text = port ?? Service.FreePort().ToString();
                Ui.Get<CheckBox>(f, "cbLog").Checked = log;
                Ui.Click(f, "btnSignInWithBrowser");
            });
        }

        public static Application Open(string plan)
        {
            Application app = new Application();
            app.FileOpen(Path.Combine(Root, "example", "plans", plan));
            return app;
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // The trailing '/' is trimmed so that GetDirectoryName returns the parent instead of
            // the same folder.
            while (!File.Exists(Path.Combine(dir, "MSProjectCore.sln")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }
    }
}
