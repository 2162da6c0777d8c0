/*
 * Drives the event tab against a recorder started in the test. One fixture per class builds the
 * recorder's recordings and three events, starts the phone, and saves a site through its form;
 * both tests then reopen the site's event list from it. Rows and the playback clock are read off
 * the printed screen, and times are compared by turning unix seconds into the recorder's UTC-5
 * clock. The fixture and its recorder data are shared, so a pick in one test leaves event 1 read
 * for the other, and each test sets the filter itself.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using AndroidHost;
using ValteTo.Stubs.Devices;
using Xunit;

namespace ValteTo.Tests
{
    // A started phone with the site "NVR" of a recorder at UTC-5 whose two cameras recorded from
    // three hours ago; events: 1 (ch1, unread) and 2 (ch2, read) in that range, 3 before it.
    public sealed class EventPlaybackFixture : IDisposable
    {
        public readonly Recorder Recorder;
        public readonly Phone Phone;
        /// <summary>
        /// Taken once, when the fixture is built. Recordings run for four hours from here and
        /// events sit at offsets from it, so event 3 falls an hour before the range.
        /// </summary>
        public readonly long RecordStart = DateTimeOffset.UtcNow.AddHours(-3).ToUnixTimeSeconds();

        public EventPlaybackFixture()
        {
            // The -300 minutes is the UTC-5 offset that Local and the clock parsing in the tests
            // assume.
            var data = new RecorderData { TimeZoneMinutes = -300 };
            data.Accounts.Add(new Account { User = "admin", Password = "1234" });
            for (int ch = 1; ch <= 2; ch++)
            {
                data.Cameras.Add(new Camera { Ch = ch, Title = "Camera " + ch });
                data.Recordings.Add(new Recording { Ch = ch, Start = RecordStart, End = RecordStart + 4 * 3600 });
            }
            data.Events.Add(new RecorderEvent { Id = 1, HddIdx = 1, Ch = 1, Type = "motion", Time = RecordStart + 1800 });
            data.Events.Add(new RecorderEvent { Id = 2, Ch = 2, Type = "alarm", Time = RecordStart + 3600, Read = true });
            data.Events.Add(new RecorderEvent { Id = 3, Ch = 1, Type = "videoloss", Time = RecordStart - 3600 });
            Recorder = new Recorder(data);
            int registrations = 0;
            // Counts recorder log lines starting with "PNS ", which the wait below takes as the
            // sign that push registration arrived; Interlocked keeps the count right if the
            // recorder logs from another thread.
            Recorder.Log = line => { if (line.StartsWith("PNS ")) Interlocked.Increment(ref registrations); };
            Recorder.Start();
            // Each fixture gets a new, uniquely named data directory under the temp path.
            Phone = new Phone(typeof(Droid.MainActivity).Assembly, Path.Combine(Path.GetTempPath(), "valteto-test-" + Guid.NewGuid().ToString("N")));
            WaitFor(s => s.Contains("tabs:"));
            // The form is filled by index and label as the screen prints them; "type 5" and "type
            // 6" take the recorder's port and RTSP port.
            foreach (string command in new[] { "tap 1", "tap Add", "tap 1", "type Name NVR", "type Address 127.0.0.1", "type 5 " + Recorder.Port,
                "type 6 " + Recorder.RtspPort, "type User admin", "type Password 1234", "tap Save" })
                Phone.Do(command);
            // Saving logs in and registers for push messages in the background; its reply reaches
            // whichever login is current, so the tests' own logins start after it.
            WaitFor(s => Volatile.Read(ref registrations) > 0);
            Phone.Do("wait 300");
        }

        /// <summary>
        /// Every wait in these tests passes 20 as the limit to the shared StartTests.WaitFor.
        /// </summary>
        public string WaitFor(Func<string, bool> seen) => StartTests.WaitFor(Phone, seen, 20);

        // The event tab's site, logged in, with its event list shown.
        public string OpenEvents()
        {
            Phone.Do("tap 4");
            Phone.Do("pick NVR");
            // Waits for the filter label and at least one row whose text starts with "20" as a
            // year does, so an empty list times out here.
            return WaitFor(s => s.Contains("Filter: ") && s.Contains(" row \"20"));
        }

        public void Dispose()
        {
            Phone.Dispose();
            Recorder.Stop();
        }
    }

    [Collection("Phone")]
    public class EventPlaybackTests : IClassFixture<EventPlaybackFixture>
    {
        readonly EventPlaybackFixture f;

        public EventPlaybackTests(EventPlaybackFixture fixture)
        {
            f = fixture;
        }

        // An event's time on the recorder's clock (UTC-5), as the list shows it.
        string Local(long unixTime) => DateTimeOffset.FromUnixTimeSeconds(unixTime).ToOffset(TimeSpan.FromHours(-5)).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);

        /// <summary>
        /// Collects the quoted text of every row line in screen order; each row reads as time,
        /// channel, type and read state.
        /// </summary>
        static string[] Rows(string screen) => Regex.Matches(screen, @" row ""(.*)""").Select(m => m.Groups[1].Value).ToArray();

        [Fact]
        public void TheRecordedRangesEventsAreListedAndAPickedOneIsMarkedReadAndPlaysFromItsTime()
        {
            f.OpenEvents();
            f.Phone.Do("tap Filter");
            f.Phone.Do("answer " + AppStringResources.All);
            string screen = f.Phone.Screen();
            // Event 1's state is read from the recorder's current data rather than assumed unread,
            // because the shared fixture keeps it once a pick has marked it.
            string read = f.Recorder.Data.Events[0].Read ? "Read" : "UnRead";
            // With All, only events 1 and 2 are listed, newest first. Event 3, an hour before the
            // recorded range, is left out.
            Assert.Equal(new[] { Local(f.RecordStart + 3600) + "  CH2  alarm  Read", Local(f.RecordStart + 1800) + "  CH1  motion  " + read }, Rows(screen));

            f.Phone.Do("pick CH1  motion");
            // A frame count starting with 1 to 9 means the tile has played at least one frame.
            screen = f.WaitFor(s => Regex.IsMatch(s, @"video #0 playing [1-9]"));

            Assert.Matches(@"video #0 playing [1-9]", screen);
            Assert.True(f.Recorder.Data.Events[0].Read);
            Assert.Contains(Local(f.RecordStart + 1800) + "  CH1  motion  Read", Rows(screen));
            // The clock label is in recorder time, so it is parsed at UTC-5 to get unix seconds.
            // The 15-second window allows for play running on after it starts at the event's time.
            string clock = Regex.Match(screen, @"label ""(\d{4}-\d\d-\d\d \d\d:\d\d:\d\d)""").Groups[1].Value;
            long shown = new DateTimeOffset(DateTime.ParseExact(clock, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), TimeSpan.FromHours(-5)).ToUnixTimeSeconds();
            Assert.InRange(shown, f.RecordStart + 1800, f.RecordStart + 1815);

            f.Phone.Do("back");
            Assert.DoesNotContain("video #", f.Phone.Screen());
            Assert.Empty(f.Phone.Crashes);
        }

        [Fact]
        public void TheFilterShowsReadOrUnreadEventsAndStaysWithTheSite()
        {
            f.OpenEvents();
            f.Phone.Do("tap Filter");
            f.Phone.Do("answer " + AppStringResources.Read);
            string[] read = Rows(f.Phone.Screen());
            f.Phone.Do("back");
            string screen = f.OpenEvents();

            Assert.Contains("Filter: " + AppStringResources.Read, screen);
            Assert.Equal(read, Rows(screen));
            Assert.Contains(Local(f.RecordStart + 3600) + "  CH2  alarm  Read", read);
            Assert.All(read, row => Assert.EndsWith("  Read", row));
            // The filter is kept on the saved bookmark, and Read is stored there as 1.
            Assert.Equal(1, ((App)Xamarin.Forms.Application.Current).GetDatabase().BookmarkList.Single().EventFilterType);

            f.Phone.Do("tap Filter");
            f.Phone.Do("answer " + AppStringResources.UnRead);
            string[] unread = Rows(f.Phone.Screen());
            Assert.All(unread, row => Assert.EndsWith("  UnRead", row));
            // The unread count matches the recorder's unread events other than event 3, which lies
            // outside the recorded range.
            Assert.Equal(f.Recorder.Data.Events.Count(e => !e.Read && e.Id != 3), unread.Length);
            f.Phone.Do("tap Filter");
            f.Phone.Do("answer " + AppStringResources.All);
            // Leaves the site's stored filter at All.
            f.Phone.Do("back");
        }
    }
}
