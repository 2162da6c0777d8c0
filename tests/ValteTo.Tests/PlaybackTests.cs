/*
 * Tests the playback tab and DeviceManager's playback calls against a recorder at UTC+1 with two
 * recorded cameras and two accounts, one of them barred from playback. One fixture per class
 * starts the recorder and the phone and saves both sites. Each test then either plays through the
 * UI, or calls DeviceManager with PbReplies collecting JSON replies by command type. The last two
 * tests instead check OnCmdSuccess routing and PbChannelCollectionController's clock on objects
 * made without the phone. Times on screen are read at UTC+1 and turned into unix seconds for
 * comparison with the recorded range.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using AndroidHost;
using Newtonsoft.Json.Linq;
using ValteTo.Droid.Android_Services;
using ValteTo.Services;
using ValteTo.Stubs.Devices;
using Xunit;

namespace ValteTo.Tests
{
    // A started phone with two sites of one recorder (UTC+1, two cameras recorded from three hours
    // ago): "NVR" with playback authority, "Guest" without.
    public sealed class PlaybackFixture : IDisposable
    {
        public readonly Recorder Recorder;
        public readonly Phone Phone;
        /// <summary>
        /// Recordings span four hours from here, so a time one hour in lies inside them.
        /// </summary>
        public readonly long RecordStart = DateTimeOffset.UtcNow.AddHours(-3).ToUnixTimeSeconds();

        public PlaybackFixture()
        {
            var data = new RecorderData { TimeZoneMinutes = 60 };
            data.Accounts.Add(new Account { User = "admin", Password = "1234" });
            // This account is refused playback, which the Guest site uses.
            data.Accounts.Add(new Account { User = "guest", Password = "pw", Playback = false });
            for (int ch = 1; ch <= 2; ch++)
            {
                data.Cameras.Add(new Camera { Ch = ch, Title = "Camera " + ch });
                data.Recordings.Add(new Recording { Ch = ch, Start = RecordStart, End = RecordStart + 4 * 3600 });
            }
            Recorder = new Recorder(data);
            Recorder.Start();
            Phone = new Phone(typeof(Droid.MainActivity).Assembly, Path.Combine(Path.GetTempPath(), "valteto-test-" + Guid.NewGuid().ToString("N")));
            WaitFor(s => s.Contains("tabs:"));
            AddSite("NVR", "admin", "1234");
            AddSite("Guest", "guest", "pw");
        }

        void AddSite(string name, string user, string password)
        {
            // Both sites go through the same form with the same recorder and differ only in name
            // and account.
            foreach (string command in new[] { "tap 1", "tap Add", "tap 1", "type Name " + name, "type Address 127.0.0.1", "type 5 " + Recorder.Port,
                "type 6 " + Recorder.RtspPort, "type User " + user, "type Password " + password, "tap Save" })
                Phone.Do(command);
        }

        public string WaitFor(Func<string, bool> seen) => StartTests.WaitFor(Phone, seen, 20);

        // Picks the site in the playback tab and waits for its recorded range (or an alert).
        public string PickSite(string name)
        {
            Phone.Do("tap 3");
            // The site button, first after the tabs, names the site picked before.
            Phone.Do("tap 5");
            Phone.Do("answer " + name);
            // Returns on either a range label "yyyy-MM-dd HH:mm - ..." or a dialog, so a refused
            // site does not time out.
            return WaitFor(s => Regex.IsMatch(s, @"label ""\d{4}-\d\d-\d\d \d\d:\d\d - ") || s.Contains("-- dialog"));
        }

        public void Dispose()
        {
            Phone.Dispose();
            Recorder.Stop();
        }
    }

    [Collection("Phone")]
    public class PlaybackTests : IClassFixture<PlaybackFixture>
    {
        readonly PlaybackFixture f;

        public PlaybackTests(PlaybackFixture fixture)
        {
            f = fixture;
        }

        /// <summary>
        /// Serves as both callback interfaces so one object can be wired to DeviceManager's
        /// playback and cloud callbacks. Cloud list replies are queued with type -1 to tell them
        /// apart, and failures are ignored.
        /// </summary>
        sealed class PbReplies : DeviceManager.IPBCmdCallback, DeviceManager.ICloudLoginCallback
        {
            public readonly BlockingCollection<(int Type, string Result)> Replies = new BlockingCollection<(int, string)>();
            public void onPbCmdSuccess(int cmdType, string result) => Replies.Add((cmdType, result));
            public void onPbCmdFail(int cmdType) { }
            public void onPbLoginCmdAction(int cmdType) { }
            public void onGetCloudNVRList(string result) => Replies.Add((-1, result));

            public JToken Next(int type)
            {
                // Waits up to 10 seconds for the next reply and requires its type, so replies must
                // come in the order they were asked.
                Assert.True(Replies.TryTake(out var reply, 10000));
                Assert.Equal(type, reply.Type);
                return JObject.Parse(reply.Result);
            }
        }

        // The clock line under the tiles: time, direction and speed.
        static Match Clock(string screen) => Regex.Match(screen, @"label ""(\d{4}-\d\d-\d\d \d\d:\d\d:\d\d)  ([<>]) (\S+)x""");

        /// <summary>
        /// The clock shows recorder time, so it is parsed at a one-hour offset to get unix seconds.
        /// </summary>
        static long ClockUnix(string screen) => new DateTimeOffset(DateTime.ParseExact(Clock(screen).Groups[1].Value, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), TimeSpan.FromHours(1)).ToUnixTimeSeconds();

        [Fact]
        public void PlaysBothCamerasFromThePickedRecorderTimeAtTheChosenSpeedAndDirectionUntilStopped()
        {
            f.PickSite("NVR");
            // 05:10 on the recorder's clock (UTC+1) is 04:10 UTC.
            DateTimeOffset picked = DateTimeOffset.FromUnixTimeSeconds(f.RecordStart + 3600).ToOffset(TimeSpan.FromHours(1));
            // Seconds are dropped because the entries take only the date and hours:minutes, so
            // play starts from that whole minute.
            picked = picked.AddSeconds(-picked.Second);
            f.Phone.Do("type Date " + picked.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            f.Phone.Do("type Time " + picked.ToString("HH:mm", CultureInfo.InvariantCulture));
            f.Phone.Do("tap " + AppStringResources.Play);

            // Both tiles must have played frames.
            string screen = f.WaitFor(s => Regex.IsMatch(s, @"video #0 playing [1-9]") && Regex.IsMatch(s, @"video #1 playing [1-9]"));
            Assert.Matches(@"video #1 playing [1-9]", screen);
            long shown = ClockUnix(screen);
            // Up to 15 seconds past the picked minute is allowed for play running on.
            Assert.InRange(shown, picked.ToUnixTimeSeconds(), picked.ToUnixTimeSeconds() + 15);

            f.Phone.Do("tap 4x");
            f.Phone.Do("tap <");
            // Tapping 4x and then < each sends a speed command: direction 0 at 4, then direction 1
            // at 4, which the clock shows as "<".
            f.WaitFor(s => f.Recorder.PbSpeedCommands.Count >= 2);
            var speeds = f.Recorder.PbSpeedCommands.TakeLast(2).ToList();
            Assert.Equal((0, 4.0), (speeds[0].Dir, speeds[0].Speed));
            Assert.Equal((1, 4.0), (speeds[1].Dir, speeds[1].Speed));
            Assert.InRange(long.Parse(speeds[1].StartTime), picked.ToUnixTimeSeconds(), picked.ToUnixTimeSeconds() + 30);
            long before = ClockUnix(f.Phone.Screen());
            f.Phone.Do("wait 1500");
            screen = f.Phone.Screen();
            Assert.Equal("<", Clock(screen).Groups[2].Value);
            // After 1.5 seconds at 4x backward the clock has gone back, and the range of 1 to 12
            // seconds leaves room for timing.
            Assert.InRange(ClockUnix(screen), before - 12, before - 1);

            f.Phone.Do("tap Stop");
            Assert.DoesNotContain("playing", f.Phone.Screen());
            f.Phone.Do("tap 2");
            Assert.Empty(f.Phone.Crashes);
        }

        [Fact]
        public void ASiteWithoutPlaybackAuthorityIsRefused()
        {
            string screen = f.PickSite("Guest");

            Assert.Contains("-- dialog:  / " + AppStringResources.PB_NO_AUTHORITY, screen);
            f.Phone.Do("answer " + AppStringResources.OK);
            // After the refusal the Play button stays disabled.
            Assert.Contains("button \"" + AppStringResources.Play + "\" (disabled)", f.Phone.Screen());
        }

        [Fact]
        public void DeviceManagerAsksTenDaysAroundTodayAndSendsKeyAndSpeedRequests()
        {
            f.PickSite("NVR");
            var app = (App)Xamarin.Forms.Application.Current;
            var site = app.PBInstanse.PbSelectedSite;
            var dm = app.DeviceManagerInstanse;
            var replies = new PbReplies();

            dm.GetPbTime(site, replies);
            JToken time = replies.Next(5)["output"];
            // Today's local midnight is the base. The time request covers ten days either side,
            // and DeviceManager keeps the same bounds in PreTimestamp and PostTimestamp.
            long midnight = new DateTimeOffset(DateTime.Today).ToUnixTimeSeconds();
            Assert.Equal((midnight - 10 * 86400, midnight + 10 * 86400), (time.Value<long>("start"), time.Value<long>("end")));
            Assert.Equal((dm.PreTimestamp, dm.PostTimestamp), ((int)(midnight - 10 * 86400), (int)(midnight + 10 * 86400)));
            Assert.Equal("240", time.Value<string>("interval"));
            // One record_list entry for each recorded camera.
            Assert.Equal(2, time["record_list"].Count());

            dm.GetPbKey(site, f.RecordStart.ToString(), true, replies);
            // Reply type 5 answered GetPbTime. Type 31 answers a key request made with the flag
            // true and carries the key and the time that was asked for.
            JToken key = replies.Next(31)["output"];
            Assert.Equal(f.RecordStart, key.Value<long>("time"));
            dm.SetPbSpeed(site, key.Value<string>("pbkey"), "1797206400", 1, 0.5, true, replies);
            Assert.Equal(0, replies.Next(32).Value<int>("code"));
            // The recorder's last speed command must hold exactly the key, start time, direction 1
            // and half speed that were sent.
            Assert.Equal(new PbSpeedCommand(key.Value<string>("pbkey"), "1797206400", 1, 0.5), f.Recorder.PbSpeedCommands.Last());
            // The event playback variants come back with their own types.
            dm.GetPbKey(site, f.RecordStart.ToString(), false, replies);
            // With the flag false the key reply comes back as type 47.
            replies.Next(47);
        }

        [Fact]
        public void OnCmdSuccessSendsPlaybackTypesToThePlaybackCallbackAndTheCloudListToTheCloudCallback()
        {
            // Made without running a constructor, so only the two callbacks set below are present,
            // and OnCmdSuccess must route with no other state.
            var dm = (DeviceManager)RuntimeHelpers.GetUninitializedObject(typeof(DeviceManager));
            var replies = new PbReplies();
            dm.PbCmdCallback = replies;
            dm.CloudLoginCallback = replies;

            // Of these types, 42, 5, 31, 47, 32, 48 and 37 reach the playback callback in that
            // order. 39 reaches the cloud callback, queued as -1 with its raw result, and 1, 10,
            // 45 and 49 reach neither.
            foreach (int type in new[] { 42, 5, 31, 47, 32, 48, 37, 39, 1, 10, 45, 49 })
                dm.OnCmdSuccess(type, "{\"type\":" + type + "}");

            Assert.Equal(new[] { 42, 5, 31, 47, 32, 48, 37, -1 }, replies.Replies.Select(r => r.Type));
            Assert.Equal("{\"type\":39}", replies.Replies.Last().Result);
        }

        [Fact]
        public void PlayingClockMovesByItsSpeedAndDirectionAndShowsTheRecorderTimeZone()
        {
            // The clock is set directly here, without a phone.
            var pcc = new PbChannelCollectionController();

            // The arguments are a unix time, a direction, a speed and the recorder's offset in
            // minutes; at 60 the shown string is one hour ahead of UTC.
            pcc.SetPbClock(1797206400, 0, 1, 60);
            Assert.Equal("2026-12-14 01:00:00", pcc.getMultiViewTimeString());
            // Backward at 8x with an offset of -300: after one second the clock is about 8 seconds
            // back, and 7.9 to 10 allows for the sleep.
            pcc.SetPbClock(1797206400, 1, 8, -300);
            System.Threading.Thread.Sleep(1000);
            Assert.InRange(pcc.GetPbClock(), 1797206400 - 10, 1797206400 - 7.9);
            // The string now shows UTC-5 time, a few seconds before the hour.
            Assert.StartsWith("2026-12-13 18:59:5", pcc.getMultiViewTimeString());
        }
    }
}
