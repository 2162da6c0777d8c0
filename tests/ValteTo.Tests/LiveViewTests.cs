/*
 * Runs the app's live view against recorders started by the tests and, in one test, a cloud server
 * as well. Helpers start a recorder with a given number of cameras and a phone, then drive the UI
 * with printed commands. AddSite and OpenSite follow the user's path from a tile to a saved site
 * and its camera list. Each of their commands goes through Step, which first clears a
 * stream-failure dialog and, if the command fails, attaches the screens to the error. Tests read
 * frame counts and dialogs off the screen and check the DeviceManager's map of tiles; the last
 * test calls ChannelCollectionController's host helpers directly.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using AndroidHost;
using ValteTo.Droid.Android_Services;
using ValteTo.Stubs.Devices;
using Xunit;
using static ValteTo.Tests.StartTests;

namespace ValteTo.Tests
{
    [Collection("Phone")]
    public class LiveViewTests
    {
        /// <summary>
        /// Every recorder gets the admin/1234 account and cameras titled "Camera 1" up to "Camera
        /// n" on channels 1 to n. It is started before it is returned, and the caller must Stop it.
        /// </summary>
        internal static Recorder StartRecorder(int cameras)
        {
            var data = new RecorderData();
            data.Accounts.Add(new Account { User = "admin", Password = "1234" });
            for (int ch = 1; ch <= cameras; ch++)
                data.Cameras.Add(new Camera { Ch = ch, Title = "Camera " + ch });
            var recorder = new Recorder(data);
            recorder.Start();
            return recorder;
        }

        internal static Phone StartPhone()
        {
            // The phone is returned only once the tab bar is printed, so commands can start at
            // once.
            var phone = new Phone(typeof(Droid.MainActivity).Assembly, NewDataDir());
            WaitFor(phone, s => s.Contains("tabs:"));
            return phone;
        }

        // The user's way to a site: a tile's Add, the site list's plus, the form, Save.
        static void AddSite(Phone phone, Recorder recorder, string password, int port = 0)
        {
            // A port of 0 means the recorder's own port; any other value points the site somewhere
            // the test chooses.
            foreach (var command in new[] { "tap video 0", "tap Add", "tap plus_32.png", "type Name Lab", "type Address 127.0.0.1",
                "type Port " + (port == 0 ? recorder.Port : port), "type RTSP Port " + recorder.RtspPort, "type User admin", "type Password " + password, "tap Save" })
            {
                Step(phone, command);
                phone.Do("wait 300");
            }
        }

        // Commands name what the last printed screen shows, as the user reads it first.
        static void Step(Phone phone, string command)
        {
            // The screen before the command is kept so that a failure can show both it and the
            // screen after.
            string screen = phone.Screen();
            // A stream that the busy test machine lets stall ends with the app's notice; the user
            // closes it and goes on.
            if (screen.Contains("-- dialog:  / " + AppStringResources.Stream_cannot_connect) && !command.StartsWith("answer"))
            {
                phone.Do("answer OK");
                screen = phone.Screen();
            }
            try
            {
                phone.Do(command);
            }
            catch (InvalidOperationException e)
            {
                // Rethrows with both screens appended and the original exception kept as the inner
                // one.
                throw new InvalidOperationException(e.Message + "\n" + screen + phone.Screen(), e);
            }
        }

        /// <summary>
        /// Waits for each stage's text before the next tap and returns once the camera list shows
        /// Camera 1.
        /// </summary>
        static string OpenSite(Phone phone, int tile = 0, string site = "Lab")
        {
            WaitFor(phone, s => s.Contains("title: Live View"));
            Step(phone, "tap video " + tile);
            WaitFor(phone, s => s.Contains("button \"Add\""));
            Step(phone, "tap Add");
            WaitFor(phone, s => s.Contains(site));
            Step(phone, "pick " + site);
            return WaitFor(phone, s => s.Contains("Camera 1"));
        }

        static int Frames(string screen, int tile)
        {
            // For tile 0 and a screen line "video #0 playing 42 frames" this gives 42. The state
            // word can be any word, and -1 means the tile prints no frame count.
            var match = Regex.Match(screen, @"video #" + tile + @" \w+ (\d+) frames");
            return match.Success ? int.Parse(match.Groups[1].Value) : -1;
        }

        [Fact]
        public void PickedCamerasPlayInTheGridThroughATurnAndRemoveDisconnectAndUnselectAllTakeThemOff()
        {
            var recorder = StartRecorder(8);
            using (var phone = StartPhone())
            {
                AddSite(phone, recorder, "1234");
                OpenSite(phone);
                Step(phone, "pick Camera 1");
                string screen = WaitFor(phone, s => Frames(s, 0) > 0);
                Assert.True(Frames(screen, 0) > 0, screen);

                // Select All fills the free tiles after it and adds the pages they need.
                OpenSite(phone, 1);
                Step(phone, "tap Select All");
                screen = WaitFor(phone, s => Frames(s, 5) > 0);
                Assert.True(Frames(screen, 5) > 0, screen);
                // A two-page label shows that Select All needed a page beyond the first.
                Assert.Contains("label \"1 / 2\"", screen);

                // A turn and back lays the grid out again; its tiles play on.
                Step(phone, "rotate landscape");
                Step(phone, "rotate portrait");
                // Tile 0's frames must grow by more than 20 past the count before the turn,
                // showing that it kept playing.
                screen = WaitFor(phone, s => Frames(s, 0) > Frames(screen, 0) + 20);
                // Six tiles play on this page after the turn.
                Assert.Equal(6, Regex.Matches(screen, @"video #\d playing").Count);

                // The tile menu's view switch brings the tools of the new view; the arc button closes an open menu.
                Step(phone, "tap arcmenu_base.png");
                Step(phone, "tap video 1");
                Step(phone, "tap Single View");
                screen = WaitFor(phone, s => s.Contains("arcmenu_dome.png"));
                Assert.DoesNotContain("arcmenu_add.png", screen);
                Step(phone, "tap video 1");
                Step(phone, "tap arcmenu_base.png");
                // A single arc button means the tap closed the open menu rather than opening
                // another.
                Assert.Single(Regex.Matches(phone.Screen(), "arcmenu_base.png"));
                Step(phone, "tap video 1");
                Step(phone, "tap Multi View");

                Step(phone, "tap video 5");
                Step(phone, "tap Remove");
                // The manager's LiveViewInfoMap is keyed by tile index, and Remove takes tile 5
                // out of it.
                Assert.False(((App)Xamarin.Forms.Application.Current).DeviceManagerInstanse.LiveViewInfoMap.ContainsKey(5));
                // Disconnect takes the page's cameras off and stops their tiles.
                Step(phone, "tap arcmenu_base.png");
                Step(phone, "tap arcmenu_disconnect.png");
                Step(phone, "answer OK");
                screen = WaitFor(phone, s => !s.Contains("playing"));
                Assert.DoesNotContain("playing", screen);
                OpenSite(phone, 5);
                Step(phone, "tap Unselect All");
                // Unselect All from the camera list empties the map, leaving no tile bound to a
                // camera.
                Assert.Empty(((App)Xamarin.Forms.Application.Current).DeviceManagerInstanse.LiveViewInfoMap);
                Assert.Empty(phone.Crashes);
            }
            recorder.Stop();
        }

        [Fact]
        public void APickedCameraOfACloudSitePlaysThroughTheCloud()
        {
            var recorder = StartRecorder(1);
            // The cloud account lists the recorder by its port, and the recorder's RTSP port is
            // given to the cloud's entry for it.
            var cloud = new Cloud(Bookmarks.Account(recorder.Port));
            cloud.Data.Accounts[0].Nvrs[0].RtspPort = recorder.RtspPort;
            cloud.Start();
            // Points the app at the local cloud; it is set before StartPhone.
            Environment.SetEnvironmentVariable("VALTETO_CLOUD_SERVER", "127.0.0.1:" + cloud.Port);
            using (var phone = StartPhone())
            {
                // Names the cloud site, signs in to the account, and picks the recorder it lists.
                foreach (var command in new[] { "tap 1", "tap Add", "tap 2", "type Name Office", "type E-Mail me@example.com", "type Password pw", "tap Connect" })
                    Step(phone, command);
                WaitFor(phone, s => s.Contains("row \"Shop"));
                Step(phone, "pick Shop | 00:11:22:33:44:55");
                Step(phone, "tap 2");
                OpenSite(phone, site: "Office");
                Step(phone, "pick Camera 1");
                string screen = WaitFor(phone, s => Frames(s, 0) > 0);

                Assert.True(Frames(screen, 0) > 0, screen);
                // The tile's RTSP port is the cloud's rather than the recorder's, showing that the
                // stream goes through the cloud.
                Assert.Equal(cloud.Port, ((App)Xamarin.Forms.Application.Current).DeviceManagerInstanse.LiveViewInfoMap[0].Rtsp_Port);

                // A recorder the account no longer has is refused by the cloud.
                cloud.Data.Accounts[0].Nvrs.Clear();
                foreach (var command in new[] { "tap video 1", "tap Add", "pick Office" })
                    Step(phone, command);
                screen = WaitFor(phone, s => s.Contains("-- dialog"));
                Assert.Contains("-- dialog:  / " + AppStringResources.Login_Failed, screen);
                Assert.Empty(phone.Crashes);
            }
            cloud.Stop();
            recorder.Stop();
        }

        [Fact]
        public void ARefusedLoginShowsTheAccountErrorAndAClosedPortTheNetworkError()
        {
            var recorder = StartRecorder(1);
            using (var phone = StartPhone())
            {
                // Saving a site logs in to register it for push messages.
                AddSite(phone, recorder, "wrong");
                // A wrong password is reported while saving as an account error.
                string screen = WaitFor(phone, s => s.Contains("-- dialog"));
                Assert.Contains("-- dialog:  / " + AppStringResources.Account_Password_Error, screen);

                Step(phone, "answer OK");
                // Opening it logs in again, and the refusal sends the user back.
                foreach (var command in new[] { "tap video 0", "tap Add", "pick Lab" })
                    Step(phone, command);
                screen = WaitFor(phone, s => s.Contains("-- dialog"));
                // Opening the site makes a second refusal, which shows Login_Failed and returns
                // the user to the site chooser.
                Assert.Contains("-- dialog:  / " + AppStringResources.Login_Failed, screen);

                Step(phone, "answer OK");
                WaitFor(phone, s => s.Contains("title: < Choose site"));
                Step(phone, "back");
                // With the site on port 9 the login cannot connect, and the network error shows
                // instead of the account one.
                AddSite(phone, recorder, "1234", port: 9);
                screen = WaitFor(phone, s => s.Contains("-- dialog"));
                Assert.Contains("-- dialog:  / " + AppStringResources.Network_Connect_Error, screen);

                // A site on port 443 is asked without a lookup first; nothing listens there.
                Step(phone, "answer OK");
                AddSite(phone, recorder, "1234", port: 443);
                screen = WaitFor(phone, s => s.Contains("-- dialog"));
                Assert.Contains("-- dialog:  / " + AppStringResources.Network_Connect_Error, screen);
            }
            recorder.Stop();
        }

        [Fact]
        public void RtspHostsAreBracketedForIPv6AndOnlyDottedQuadsUpTo255AreIPv4()
        {
            // The controller is built directly, since these helpers need no phone.
            var controller = new ChannelCollectionController();

            // IPv6 literals are bracketed once, already bracketed ones stay as they are, and IPv4
            // stays bare.
            Assert.Equal("[fe80::1]", controller.fixedforipv6("fe80::1"));
            Assert.Equal("[fe80::1]", controller.fixedforipv6("[fe80::1]"));
            Assert.Equal("127.0.0.1", controller.fixedforipv6("127.0.0.1"));
            Assert.True(controller.JudgeIPv4Format("192.168.0.255"));
            // Each dotted part must be at most 255, and a string without dotted parts fails.
            Assert.False(controller.JudgeIPv4Format("192.168.0.256"));
            Assert.False(controller.JudgeIPv4Format("1a2b3c4"));
            // An IPv4 literal passes through the domain lookup unchanged.
            Assert.Equal("127.0.0.1", controller.getaddressfromdomain("127.0.0.1"));
        }
    }
}
