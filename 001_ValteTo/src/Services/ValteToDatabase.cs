/*
 * Keeps the app's SQLite tables and observable in-memory lists of their rows side by side. The
 * constructor opens the platform connection, creates the four tables and loads bookmarks, device
 * configs and channels into lists. It then calls CheckConfig, which ensures a config row exists
 * and runs a one-time password encryption. Add methods change only the lists. For the three entity
 * types, Save inserts or updates a row and returns its ID, and Delete removes the row and then the
 * same instance from its list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using SQLite;
using ValteTo.Models;
using ValteTo.Interfaces;
using System.Security.Cryptography;
using ValteTo.Constants;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace ValteTo.Services
{
    public class ValteToDatabase
    {
        /// <summary>
        /// Static, so it serializes the locked methods across every instance of this class.
        /// </summary>
        private static object CollisionLock = new object();
        SQLiteConnection database;
        /// <summary>
        /// Filled once in the constructor. Save methods never add to these lists, so a newly saved
        /// row shows up in a list only when something adds it there.
        /// </summary>
        public ObservableCollection<BookmarkData> BookmarkList { get; set; }
        public ObservableCollection<ConnectDeviceConfig> ConnectDeviceConfigList { get; set; }
        public ObservableCollection<ChannelInfo> ViewInfoList { get; set; }
        public ValteToConfig AppConfig { get; set; }

        /// <summary>
        /// Encrypts the UTF-8 bytes of str with AES in ECB mode, using the UTF-8 bytes of key as
        /// the key; these must total 16, 24 or 32 bytes, or setting Key throws. PKCS7 pads the
        /// input to whole 16-byte blocks. A 5-byte password becomes 16 cipher bytes, which is 24
        /// Base64 characters. A 16-byte password gains a full pad block and becomes 32 bytes, which
        /// is 44 characters. Null or empty input returns "".
        /// </summary>
        public string AesEncrypt(string str, string key)
        {
            if (string.IsNullOrEmpty(str))
                return "";

            Byte[] toEncryptArray = Encoding.UTF8.GetBytes(str);

            var rDel = new RijndaelManaged
            {
                Key = Encoding.UTF8.GetBytes(key),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };

            ICryptoTransform cTransform = rDel.CreateEncryptor();
            Byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            return Convert.ToBase64String(resultArray);
        }

        /// <summary>
        /// Reverses AesEncrypt: it decodes the Base64, decrypts with the same key and mode, strips
        /// the padding and reads the result as UTF-8. Input that is not valid Base64 throws
        /// FormatException, and a wrong key usually fails with a padding CryptographicException.
        /// </summary>
        public string AesDecrypt(string str, string key)
        {
            if (string.IsNullOrEmpty(str))
                return "";

            Byte[] toEncryptArray = Convert.FromBase64String(str);

            var rDel = new RijndaelManaged
            {
                Key = Encoding.UTF8.GetBytes(key),
                Mode = CipherMode.ECB,
                Padding = PaddingMode.PKCS7
            };
            ICryptoTransform cTransform = rDel.CreateDecryptor();
            Byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

            return Encoding.UTF8.GetString(resultArray);
        }

        /// <summary>
        /// The order matters. The tables must exist before they are read, and the lists must be
        /// filled before CheckConfig, because its migration walks BookmarkList and ViewInfoList by
        /// index.
        /// </summary>
        public ValteToDatabase()
        {
            database = DependencyService.Get<IValteToDatabase>().DbConnection();
            database.CreateTable<BookmarkData>();
            database.CreateTable<ConnectDeviceConfig>();
            database.CreateTable<ChannelInfo>();
            database.CreateTable<ValteToConfig>();
            BookmarkList = new ObservableCollection<BookmarkData>(database.Table<BookmarkData>());
            ConnectDeviceConfigList = new ObservableCollection<ConnectDeviceConfig>(database.Table<ConnectDeviceConfig>());
            ViewInfoList = new ObservableCollection<ChannelInfo>(database.Table<ChannelInfo>());
            CheckConfig();
        }

        /// <summary>
        /// Adds to BookmarkList only; the bookmark keeps ID 0 and has no row until SaveBookmarkData
        /// inserts it.
        /// </summary>
        public void AddNewBookmark(string sitename, string address, string port, string rtsp_port, string user, string password)
        {
            BookmarkList.Add(new BookmarkData
            {
                SiteName = sitename,
                Address = address,
                Port = port,
                RTSP_Port = rtsp_port,
                User = user,
                Password = password
            });
        }

        public void AddNewBookmarkToList(BookmarkData bmk)
        {
            BookmarkList.Add(bmk);
        }

        /// <summary>
        /// Contains and Remove compare by reference, because BookmarkData does not override Equals.
        /// A separately loaded object with the same ID is therefore left in the list.
        /// </summary>
        public void DeleteExistingBookmarkFromList(BookmarkData bmk)
        {
            if (BookmarkList.Contains(bmk))
            {
                BookmarkList.Remove(bmk);
            }
        }

        public BookmarkData GetBookmarkdata(int id)
        {
            lock (CollisionLock)
            {
                return database.Table<BookmarkData>().FirstOrDefault(bmk => bmk.ID == id);
            }
        }

        /// <summary>
        /// Returns null when no row has the config's SiteId; the result is a freshly queried
        /// object, not the instance in BookmarkList.
        /// </summary>
        public BookmarkData GetBookmarkData(ConnectDeviceConfig cdcfg)
        {
            lock (CollisionLock)
            {
                return database.Table<BookmarkData>().FirstOrDefault(bmk => bmk.ID == cdcfg.SiteId);
            }
        }

        /// <summary>
        /// Each Count and ElementAt call runs its own query. The returned objects are therefore
        /// fresh copies from the table, not the instances held in BookmarkList.
        /// </summary>
        public List<BookmarkData> GetCloudBookmarkList()
        {
            List<BookmarkData> cloudBookmarkList = new List<BookmarkData>();
            cloudBookmarkList.Clear();

            for (int i = 0; i < database.Table<BookmarkData>().Count(); ++i)
            {
                if (database.Table<BookmarkData>().ElementAt<BookmarkData>(i).IsCloud)
                {
                    cloudBookmarkList.Add(database.Table<BookmarkData>().ElementAt<BookmarkData>(i));
                }
            }
            return cloudBookmarkList;
        }

        /// <summary>
        /// Index j pairs ViewInfoList[j] with the j-th table row, so this relies on both holding
        /// the same channels in the same order. For each channel of bmk, both objects get the
        /// cookie and are written. The list object is written last, so all of its columns are what
        /// end up stored.
        /// </summary>
        public void refreshCloudCameraInfo(BookmarkData bmk)
        {
            for(int j = 0; j < ViewInfoList.Count; ++j)
            {
                var ch = database.Table<ChannelInfo>().ElementAt(j);
                var vch = ViewInfoList[j];

                    if(vch.BookmarkID == bmk.ID)
                    {
                        ch.CloudCookie = bmk.CloudCookie;

                        vch.CloudCookie = bmk.CloudCookie;
                        
                        database.Update(ch);
                        database.Update(vch);
                    }
            }
        }

        public void refreshCloudBookmarkInfo(BookmarkData bmk)
        {
            for (int j = 0; j < BookmarkList.Count; ++j)
            {
                var bmkCam = database.Table<BookmarkData>().ElementAt(j);
                var vBmk = BookmarkList[j];

                // Update Cloud site cookie
                if (vBmk.ID == bmk.ID)
                {
                    bmkCam.CloudCookie = bmk.CloudCookie;
                    vBmk.CloudCookie = bmk.CloudCookie;

                    database.Update(bmkCam);
                    database.Update(vBmk);
                }
            }
        }

        /// <summary>
        /// ID 0 means unsaved. Insert lets SQLite assign the autoincrement key and writes it back
        /// into bmkInstance.ID, so the first row of a never-used table returns 1. Any other ID is
        /// updated in place, and an ID with no matching row changes nothing.
        /// </summary>
        public int SaveBookmarkData(BookmarkData bmkInstance)
        {
            lock (CollisionLock)
            {
                if (bmkInstance.ID != 0)
                {
                    database.Update(bmkInstance);
                    return bmkInstance.ID;
                }
                else
                {
                    database.Insert(bmkInstance);
                    return bmkInstance.ID;
                }
            }
        }

        /// <summary>
        /// A bookmark with ID 0 is ignored, even if it is in BookmarkList. Its channels and device
        /// configs are left untouched; DeleteSiteAssociatedChannels is the method that removes the
        /// channels.
        /// </summary>
        public void DeleteBookmarkData(BookmarkData bmk)
        {
            lock (CollisionLock)
            {
                if (bmk.ID != 0)
                {
                    database.Delete(bmk);
                    DeleteExistingBookmarkFromList(bmk);
                }
            }
        }

        /// <summary>
        /// Pairs table row i with list item i, as refreshCloudCameraInfo does. A second run would
        /// encrypt the ciphertext again. CheckConfig therefore runs this only while DBEncryptionVer
        /// is not 1 and then stores 1.
        /// </summary>
        public void updateAllDatabaseToEncrypt()
        {
            for (int i = 0; i < BookmarkList.Count; ++i)
            {
                BookmarkData bmJsonData = database.Table<BookmarkData>().ElementAt(i);
                BookmarkData viewBmk = BookmarkList[i];
                string tempPwd = bmJsonData.Password;
                string retPwd = AesEncrypt(tempPwd, XMSHttpCommand.EncryptionKey);

                bmJsonData.Password = retPwd;
                viewBmk.Password = retPwd;

                database.Update(bmJsonData);
                database.Update(viewBmk);
            }

            for (int i = 0; i < ViewInfoList.Count; ++i)
            {
                ChannelInfo chJsonData = database.Table<ChannelInfo>().ElementAt(i);
                var viewCh = ViewInfoList[i];
                string tempPwd = chJsonData.Password;
                string retPwd = AesEncrypt(tempPwd, XMSHttpCommand.EncryptionKey);

                chJsonData.Password = retPwd;
                viewCh.Password = retPwd;
                
                database.Update(chJsonData);
                database.Update(viewCh);
            }
        }

        /// <summary>
        /// On a fresh database this inserts a row already at version 1, so there is nothing to
        /// migrate. Otherwise it loads the first row. If that row holds any other version, for
        /// example 0, it encrypts the passwords and stores 1.
        /// </summary>
        public void CheckConfig()
        {
            lock (CollisionLock)
            {
                if (database.Table<ValteToConfig>().Count() == 0)
                {
                    AppConfig = new ValteToConfig();
                    AppConfig.TotalPageCount = 1;
                    AppConfig.BeingResume = false;
                    AppConfig.DBEncryptionVer = 1;
                    AppConfig.PNSToken = "";
                    database.Insert(AppConfig);
                }
                else
                {
                    AppConfig = database.Table<ValteToConfig>().First();
                    if(AppConfig.DBEncryptionVer != 1)
                    {
                        updateAllDatabaseToEncrypt();
                        AppConfig.DBEncryptionVer = 1;
                        database.Update(AppConfig);
                    }
                }
            }
            
        }
        /// <summary>
        /// First throws on an empty table; the constructor's CheckConfig call makes sure a row
        /// exists. The value comes from the table, not from AppConfig.
        /// </summary>
        public int GetTotalPageCount()
        {
            lock (CollisionLock)
            {
                var passConfig = database.Table<ValteToConfig>().First();
                return passConfig.TotalPageCount;
            }
        }
        public bool IsBeingResume()
        {
            lock (CollisionLock)
            {
                var passConfig = database.Table<ValteToConfig>().First();
                return passConfig.BeingResume;
            }
        }
        public string GetPNSTokenString()
        {
            lock (CollisionLock)
            {
                var passConfig = database.Table<ValteToConfig>().First();
                return passConfig.PNSToken;
            }
        }
        /// <summary>
        /// Writes only the stored row, as SaveResumeStatus and SavePNSTokenString also do.
        /// AppConfig keeps its old value, and only the Get methods, which read the table, see the
        /// change.
        /// </summary>
        public void SavePageCount(int pages)
        {
             
            lock (CollisionLock)
            {
                var config = database.Table<ValteToConfig>().First();
                config.TotalPageCount = pages;
                database.Update(config);
            }
        }
        public void SaveResumeStatus(bool bResume)
        {

            lock (CollisionLock)
            {
                var config = database.Table<ValteToConfig>().First();
                config.BeingResume = bResume;
                database.Update(config);
            }
        }
        public void SavePNSTokenString(string str)
        {
            lock (CollisionLock)
            {
                var config = database.Table<ValteToConfig>().First();
                config.PNSToken = str;
                database.Update(config);
            }
        }

        /// <summary>
        /// Adds to the list only. SiteId is copied from bmk.ID, so a bookmark that has not yet been
        /// saved links with SiteId 0; its Address becomes the Identifier.
        /// </summary>
        public void AddNewConnectDeviceConfig(BookmarkData bmk, int c_count)
        {
            ConnectDeviceConfigList.Add(new ConnectDeviceConfig
            {
                SiteId = bmk.ID,
                ChannelCount = c_count,
                Identifier = bmk.Address,
            });
        }

        public int SaveConnectDeviceConfig(ConnectDeviceConfig cdcfg)
        {
            lock (CollisionLock)
            {
                if (cdcfg.ID != 0)
                {
                    database.Update(cdcfg);
                    return cdcfg.ID;
                }
                else
                {
                    database.Insert(cdcfg);
                    return cdcfg.ID;
                }
            }
        }

        public void DeleteConnectDeviceConfig(ConnectDeviceConfig cdcfg)
        {
            lock (CollisionLock)
            {
                if (cdcfg.ID != 0)
                {
                    database.Delete(cdcfg);
                    DeleteExistingConnectDeviceConfigFromList(cdcfg);
                }
            }
        }

        public void DeleteExistingConnectDeviceConfigFromList(ConnectDeviceConfig cdcfg)
        {
            if (ConnectDeviceConfigList.Contains(cdcfg))
            {
                ConnectDeviceConfigList.Remove(cdcfg);
            }
        }

        public void AddNewChannelInfo(ChannelInfo chInfo)
        {
            ViewInfoList.Add(chInfo);
        }
        public int SaveChannelInfo(ChannelInfo chInfo)
        {
            lock (CollisionLock)
            {
                if (chInfo.ID != 0)
                {
                    database.Update(chInfo);
                    return chInfo.ID;
                }
                else
                {
                    database.Insert(chInfo);
                    return chInfo.ID;
                }
            }
        }

        public void DeleteChannelInfo(ChannelInfo chInfo)
        {
            lock (CollisionLock)
            {
                if (chInfo.ID != 0)
                {
                    database.Delete(chInfo);
                    DeleteExistingChannelInfoFromList(chInfo);
                }
            }
        }

        public void DeleteExistingChannelInfoFromList(ChannelInfo chInfo)
        {
            if (ViewInfoList.Contains(chInfo))
            {
                ViewInfoList.Remove(chInfo);
            }
        }

        /// <summary>
        /// Walks backwards because DeleteChannelInfo removes matches from ViewInfoList. With
        /// matches at 2 and 3, it removes 3 and then 2; walking forwards would shift 3 down into 2
        /// and skip it. Channels with ID 0 stay in the list, because DeleteChannelInfo ignores
        /// them.
        /// </summary>
        public void DeleteSiteAssociatedChannels(int bmkID)
        {
            for (int i = ViewInfoList.Count - 1; i >= 0; --i)
            {
                if (ViewInfoList[i].BookmarkID == bmkID)
                {
                    DeleteChannelInfo(ViewInfoList[i]);
                }
            }
        }

    }
}
