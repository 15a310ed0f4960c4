/*
 * Runs MilestoneService.exe and a csharp script as separate processes under mono. Each process
 * runs in the output folder with VIDEOOS_SITE pointing at the tests' site.xml. The tests then
 * check the console output and, for the service, the camera XML it exports.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

// The stand-in server's state is shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MilestoneService.Tests
{
    public class ServiceTests
    {
        /// <summary>
        /// The output folder holding the programs and site.xml; ProviderTests uses it too.
        /// </summary>
        internal static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Every export uses these switches; each test appends its own password and connection ID.
        /// </summary>
        const string Switches = "/ip recorder1 /user admin /domain local /provider milestone /authentication basic /ListCameras cameras-test.xml";

        /// <summary>Runs a program from the output folder, as its users do, against the tests' site.</summary>
        internal static string Run(string program, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(program, arguments)
            {
                WorkingDirectory = Bin,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            start.EnvironmentVariables["VIDEOOS_SITE"] = Path.Combine(Bin, "site.xml");
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                // Closing standard input gives the program end of input at once instead of leaving
                // it waiting for a keypress.
                process.StandardInput.Close();
                // Reading all output before WaitForExit keeps a full output pipe from blocking the
                // child while the test waits for it.
                string output = process.StandardOutput.ReadToEnd();
                // A program still running after 60 seconds fails the test.
                Assert.True(process.WaitForExit(60000));
                return output;
            }
        }

        static XElement Export(string moreSwitches, out string output)
        {
            string file = Path.Combine(Bin, "cameras-test.xml");
            // Deleting the old export means a file left by an earlier run cannot pass as this
            // run's; Export returns null when the program writes none.
            File.Delete(file);
            output = Run("mono", "MilestoneService.exe " + Switches + " " + moreSwitches);
            return File.Exists(file) ? XDocument.Load(file).Root : null;
        }

        [Fact]
        public void Exports_the_cameras_and_their_presets()
        {
            string output;
            XElement data = Export("/password secret /connectionid c1", out output);

            Assert.Equal(new[] { "00000000-0000-0000-0000-000000000001:Front door", "00000000-0000-0000-0000-000000000002:Parking", "00000000-0000-0000-0000-000000000003:Shared" },
                data.Elements("Camera").Select(c => c.Attribute("ID").Value + ":" + c.Attribute("Name").Value));
            Assert.Equal(new[] { "00000000-0000-0000-0000-000000000101:Home", "00000000-0000-0000-0000-000000000102:Gate" },
                data.Elements("Camera").First().Elements("Preset").Select(p => p.Attribute("ID").Value + ":" + p.Attribute("Name").Value));
            // Parking has no presets, so its Camera element has no children.
            Assert.Empty(data.Elements("Camera").ElementAt(1).Elements());
        }

        [Fact]
        public void A_missing_switch_or_a_failed_login_writes_no_file()
        {
            string output;
            // Without /connectionid the program reports the missing switch and writes no file.
            Assert.Null(Export("/password secret", out output));
            Assert.Contains("Missing parameter:connectionid", output);

            // A wrong password makes the login fail, so no file is written.
            Assert.Null(Export("/password wrong /connectionid c1", out output));
            Assert.Contains("Failed to connected to recorder1", output);
        }

        [Fact]
        public void Debugger_writes_the_formatted_text_and_swallows_a_bad_format()
        {
            string script = Path.Combine(Bin, "debugger-test.cs");
            // The first call's format asks for argument 1 with only argument 0 given, so it must
            // fail silently; only the second line may be printed.
            File.WriteAllText(script, "DebuggerSupport.Debugger.OutputDebugStringVarArg(\"bad {1}\", 1);\n" +
                "DebuggerSupport.Debugger.OutputDebugStringVarArg(\"camera {0} is {1}\", \"c1\", \"linked\");\n");

            string output = Run("csharp", "-r:DebuggerSupport.dll " + script);

            // Trim drops the trailing newline, so the output must be exactly the one formatted
            // line.
            Assert.Equal("camera c1 is linked", output.Trim());
        }
    }
}
