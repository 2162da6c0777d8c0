using System;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using AndroidHost;
using ValteTo.Constants;
using ValteTo.Models;
using ValteTo.Stubs.Devices;
using Xamarin.Forms;
using Xunit;
using static ValteTo.Tests.StartTests;
using PTZDomeAction = ValteTo.Constants.UIConstant.PTZDomeAction;

namespace ValteTo.Tests
{
    [Collection("Phone")]
    public class DomeTests
    {
        // Waits until the recorder has count commands, then returns them.
        static PtzCommand[] Commands(Recorder recorder, int count)
        {
            var clock = Stopwatch.StartNew();
            while (recorder.PtzCommands.Count < count && clock.Elapsed < TimeSpan.FromSeconds(10))
                System.Threading.Thread.Sleep(50);
            return recorder.PtzCommands.ToArray();
        }

        static void OnMain(Action action) => Device.InvokeOnMainThreadAsync(action).Wait();

        [Fact]
        public void ADomeTileIsZoomedFocusedAndMovedByItsPanel()
        {
            var recorder = LiveViewTests.StartRecorder(2);
            using (var phone = LiveViewTests.StartPhone())
            {
                // The user adds the site, puts its camera 2 on the first tile and opens the dome panel of its single view.
                foreach (var command in new[] { "tap video 0", "tap Add", "tap plus_32.png", "type Name Lab", "type Address 127.0.0.1",
                    "type Port " + recorder.Port, "type RTSP Port " + recorder.RtspPort, "type User admin", "type Password 1234", "tap Save",
                    "tap video 0", "tap Add", "pick Lab", "pick Camera 2", "tap video 0", "tap Single View", "tap arcmenu_base.png", "tap arcmenu_dome.png" })
                {
                    var target = command.Split(' ', 3)[1];
                    WaitFor(phone, s => s.Contains(target == "video" ? "video #0" : target));
                    phone.Do(command);
                }
                string screen = WaitFor(phone, s => s.Contains("JoystickControl"));

                // A tap zooms in and stops the zoom; a long press focuses until released.
                phone.Do("tap dome_zoomin_up.png");
                Commands(recorder, 2);
                phone.Do("long dome_autofocus.png 700");
                Commands(recorder, 4);

                // The joystick pushed right to its edge and let go.
                var size = Regex.Match(screen, @"JoystickControl (\d+)x(\d+)");
                int w = int.Parse(size.Groups[1].Value), h = int.Parse(size.Groups[2].Value);
                phone.Do($"drag JoystickControl {w / 2} {h / 2} {w / 2 + Math.Min(w, h)} {h / 2}");
                Commands(recorder, 6);
                System.Threading.Thread.Sleep(500);
                var sent = recorder.PtzCommands.ToArray();

                Assert.Equal(new[]
                {
                    new PtzCommand("zoom", 2, 0, 0, 100), new PtzCommand("zoom", 2, 0, 0, 0),
                    new PtzCommand("autofocus", 2, 0, 0, 0), new PtzCommand("move", 2, 0, 0, 0),
                }, sent.Take(4));
                // Positions that come while a move is on its way are dropped, so how many moves
                // arrive depends on the timing; each goes right, and the last command stops.
                var moves = sent.Skip(4).ToArray();
                Assert.Contains(moves, m => m.Kind == "move" && m.Ch == 2 && m.XSpeed > 0 && m.YSpeed == 0);
                Assert.All(moves, m => Assert.True(m.Kind == "move" && m.Ch == 2 && m.XSpeed >= 0 && m.YSpeed == 0, m.ToString()));
                Assert.Equal(new PtzCommand("move", 2, 0, 0, 0), moves.Last());
                Assert.Empty(phone.Crashes);
            }
            recorder.Stop();
        }

        [Fact]
        public void EachDomeActionSendsItsCommandAndSpeedsTheFirstAfterFetchingASession()
        {
            var recorder = LiveViewTests.StartRecorder(2);
            using (var phone = LiveViewTests.StartPhone())
            {
                var app = (App)Application.Current;
                var manager = app.DeviceManagerInstanse;
                var site = new BookmarkData { SiteName = "Lab", Address = "127.0.0.1", Port = recorder.Port.ToString(), RTSP_Port = recorder.RtspPort.ToString(), User = "admin" };
                OnMain(() =>
                {
                    // As EditBookmark saves a new site.
                    site.Password = app.GetDatabase().AesEncrypt("1234", XMSHttpCommand.EncryptionKey);
                    app.GetDatabase().SaveBookmarkData(site);
                    app.GetDatabase().AddNewBookmarkToList(site);
                });
                Assert.False(manager.CheckSession(site));

                // Without a session the move waits for the login, then goes with its speeds.
                OnMain(() => manager.DomeMoveAction(site.ID, 2, 40, -25));
                Assert.Equal(new PtzCommand("move", 2, 40, -25, 0), Commands(recorder, 1).Last());
                Assert.True(manager.CheckSession(site));

                // Buttons move at 15 (up and right positive), zoom at 100 and is stopped after its reply, stop sends zero speeds.
                var expected = new[]
                {
                    (PTZDomeAction.UP, new[] { new PtzCommand("move", 2, 0, 15, 0) }),
                    (PTZDomeAction.DOWN, new[] { new PtzCommand("move", 2, 0, -15, 0) }),
                    (PTZDomeAction.LEFT, new[] { new PtzCommand("move", 2, -15, 0, 0) }),
                    (PTZDomeAction.RIGHT, new[] { new PtzCommand("move", 2, 15, 0, 0) }),
                    (PTZDomeAction.ZOOM_IN, new[] { new PtzCommand("zoom", 2, 0, 0, 100), new PtzCommand("zoom", 2, 0, 0, 0) }),
                    (PTZDomeAction.ZOOM_OUT, new[] { new PtzCommand("zoom", 2, 0, 0, -100), new PtzCommand("zoom", 2, 0, 0, 0) }),
                    (PTZDomeAction.AUTO_FOCUS, new[] { new PtzCommand("autofocus", 2, 0, 0, 0) }),
                    (PTZDomeAction.STOP, new[] { new PtzCommand("move", 2, 0, 0, 0) }),
                    (PTZDomeAction.MOVE_X_Y, new[] { new PtzCommand("move", 2, 40, -25, 0) }),
                };
                int count = 1;
                foreach (var (action, commands) in expected)
                {
                    OnMain(() => manager.DomeAction(action, site.ID, 2));
                    var sent = Commands(recorder, count += commands.Length);
                    Assert.Equal(commands, sent.Skip(count - commands.Length));
                }
                System.Threading.Thread.Sleep(400);
                Assert.Equal(count, recorder.PtzCommands.Count);
                Assert.Empty(phone.Crashes);
            }
            recorder.Stop();
        }
    }
}
