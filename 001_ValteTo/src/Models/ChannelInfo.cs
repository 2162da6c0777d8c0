/*
 * Holds one channel as a plain SQLite row in ChannelInfos, with auto-properties and no change
 * notification. ValteToDatabase loads all rows into ViewInfoList and saves each one by ID. It ties
 * a channel to its site through BookmarkID.
 */
using System;
using Xamarin.Forms;
using SQLite;


namespace ValteTo.Models
{
    [SQLite.TableAttribute("ChannelInfos")]
    public class ChannelInfo
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }

        /// <summary>
        /// Holds the BookmarkData.ID of the owning site; DeleteSiteAssociatedChannels and
        /// refreshCloudCameraInfo select channels by this value.
        /// </summary>
        public int BookmarkID { get; set; }
        public string Account { get; set; }
        public int ChInSite { get; set; }
        public int Http_Port { get; set; }
        public string SiteIP { get; set; }
        public string ChannelIP { get; set; }
        public string Mac { get; set; }
        public string Model { get; set; }
        /// <summary>
        /// Encrypted along with BookmarkData.Password by the one-time migration in
        /// ValteToDatabase.updateAllDatabaseToEncrypt.
        /// </summary>
        public string Password { get; set; }
        public string Protocol { get; set; }
        public int Rtsp_Port { get; set; }
        public string Title { get; set; }
        public int Type { get; set; }
        public int DisplayIndex { get; set; }
        public bool ChannelEnabled { get; set; }
        public int StreamType { get; set; }
        public bool isCloud { get; set; }
        public string CloudCookie { get; set; }
        public bool isOriginalRatio { get; set; }
        public bool isAudioEnabled { get; set; }
        public bool isHardwareDecode { get; set; }
        public bool isConnectInValid { get; set; }
        public string LabelColor { get; set; }
        public int channelListIdx { get; set; }
        public string eventType { get; set; }
        public string eventListUTCTime { get; set; }
        public int eventListChannel { get; set; }
        public int eventListOptionIdx { get; set; }
        public string eventListReadFlag { get; set; }
        public int eventHDDIdx { get; set; }
        public int eventListID { get; set; }

        /// <summary>
        /// sqlite-net builds the rows it reads through a parameterless constructor, so this one has
        /// to remain.
        /// </summary>
        public ChannelInfo()
        {

        }
    }
}
