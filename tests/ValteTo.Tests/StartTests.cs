/*
 * Starts the Android app inside a Phone host with a fresh data folder, polls the screen text until
 * the tab bar appears, then checks the tabs, the title, the database file, rotation behaviour and
 * that no crashes were recorded. Both tests sit in the "Phone" collection, so they run one at a
 * time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AndroidHost;
using Xunit;

namespace ValteTo.Tests
{
    // The phone runs Xamarin.Forms, which is one per process: tests that start the app take turns.
    [CollectionDefinition("Phone", DisableParallelization = true)]
    public class PhoneCollection
    {
    }

    [Collection("Phone")]
    public class StartTests
    {
        /// <summary>
        /// Each call gives a new unique folder under temp, so every test starts with no database.
        /// </summary>
        internal static string NewDataDir() => Path.Combine(Path.GetTempPath(), "valteto-test-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// On timeout this returns the last screen rather than throwing, so the asserts after it
        /// report the failure.
        /// </summary>
        internal static string WaitFor(Phone phone, Func<string, bool> seen, int seconds = 45)
        {
            var clock = Stopwatch.StartNew();
            string screen = phone.Screen();
            while (!seen(screen) && clock.Elapsed < TimeSpan.FromSeconds(seconds))
            {
                phone.Do("wait 200");
                screen = phone.Screen();
            }
            return screen;
        }

        /// <summary>
        /// A missing line becomes an empty string, so asserts fail instead of throwing on null.
        /// </summary>
        static string Line(string screen, string start) => screen.Split('\n').FirstOrDefault(l => l.StartsWith(start)) ?? "";

        [Fact]
        public void StartShowsTheFourTabsWithTheLiveViewSelectedAndCreatesTheDatabase()
        {
            var dir = NewDataDir();
            using (var phone = new Phone(typeof(Droid.MainActivity).Assembly, dir))
            {
                string screen = WaitFor(phone, s => s.Contains("tabs:"));

                // Segment 0 holds the "tabs:" prefix, so tabs[1] is the first tab, and the star
                // marks the selected one.
                var tabs = Line(screen, "tabs:").Split('|');
                Assert.Equal(4, tabs.Length);
                Assert.Contains("*", tabs[1]);
                // TrimEnd drops trailing padding or a '\r' before comparing.
                Assert.Equal("title: " + AppStringResources.LiveView, Line(screen, "title:").TrimEnd());
                Assert.True(File.Exists(Path.Combine(dir, "data", "valteto.droid", "files", "ValteToDB.db3")));
                Assert.Empty(phone.Crashes);
            }
        }

        [Fact]
        public void TurningThePhoneSidewaysIsLandscapeAndHidesTheBarsOfTheLiveView()
        {
            using (var phone = new Phone(typeof(Droid.MainActivity).Assembly, NewDataDir()))
            {
                WaitFor(phone, s => s.Contains("tabs:"));

                phone.Do("rotate landscape");
                string landscape = phone.Screen();
                // Rotating back shows that the bars return and are not lost for good.
                phone.Do("rotate portrait");
                string portrait = phone.Screen();

                Assert.DoesNotContain("tabs:", landscape);
                Assert.DoesNotContain("title:", landscape);
                Assert.Contains("tabs:", portrait);
                Assert.Contains("title:", portrait);
                Assert.Empty(phone.Crashes);
            }
        }
    }
}
