/*
 * Drives the app on a simulated phone against a local recorder and a local cloud service, then
 * checks the bookmark database the app writes. The Bookmarks helpers seed a data folder with rows
 * before a phone starts, read sites back by name, and encrypt or decrypt passwords with the
 * database's key. BookmarkPhone starts the recorder, then the cloud, then the phone, and the
 * BookmarkTests share it, so each test first returns to the tab bar. QRPasswordTests checks the
 * scanner page's own cipher, and CloudCookieTests starts its own phones to follow a cloud cookie
 * through a refresh and a refused refresh.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using AndroidHost;
using SQLite;
using ValteTo.Constants;
using ValteTo.Models;
using ValteTo.Services;
using ValteTo.Stubs.Devices;
using ValteTo.Views;
using Xunit;

namespace ValteTo.Tests
{
    static class Bookmarks
    {
        /// <summary>
        /// The instance is made without running any constructor. Only its AesEncrypt and AesDecrypt
        /// are called, always with XMSHttpCommand.EncryptionKey, to write and read passwords the
        /// way the database stores them.
        /// </summary>
        static readonly ValteToDatabase Cipher = (ValteToDatabase)RuntimeHelpers.GetUninitializedObject(typeof(ValteToDatabase));

        public static string Encrypt(string password) => Cipher.AesEncrypt(password, XMSHttpCommand.EncryptionKey);

        public static string Decrypt(string stored) => Cipher.AesDecrypt(stored, XMSHttpCommand.EncryptionKey);

        public static string WaitFor(Phone phone, Func<string, bool> seen) => StartTests.WaitFor(phone, seen);

        // A phone data folder whose database already holds these rows (as an earlier run left it).
        public static string NewDataDir(out string db, params object[] rows)
        {
            // Each call makes a fresh folder named with a Guid in N format (32 hex digits), so
            // phones never share data. The database path below it is the one the phone is expected
            // to open.
            string dir = Path.Combine(Path.GetTempPath(), "valteto-test-" + Guid.NewGuid().ToString("N"));
            db = Path.Combine(dir, "data", "valteto.droid", "files", "ValteToDB.db3");
            Directory.CreateDirectory(Path.GetDirectoryName(db));
            // Insert picks the table from each row's runtime type, so rows may only be
            // BookmarkData or ChannelInfo. The connection is closed before any phone opens the
            // file.
            using (var c = new SQLiteConnection(db))
            {
                c.CreateTable<BookmarkData>();
                c.CreateTable<ChannelInfo>();
                foreach (object row in rows)
                {
                    c.Insert(row);
                }
            }
            return dir;
        }

        public static BookmarkData Site(string db, string name)
        {
            // Each call opens a new connection, so it reads whatever the app has committed by
            // then; it gives null when no site has that name.
            using (var c = new SQLiteConnection(db))
            {
                return c.Table<BookmarkData>().FirstOrDefault(b => b.SiteName == name);
            }
        }

        /// <summary>
        /// A cloud site whose address is the recorder name Shop and whose MAC matches the recorder
        /// listed by Account; its password pw is stored encrypted.
        /// </summary>
        public static BookmarkData Office(string cookie) => new BookmarkData
        {
            SiteName = "Office", Address = "Shop", Port = "80", RTSP_Port = "80", User = "me@example.com", Password = Encrypt("pw"),
            IsCloud = true, MAC = "00:11:22:33:44:55", CloudCookie = cookie, PNSSupport = false,
        };

        public static CloudData Account(int recorderPort) => new CloudData
        {
            Accounts = { new CloudAccount { Email = "me@example.com", Password = "pw", Nvrs = { new CloudNvr { Name = "Shop", Mac = "00:11:22:33:44:55", Port = recorderPort, User = "admin", Password = "1234" } } } },
        };
    }

    // One started phone for the bookmark jobs, with a recorder and the cloud service; its database
    // starts with the site "Door" (one channel in the live view) and the cloud site "Office".
    public sealed class BookmarkPhone : IDisposable
    {
        /// <summary>
        /// Both accounts use the user admin: 1234 is Door's password, and 5678 is the one the tests
        /// type in.
        /// </summary>
        public readonly Recorder Recorder = new Recorder(new RecorderData { Accounts = { new Account { User = "admin", Password = "1234" }, new Account { User = "admin", Password = "5678" } } });
        public readonly Cloud Cloud;
        public readonly Phone Phone;
        public readonly string Dir, Db;

        public BookmarkPhone()
        {
            // The recorder starts first because the cloud's recorder entry needs its port. The
            // variable is set before the phone starts, so that the app reaches this cloud.
            Recorder.Start();
            Cloud = new Cloud(Bookmarks.Account(Recorder.Port));
            Cloud.Start();
            Environment.SetEnvironmentVariable("VALTETO_CLOUD_SERVER", "127.0.0.1:" + Cloud.Port);
            var door = new BookmarkData { SiteName = "Door", Address = "127.0.0.1", Port = Recorder.Port.ToString(), RTSP_Port = "1", User = "admin", Password = Bookmarks.Encrypt("1234"), PNSSupport = false };
            // Door is inserted first and its channel carries BookmarkID 1. The delete test counts
            // channels with BookmarkID 1, so this value must be Door's id.
            Dir = Bookmarks.NewDataDir(out Db, door, Bookmarks.Office("xms.cloud.sid=old"),
                new ChannelInfo { BookmarkID = 1, ChInSite = 1, Title = "Door 1", SiteIP = "127.0.0.1", Rtsp_Port = 1, Account = "admin", DisplayIndex = 0, ChannelEnabled = true });
            Phone = new Phone(typeof(Droid.MainActivity).Assembly, Dir);
            // The phone counts as ready once the tab bar appears.
            Bookmarks.WaitFor(Phone, s => s.Contains("tabs:"));
        }

        public void Dispose()
        {
            // The phone is closed first, then the services it talks to.
            Phone.Dispose();
            Cloud.Stop();
            Recorder.Stop();
        }
    }

    /// <summary>
    /// Classes in the Phone collection run one at a time, since they set the process-wide
    /// VALTETO_CLOUD_SERVER variable and drive phones.
    /// </summary>
    [Collection("Phone")]
    public class BookmarkTests : IClassFixture<BookmarkPhone>
    {
        readonly BookmarkPhone f;
        readonly Phone phone;

        public BookmarkTests(BookmarkPhone fixture)
        {
            f = fixture;
            phone = fixture.Phone;
            // An earlier test may have left the shared phone on any page. The constructor goes
            // back until the tab bar shows, at most five times, then opens the first tab.
            for (int i = 0; i < 5 && !phone.Screen().Contains("tabs:"); i++)
            {
                phone.Do("back");
            }
            phone.Do("tap 1");
        }

        /// <summary>
        /// Waits for the Bookmark page to list a row with this text, and returns that screen.
        /// </summary>
        string Root(string row) => Bookmarks.WaitFor(phone, s => s.Contains("title: Bookmark") && s.Contains("row \"" + row + "\""));

        [Fact]
        public void AddingASiteByHandStoresItWithItsPasswordEncryptedButNeverWithoutAName()
        {
            // Saving an empty form must raise the dialog asking for a non-empty name, and no
            // nameless row may reach the database.
            phone.Do("tap Add");
            phone.Do("tap 1");
            phone.Do("tap Save");
            Assert.Contains("dialog: Draretia / " + AppStringResources.Enter_Non_Empty_Name, phone.Screen());
            phone.Do("answer OK");

            phone.Do("type Name Garage");
            phone.Do("type Address 127.0.0.1");
            phone.Do("type Port " + f.Recorder.Port);
            phone.Do("type RTSP Port 8554");
            phone.Do("type User admin");
            phone.Do("type Password 5678");
            // After one toggle of the switch, the stored PNSSupport is expected to be false.
            phone.Do("toggle switch");
            phone.Do("tap Save");
            Root("Garage | 127.0.0.1");

            // Ports and user are stored as typed. The password is stored only as ciphertext, which
            // the database key decrypts to 5678.
            BookmarkData site = Bookmarks.Site(f.Db, "Garage");
            Assert.Equal((f.Recorder.Port.ToString(), "8554", "admin", false, false), (site.Port, site.RTSP_Port, site.User, site.PNSSupport, site.IsCloud));
            Assert.Equal("5678", Bookmarks.Decrypt(site.Password));
            using (var c = new SQLiteConnection(f.Db))
            {
                Assert.Equal(0, c.Table<BookmarkData>().Count(b => b.SiteName == null || b.SiteName == ""));
            }
            Assert.Empty(phone.Crashes);
        }

        [Fact]
        public void ScanningTheRecordersQRCodeStoresTheSiteAndAnyOtherCodeIsAnError()
        {
            string picture = Path.Combine(f.Dir, "camera.pgm");
            // The camera reads the picture named by this variable, so it is set before the scan
            // starts.
            Environment.SetEnvironmentVariable("VALTETO_CAMERA_IMAGE", picture);
            // A code without a port or password must be refused with Scan_QRCode_Error.
            QrCode.WritePicture(picture, "http://127.0.0.1?user=admin");
            phone.Do("tap Add");
            phone.Do("tap 1");
            phone.Do("tap Start Scan");
            // The camera permission dialog appears only when permission was not granted earlier on
            // this phone.
            if (phone.Screen().Contains("to use camera?"))
            {
                phone.Do("answer Allow");
            }
            Bookmarks.WaitFor(phone, s => s.Contains(AppStringResources.Scan_QRCode_Error));
            phone.Do("answer OK");

            // The code's password is encrypted with the page's own cipher, but the stored one is
            // read with the database key. The scanner therefore has to decrypt the password and
            // encrypt it again.
            var page = (EditBookmark)RuntimeHelpers.GetUninitializedObject(typeof(EditBookmark));
            QrCode.WritePicture(picture, "http://127.0.0.1:" + f.Recorder.Port + "?user=admin&password=" + page.Encrypt("1234") + "&rtsp_port=" + f.Recorder.RtspPort);
            phone.Do("tap Start Scan");
            // With no name in the code, the site is named after its address.
            Root("127.0.0.1 | 127.0.0.1");

            BookmarkData site = Bookmarks.Site(f.Db, "127.0.0.1");
            Assert.Equal((f.Recorder.Port.ToString(), f.Recorder.RtspPort.ToString(), "admin"), (site.Port, site.RTSP_Port, site.User));
            Assert.Equal("1234", Bookmarks.Decrypt(site.Password));
            Assert.Empty(phone.Crashes);
        }

        [Fact]
        public void TheCloudListsTheAccountsRecordersAndThePickedOneIsStoredAsACloudSite()
        {
            phone.Do("tap Add");
            // The second choice is the cloud form; a wrong password must give Login_Failed.
            phone.Do("tap 2");
            phone.Do("type Name Shop site");
            phone.Do("type E-Mail me@example.com");
            phone.Do("type Password wrong");
            phone.Do("tap Connect");
            Bookmarks.WaitFor(phone, s => s.Contains(AppStringResources.Login_Failed));
            phone.Do("answer OK");

            phone.Do("type Password pw");
            phone.Do("tap Connect");
            // After login the cloud lists Shop with its MAC, and picking it saves the site under
            // the typed name.
            Bookmarks.WaitFor(phone, s => s.Contains("row \"Shop | 00:11:22:33:44:55\""));
            phone.Do("pick Shop | 00:11:22:33:44:55");
            Root("Shop site | Shop");

            BookmarkData site = Bookmarks.Site(f.Db, "Shop site");
            Assert.Equal((true, "00:11:22:33:44:55", "me@example.com"), (site.IsCloud, site.MAC, site.User));
            Assert.Equal("pw", Bookmarks.Decrypt(site.Password));
            // The cookie from the login must be stored with the site.
            Assert.StartsWith("xms.cloud.sid=", site.CloudCookie);
            Assert.Empty(phone.Crashes);
        }

        [Fact]
        public void EditingEncryptsOnlyAChangedPasswordAndDeletingRemovesTheSiteAndItsChannels()
        {
            // A cloud site opens the cloud form, with its e-mail filled in and Connect in the
            // toolbar.
            phone.Do("tap Office | Shop");
            Assert.Contains("entry \"E-Mail\": \"me@example.com\"", phone.Screen());
            Assert.Contains("toolbar: [1] " + AppStringResources.Connect, phone.Screen());
            phone.Do("back");

            phone.Do("tap Door | 127.0.0.1");
            // Only the name changes here, so the stored ciphertext must still decrypt to 1234
            // rather than to an encryption of itself.
            phone.Do("type Name Front door");
            phone.Do("tap Save");
            Root("Front door | 127.0.0.1");
            Assert.Equal("1234", Bookmarks.Decrypt(Bookmarks.Site(f.Db, "Front door").Password));
            phone.Do("tap Front door | 127.0.0.1");
            phone.Do("type Password 5678");
            phone.Do("tap Save");
            Root("Front door | 127.0.0.1");
            Assert.Equal("5678", Bookmarks.Decrypt(Bookmarks.Site(f.Db, "Front door").Password));

            phone.Do("tap Edit");
            var lines = phone.Screen().Split('\n').ToList();
            // In edit mode, the line after the row holds its delete button as a number in
            // brackets; a line starting with [7] gives 7 to tap.
            string delete = lines[lines.FindIndex(l => l.Contains("row \"Front door")) + 1].Trim().Split(']')[0].TrimStart('[');
            phone.Do("tap " + delete);
            Assert.Contains(AppStringResources.Delete_Site_Info, phone.Screen());
            phone.Do("answer OK");
            // Tapping Edit again leaves edit mode before the screen is checked.
            phone.Do("tap Edit");

            Assert.DoesNotContain("Front door", phone.Screen());
            Assert.Null(Bookmarks.Site(f.Db, "Front door"));
            using (var c = new SQLiteConnection(f.Db))
            {
                // Door's channel, linked by BookmarkID 1, must be removed together with the site.
                Assert.Equal(0, c.Table<ChannelInfo>().Count(ch => ch.BookmarkID == 1));
            }
            Assert.Empty(phone.Crashes);
        }
    }

    public class QRPasswordTests
    {
        [Fact]
        public void TheQRPasswordRoundTripsThroughTheScannersKeyOnly()
        {
            // The page is made without a constructor, so Encrypt and Decrypt run without a page on
            // screen.
            var page = (EditBookmark)RuntimeHelpers.GetUninitializedObject(typeof(EditBookmark));

            // The inputs are a short password, one of exactly 16 ASCII characters, and one with a
            // non-ASCII letter.
            foreach (string password in new[] { "1234", "sixteen-byte-pw!", "pässwort" })
            {
                Assert.Equal(password, page.Decrypt(page.Encrypt(password)));
            }
            // Text that is not Base64, and the empty string, must give null rather than throw.
            Assert.Null(page.Decrypt("no base64!"));
            Assert.Null(page.Decrypt(""));
        }
    }

    [Collection("Phone")]
    public class CloudCookieTests
    {
        [Fact]
        public async Task StartRefreshesAnExpiredCloudCookieAndSaysSoWhenTheCloudRefuses()
        {
            // Recorder port 1 is used because this test needs only the cloud's login and recorder
            // list, not a running recorder.
            var cloud = new Cloud(Bookmarks.Account(1));
            cloud.Start();
            Environment.SetEnvironmentVariable("VALTETO_CLOUD_SERVER", "127.0.0.1:" + cloud.Port);
            // The seeded Office cookie is expired, so starting the phone has to log in again.
            string dir = Bookmarks.NewDataDir(out string db, Bookmarks.Office("xms.cloud.sid=expired"));
            string cookie;
            using (var phone = new Phone(typeof(Droid.MainActivity).Assembly, dir))
            {
                // The wait polls the database, not the screen, until the cookie differs; the start
                // must then show no dialog.
                Bookmarks.WaitFor(phone, s => Bookmarks.Site(db, "Office").CloudCookie != "xms.cloud.sid=expired");
                cookie = Bookmarks.Site(db, "Office").CloudCookie;
                Assert.DoesNotContain("dialog:", Bookmarks.WaitFor(phone, s => s.Contains("tabs:")));
            }
            // The new cookie must open the cloud's recorder list, which shows it is a live
            // session.
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("Cookie", cookie);
                Assert.True((await client.GetAsync("http://127.0.0.1:" + cloud.Port + XMSHttpCommand.CloudNVRList)).IsSuccessStatusCode);
            }
            // With the cloud stopped, the next start on the same folder must report
            // Cookie_Refresh_Failed and still list Office.
            cloud.Stop();

            using (var phone = new Phone(typeof(Droid.MainActivity).Assembly, dir))
            {
                Bookmarks.WaitFor(phone, s => s.Contains(AppStringResources.Cookie_Refresh_Failed));
                phone.Do("answer OK");
                phone.Do("tap 1");
                Assert.Contains("row \"Office | Shop\"", phone.Screen());
                Assert.Empty(phone.Crashes);
            }
        }
    }
}
