/*
 * Records an identifier and a channel count per site, as a row whose SiteId holds a BookmarkData
 * ID.
 */
using Xamarin.Forms;
using SQLite;


namespace ValteTo.Models
{
    [SQLite.TableAttribute("ConnectDeviceConfigs")]
    public class ConnectDeviceConfig
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public string Identifier { get; set; }

        [SQLiteNetExtensions.Attributes.ForeignKeyAttribute(typeof(BookmarkData))]
        public int SiteId { get; set; }
        public int ChannelCount { get; set; }

        public ConnectDeviceConfig(string identifier, int site, int channel_count)
        {
            this.Identifier = identifier;
            this.SiteId = site;
            this.ChannelCount = channel_count;
        }
        /// <summary>
        /// sqlite-net needs this parameterless constructor to build the rows it reads.
        /// </summary>
        public ConnectDeviceConfig()
        {

        }
    }
}
