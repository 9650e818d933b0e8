/*
 * Checks that StartManager.exe launches the console found through the install folder in the
 * registry. A tiny program named ServerInspector.exe is compiled into that folder's bin; it only
 * writes a marker file. StartManager must exit with code 0 within 30 seconds, and the marker must
 * then appear.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.CSharp;
using Xunit;

namespace ServerInspector.Tests
{
    public class StartManagerTests
    {
        [Fact]
        public void StartsTheConsoleOfTheInstallFolder()
        {
            string data = TestEnvironment.NewDataFolder();
            string app = Path.Combine(data, "app");
            Directory.CreateDirectory(Path.Combine(app, "bin"));
            string marker = Path.Combine(app, "started.txt");
            CompilerParameters options = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(app, "bin", "ServerInspector.exe") };
            CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                "class P { static void Main() { System.IO.File.WriteAllText(@\"" + marker + "\", \"started\"); } }");
            Assert.Empty(compiled.Errors);
            TestEnvironment.SetAppPath(app);

            Process manager = TestEnvironment.StartProgram("StartManager.exe", "");
            Assert.True(manager.WaitForExit(30000));
            Assert.Equal(0, manager.ExitCode);
            // The marker may be written after the manager has exited, so it is polled up to 100
            // times at 200 ms, about 20 seconds.
            for (int i = 0; i < 100 && !File.Exists(marker); i++)
                Thread.Sleep(200);
            Assert.True(File.Exists(marker));
        }
    }
}
