/*
 * Tests the tray program's form by calling its private handlers by reflection and reading its
 * private menu item and NotifyIcon. Install builds each test's setting: a data folder with one
 * server and one check, a status file, and an install folder whose bin holds two small compiled
 * programs. Through SetStatus a test can then change the check's status between timer ticks. The
 * console program leaves lines in console.txt and the engine program leaves its process id in
 * engine.pid, so the tests can see what the tray started. The last test runs TrayIcon.exe itself
 * and watches its debug.log.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using TrayIcon;
using Xunit;

namespace ServerInspector.Tests
{
    using frmMain = TrayIcon.frmMain;

    /// <summary>
    /// The tray icon's jobs through frmMain's own handlers (needs a display: the tests run under
    /// xvfb-run), and the tray program itself. The load handler is only run in TrayIcon.exe: the
    /// Task Scheduler object it fails to make would end this test process from its finalizer.
    /// </summary>
    public class TrayIconTests
    {
        /// <summary>
        /// The single check's section name, shared by Ressources.ini and the status file so that
        /// the status written by SetStatus belongs to that check.
        /// </summary>
        private const string CheckId = "22222222-2222-2222-2222-222222222222";

        /// <summary>
        /// A data folder with one server (127.0.0.1) and one check, and an install folder whose
        /// bin holds a console that appends a line to console.txt and an engine that writes its
        /// process id to engine.pid and sleeps. Returns the install folder.
        /// </summary>
        private static string Install(string language, string status)
        {
            string data = TestEnvironment.NewDataFolder();
            // Logging=1 is set, and the last test looks for the tray's entry in debug.log.
            File.WriteAllText(Path.Combine(data, "config", "ServerInspector.ini"), "[General]\nLanguage=" + language + "\nLogging=1\n");
            File.WriteAllText(Path.Combine(data, "config", "Servers.ini"), "[11111111-1111-1111-1111-111111111111]\nHost=127.0.0.1\n");
            // The check's ServerId names the server section written just above, which ties the
            // check to 127.0.0.1.
            File.WriteAllText(Path.Combine(data, "config", "Ressources.ini"), "[" + CheckId + "]\nServerId=11111111-1111-1111-1111-111111111111\nName=disk\n");
            SetStatus(status);
            string app = Path.Combine(data, "app");
            Directory.CreateDirectory(Path.Combine(app, "bin"));
            // The console appends one line on each launch, so the number of lines counts the
            // launches.
            Compile(Path.Combine(app, "bin", "ServerInspector.exe"), "System.IO.File.AppendAllText(@\"" + Path.Combine(app, "console.txt") + "\", \"started\\n\");");
            // The engine writes its process id and then sleeps ten minutes, so it stays running
            // until a test stops or kills it.
            Compile(Path.Combine(app, "bin", "SIMonitor.exe"), "System.IO.File.WriteAllText(@\"" + Path.Combine(app, "engine.pid") + "\", System.Diagnostics.Process.GetCurrentProcess().Id.ToString()); System.Threading.Thread.Sleep(600000);");
            TestEnvironment.SetAppPath(app);
            return app;
        }

        private static void Compile(string exe, string main)
        {
            // Builds an executable that references only System.dll, and fails the test if the
            // source does not compile.
            CompilerParameters options = new CompilerParameters(new[] { "System.dll" }, exe) { GenerateExecutable = true };
            Assert.Empty(new CSharpCodeProvider().CompileAssemblyFromSource(options, "class P { static void Main() { " + main + " } }").Errors);
        }

        private static void SetStatus(string status)
        {
            // Replaces the whole status file with one section for the check, holding the given
            // status.
            File.WriteAllText(SICore.getStatusConfigFile(), "[" + CheckId + "]\nStatus=" + status + "\n");
        }

        private static T Member<T>(frmMain form, string name)
        {
            // Reads a private instance field; an unknown name makes GetField return null, so the
            // call fails with a null reference.
            return (T)typeof(frmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Call(frmMain form, string handler)
        {
            // Handlers are called with the form as sender and empty event arguments, matching the
            // usual (object, EventArgs) signature.
            typeof(frmMain).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });
        }

        private static void AssertState(frmMain form, string menu, string tooltip, string icon)
        {
            Assert.Equal(menu, Member<ToolStripMenuItem>(form, "startMonitroingToolStripMenuItem").Text);
            NotifyIcon notifyIcon = Member<NotifyIcon>(form, "notifyIcon");
            Assert.Equal(tooltip, notifyIcon.Text);
            Icon expected = new Icon(typeof(frmMain).Assembly.GetManifestResourceStream("TrayIcon." + icon));
            // Icons are compared by the colour of one pixel at (8, 8) of their bitmaps, taken from
            // the expected icon in the assembly's resources.
            Assert.Equal(expected.ToBitmap().GetPixel(8, 8).ToArgb(), notifyIcon.Icon.ToBitmap().GetPixel(8, 8).ToArgb());
        }

        private static int WaitForEngine(string app)
        {
            string pid = Path.Combine(app, "engine.pid");
            // Polls for up to about 20 seconds. The extra 200 ms after the file appears gives the
            // engine time to finish writing the id before it is parsed.
            for (int i = 0; i < 100 && !File.Exists(pid); i++)
                Thread.Sleep(200);
            Thread.Sleep(200);
            return int.Parse(File.ReadAllText(pid));
        }

        [Fact]
        public void MenuAndTooltipFollowTheConfiguredLanguage()
        {
            Install("Deutsch", "OK");
            using (frmMain form = new frmMain())
            {
                // The tick is called directly instead of waiting for the timer. With language
                // "Deutsch", the menu and tooltip come out in German.
                Call(form, "timer_Tick");
                AssertState(form, "Monitoring starten", "Monitoring angehalten", "tray_ok_stopped.ico");
            }
        }

        [Fact]
        public void OpensTheConsoleFromTheMenuAndByDoubleClick()
        {
            string console = Path.Combine(Install("English", "OK"), "console.txt");
            using (frmMain form = new frmMain())
            {
                Call(form, "configureToolStripMenuItem_Click");
                // The first launch is awaited before the double-click, so the second line can only
                // come from the second launch.
                for (int i = 0; i < 100 && !File.Exists(console); i++)
                    Thread.Sleep(200);
                Call(form, "notifyIcon_DoubleClick");
                for (int i = 0; i < 100 && File.ReadAllLines(console).Length < 2; i++)
                    Thread.Sleep(200);
                Assert.Equal(2, File.ReadAllLines(console).Length);
            }
        }

        [Fact]
        public void ClosingDisposesTheFormAndTakesTheIconAway()
        {
            Install("English", "OK");
            frmMain form = new frmMain();
            Call(form, "timer_Tick");
            NotifyIcon notifyIcon = Member<NotifyIcon>(form, "notifyIcon");
            Assert.NotNull(notifyIcon.Icon);

            // Closing disposes the form and clears the icon that the earlier tick set.
            Call(form, "ClosetoolStripMenuItem_Click");

            Assert.True(form.IsDisposed);
            Assert.Null(notifyIcon.Icon);
        }

        [Fact]
        public void TimerShowsTheEngineStateAndFailedChecks()
        {
            string app = Install("English", "OK");
            Process engine = null;
            using (frmMain form = new frmMain())
            {
                try
                {
                    Call(form, "timer_Tick");
                    AssertState(form, "Start monitoring", "Monitoring stopped", "tray_ok_stopped.ico");

                    // The engine is started by the test itself, not through the menu, and the next
                    // tick still reports monitoring as started.
                    engine = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(app, "bin", "SIMonitor.exe") + "\"") { UseShellExecute = false });
                    WaitForEngine(app);
                    // A check in "Maintenance" still shows the ok icon, while "Error" below
                    // switches to the failed icon.
                    SetStatus("Maintenance");
                    Call(form, "timer_Tick");
                    AssertState(form, "Stop monitoring", "Monitoring started", "tray_ok_started.ico");

                    SetStatus("Error");
                    Call(form, "timer_Tick");
                    AssertState(form, "Stop monitoring", "Monitoring started", "tray_failed_stopped.ico");
                }
                finally
                {
                    if (engine != null && !engine.HasExited)
                        engine.Kill();
                }
            }
        }

        [Fact]
        public void StartsAndStopsTheEngineFromTheMenu()
        {
            string app = Install("English", "OK");
            using (frmMain form = new frmMain())
            {
                Process engine = null;
                try
                {
                    // The first click starts the engine from the install folder, and its process
                    // id is taken from engine.pid. The second click stops that engine within ten
                    // seconds and turns the menu text back.
                    Call(form, "startMonitroingToolStripMenuItem_Click");
                    engine = Process.GetProcessById(WaitForEngine(app));
                    Assert.Equal("Stop monitoring", Member<ToolStripMenuItem>(form, "startMonitroingToolStripMenuItem").Text);

                    Call(form, "startMonitroingToolStripMenuItem_Click");
                    Assert.True(engine.WaitForExit(10000));
                    Assert.Equal("Start monitoring", Member<ToolStripMenuItem>(form, "startMonitroingToolStripMenuItem").Text);
                }
                finally
                {
                    if (engine != null && !engine.HasExited)
                        engine.Kill();
                }
            }
        }

        [Fact]
        public void TrayRunsOnWhenTheLogonTaskCannotBeMade()
        {
            Install("English", "OK");
            // The path is joined without a separator, so it relies on the data directory from
            // SICore ending with one.
            string log = SICore.GetLocalApplicationDataDirectory() + "debug.log";
            // A small nursery collects the scheduler object that failed to build at once, so its
            // finalizer runs while the tray is up.
            Environment.SetEnvironmentVariable("MONO_GC_PARAMS", "nursery-size=64k");
            // The variable is set only while the tray starts, so the tray inherits it while later
            // programs do not.
            Process tray = TestEnvironment.StartProgram("TrayIcon.exe", "");
            Environment.SetEnvironmentVariable("MONO_GC_PARAMS", null);
            try
            {
                // Waits up to about 30 seconds for the tray to log its scheduled-task step or to
                // exit. The five seconds after that leave time for the finalizer to run while the
                // tray must stay up.
                for (int i = 0; i < 150 && !tray.HasExited && !(File.Exists(log) && File.ReadAllText(log).Contains("Tray - CreateScheduledTask")); i++)
                    Thread.Sleep(200);
                Thread.Sleep(5000);
                // If the tray has ended, its error output becomes the failure message.
                Assert.False(tray.HasExited, tray.HasExited ? tray.StandardError.ReadToEnd() : "");
                Assert.Contains("Tray - CreateScheduledTask", File.ReadAllText(log));
            }
            finally
            {
                if (!tray.HasExited)
                    tray.Kill();
            }
        }
    }
}
