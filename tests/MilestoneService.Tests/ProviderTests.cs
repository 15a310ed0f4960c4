/*
 * Tests MilestoneProvider against the site described by site.xml in the output folder. xUnit
 * builds a new ProviderTests for each test, so every test starts with c1 logged in to recorder1
 * and c2 to recorder2:8080, with both connections' cameras fetched. Dispose logs both out again
 * because Site keeps its logged-in servers for the whole process. Tests that already logged out c1
 * rely on a second Logout returning false, not throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Site = VideoOS.Platform.SDK.Site;
using VideoOS.Platform.SDK.Proxy.Central;
using VPlusMilestoneImp;
using Xunit;

namespace MilestoneService.Tests
{
    public class ProviderTests : IDisposable
    {
        /// <summary>
        /// Camera IDs as listed in site.xml; Shared is reachable from both servers.
        /// </summary>
        const string FrontDoor = "00000000-0000-0000-0000-000000000001", Parking = "00000000-0000-0000-0000-000000000002",
            Shared = "00000000-0000-0000-0000-000000000003", Yard = "00000000-0000-0000-0000-000000000004";
        readonly MilestoneProvider provider = new MilestoneProvider();

        public ProviderTests()
        {
            // Site reads this variable, so it must be set before Initialize and Login.
            Environment.SetEnvironmentVariable("VIDEOOS_SITE", Path.Combine(ServiceTests.Bin, "site.xml"));
            provider.Initialize();
            Assert.True(provider.Login("c1", "recorder1", "admin", "secret", "local", "Basic"));
            // The address carries a port and the authentication name differs in case from c1's,
            // yet the login succeeds and recorder2's cameras come under c2.
            Assert.True(provider.Login("c2", "recorder2:8080", "operator", "pw2", "local", "negotiate"));
            provider.FetchCamerasFromServer("c1");
            provider.FetchCamerasFromServer("c2");
        }

        public void Dispose()
        {
            provider.Logout("c1");
            provider.Logout("c2");
        }

        [Fact]
        public void Cameras_are_listed_through_folders_and_a_shared_camera_stays_with_the_first_connection()
        {
            // Keys come in folder order, and Shared is kept only for c1, whose cameras were
            // fetched first.
            Assert.Equal(new[] { FrontDoor, Parking, Shared }, provider.ConnectionCameraNames["c1"].Keys);
            Assert.Equal(new[] { Yard }, provider.ConnectionCameraNames["c2"].Keys);
            Assert.Equal("Shared", provider.GetCameraName(Shared));
            // An unknown ID gives an empty name, not an exception.
            Assert.Equal("", provider.GetCameraName("unknown"));
        }

        [Fact]
        public void Logout_forgets_only_its_connection_and_fails_for_an_unknown_one()
        {
            // Logging out c1 must leave c2's names, presets, link state and device events working.
            Assert.True(provider.Logout("c1"));

            Assert.False(provider.ConnectionCameraNames.ContainsKey("c1"));
            Assert.Equal("", provider.GetCameraName(FrontDoor));
            Assert.Equal("Yard", provider.GetCameraName(Yard));
            Assert.True(provider.HasPresets(Yard));
            Assert.True(Linked(Yard));
            List<string> events = new List<string>();
            provider.CameraEvent += (sender, time, cameraID, status) => events.Add(cameraID + " " + status);
            // The report names the server without c2's port, and the handler added after c1's
            // logout still receives it, so c2's feed stays open.
            Site.ReportDeviceStatus("recorder2", Yard, Central.DeviceStatus.CameraNotResponding);
            Assert.Equal(new[] { Yard + " SIGNAL STOP" }, events);
            // The connection is already gone, so a second logout fails.
            Assert.False(provider.Logout("c1"));
        }

        [Fact]
        public void A_failed_login_can_be_retried_and_a_connection_logs_out_before_its_cameras_are_fetched()
        {
            Assert.True(provider.Logout("c1"));

            // The wrong password fails without keeping c1, so the next login with the same ID
            // succeeds.
            Assert.False(provider.Login("c1", "recorder1", "admin", "wrong", "local", "basic"));
            Assert.True(provider.Login("c1", "recorder1", "admin", "secret", "local", "basic"));
            // Logout succeeds even though FetchCamerasFromServer was never called after this
            // login.
            Assert.True(provider.Logout("c1"));
            Assert.True(provider.Login("c1", "recorder1", "admin", "secret", "local", "basic"));
        }

        [Fact]
        public void Presets_and_microphones_belong_to_their_camera()
        {
            Assert.True(provider.HasPresets(FrontDoor));
            // Preset names come back in site order, keyed by preset ID.
            Assert.Equal(new[] { "Home", "Gate" }, provider.GetCameraPresets(FrontDoor).Values);
            Assert.Equal(new Guid("00000000-0000-0000-0000-000000000102"), provider.GetPresetFQID(FrontDoor, "00000000-0000-0000-0000-000000000102").ObjectId);
            // An unknown preset ID gives null.
            Assert.Null(provider.GetPresetFQID(FrontDoor, "unknown"));
            Assert.False(provider.HasPresets(Parking));
            Assert.True(provider.HasMicrophone(FrontDoor));
            Assert.False(provider.HasMicrophone(Parking));
        }

        bool Linked(string cameraID)
        {
            // record starts true so the assertion proves GetCameraStatus overwrites it; it is
            // always expected false.
            bool record = true, linked = false;
            provider.GetCameraStatus(cameraID, ref record, ref linked);
            Assert.False(record);
            return linked;
        }

        [Fact]
        public void Status_is_seeded_at_login_and_follows_the_server_while_someone_listens()
        {
            // Link state is seeded at login: Front door starts linked, Parking does not.
            Assert.True(Linked(FrontDoor));
            Assert.False(Linked(Parking));
            Assert.False(Linked("unknown"));

            // With no CameraEvent handler the report changes nothing, so Front door stays linked.
            Site.ReportDeviceStatus("recorder1", FrontDoor, Central.DeviceStatus.CameraNotResponding);
            Assert.True(Linked(FrontDoor));

            List<string> events = new List<string>();
            provider.CameraEvent += (sender, time, cameraID, status) => events.Add(cameraID + " " + status);
            Site.ReportDeviceStatus("recorder1", FrontDoor, Central.DeviceStatus.CameraNotResponding);
            // Once a handler is attached, CameraNotResponding unlinks the camera and raises
            // "SIGNAL STOP"; UnitOK then links it again with "SIGNAL START".
            Assert.False(Linked(FrontDoor));
            Site.ReportDeviceStatus("recorder1", FrontDoor, Central.DeviceStatus.UnitOK);
            Assert.True(Linked(FrontDoor));
            Site.ReportDeviceStatus("recorder1", Parking, Central.DeviceStatus.MotionDetected);
            // MotionDetected links Parking but adds no event, so only the two Front door events
            // are recorded.
            Assert.True(Linked(Parking));

            Assert.Equal(new[] { FrontDoor + " SIGNAL STOP", FrontDoor + " SIGNAL START" }, events);
        }

        [Fact]
        public void Recording_commands_reach_the_camera_and_an_unknown_camera_throws()
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            // The commands are written to the console, so output is captured here and restored in
            // finally even when a call throws.
            Console.SetOut(output);
            try
            {
                provider.StartRecording(Yard);
                provider.StopRecording(FrontDoor);
            }
            finally
            {
                Console.SetOut(console);
            }

            // Each command goes to the server that owns the camera: Yard to recorder2, named
            // without its port, and Front door to recorder1.
            Assert.Equal("recorder2: Control.StartRecordingCommand to camera " + Yard + Environment.NewLine +
                "recorder1: Control.StopRecordingCommand to camera " + FrontDoor + Environment.NewLine, output.ToString());
            // Unlike GetCameraName, an unknown camera throws here.
            Assert.Throws<KeyNotFoundException>(() => provider.StartRecording("unknown"));
        }

        [Fact]
        public void Panels_are_given_for_known_cameras_and_closed_with_their_connection()
        {
            // Known cameras get a MileStonePL panel, an unknown one gets null.
            MileStonePL frontDoor = (MileStonePL)provider.GenerateVideoPanel(FrontDoor);
            MileStonePL yard = (MileStonePL)provider.GenerateVideoPanel(Yard);
            Assert.Null(provider.GenerateVideoPanel("unknown"));

            provider.Logout("c1");

            // Logging out c1 disposes only the panels of c1's cameras.
            Assert.True(frontDoor.IsDisposed);
            Assert.False(yard.IsDisposed);
        }
    }
}
