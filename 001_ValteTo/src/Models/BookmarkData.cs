/*
 * Holds one saved site as a SQLite row that also notifies bound views: every property setter
 * stores the value and then raises PropertyChanged with that property's name. ValteToDatabase
 * loads these rows into BookmarkList and writes them through SaveBookmarkData, keyed on ID. It
 * matches channels to a site through ChannelInfo.BookmarkID.
 */
using System.ComponentModel;
using SQLite;

namespace ValteTo.Models
{
    /// <summary>
    /// sqlite-net maps each public property with both a getter and a setter to a column of
    /// BookmarkDatas, except Visible, which is marked Ignore.
    /// </summary>
    [SQLite.TableAttribute("BookmarkDatas")]
    public class BookmarkData : INotifyPropertyChanged
    {
        int _id;
        string _sitename;
        string _address;
        string _port;
        string _real_address;
        string _real_port;
        string _rtsp_port;
        string _user;
        string _password;
        bool _iscloud;
        string _mac;
        string _cloudCookie;
        bool _httpsSupport;
        string _labelColor;
        string _siteTextColor;
        /// <summary>
        /// Starts true, so a new bookmark counts as PNSSupport-enabled until it is set otherwise.
        /// </summary>
        bool _PNSSupport = true;
        int _eventFilterType = 0;

        /// <summary>
        /// Stays 0 until the row is inserted. ValteToDatabase treats 0 as unsaved: it inserts
        /// instead of updating, and it skips the delete.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int ID
        {
            get { return _id; }
            set
            {
                _id = value;
                OnPropertyChanged("ID");
            }
        }

        public string SiteName
        {
            get { return _sitename; }
            set
            {
                _sitename = value;
                OnPropertyChanged("SiteName");
            }
        }

        public string Address
        {
            get { return _address; }
            set
            {
                _address = value;
                OnPropertyChanged("Address");
            }
        }

        public string Port
        {
            get { return _port; }
            set
            {
                _port = value;
                OnPropertyChanged("Port");
            }
        }

        public string Real_Address
        {
            get { return _real_address; }
            set
            {
                _real_address = value;
                OnPropertyChanged("Real_Address");
            }
        }

        public string Real_Port
        {
            get { return _real_port; }
            set
            {
                _real_port = value;
                OnPropertyChanged("Real_Port");
            }
        }

        public string RTSP_Port
        {
            get { return _rtsp_port; }
            set
            {
                _rtsp_port = value;
                OnPropertyChanged("RTSP_Port");
            }
        }

        public string User
        {
            get { return _user; }
            set
            {
                _user = value;
                OnPropertyChanged("User");
            }
        }

        /// <summary>
        /// After ValteToDatabase.updateAllDatabaseToEncrypt runs, the stored value is the Base64
        /// output of AesEncrypt, and an empty password stays empty.
        /// </summary>
        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                OnPropertyChanged("Password");
            }
        }

        public bool IsCloud
        {
            get { return _iscloud; }
            set
            {
                _iscloud = value;
                OnPropertyChanged("IsCloud");
            }
        }

        public string MAC
        {
            get { return _mac; }
            set
            {
                _mac = value;
                OnPropertyChanged("MAC");
            }
        }

        /// <summary>
        /// ValteToDatabase.refreshCloudCameraInfo copies this value onto every channel whose
        /// BookmarkID equals this bookmark's ID.
        /// </summary>
        public string CloudCookie
        {
            get { return _cloudCookie; }
            set
            {
                _cloudCookie = value;
                OnPropertyChanged("CloudCookie");
            }
        }

        public bool HttpsSupport
        {
            get { return _httpsSupport; }
            set
            {
                _httpsSupport = value;
                OnPropertyChanged("HttpsSupport");
            }
        }

        public string LabelColor
        {
            get { return "#0032A0"; }
            set
            {
                _labelColor = value;
                OnPropertyChanged("LabelColor");
            }
        }
        public bool PNSSupport
        {
            get { return _PNSSupport; }
            set
            {
                _PNSSupport = value;
                OnPropertyChanged("PNSSupport");
            }
        }

        public string SiteTextColor
        {
            get { return _siteTextColor; }
            set
            {
                _siteTextColor = value;
                OnPropertyChanged("SiteTextColor");
            }
        }

        public int EventFilterType 
        { 
            get { return _eventFilterType; } 
            set
            {
                _eventFilterType = value;
                OnPropertyChanged("EventFilterType");
            }
        }

        bool _visible = false;

        public BookmarkData() { }
        /// <summary>
        /// Copies every stored setting except ID and LabelColor. The copy keeps ID 0, so
        /// SaveBookmarkData inserts it as a new row instead of overwriting bmk. Visible starts
        /// false. Each assignment goes through a setter, but no handler can be attached yet, so
        /// nothing is notified.
        /// </summary>
        public BookmarkData(BookmarkData bmk)
        {
            this.SiteName = bmk.SiteName;
            this.Address = bmk.Address;
            this.Port = bmk.Port;
            this.RTSP_Port = bmk.RTSP_Port;
            this.User = bmk.User;
            this.Password = bmk.Password;
            this.Real_Address = bmk.Real_Address;
            this.Real_Port = bmk.Real_Port;
            this.IsCloud = bmk.IsCloud;
            this.MAC = bmk.MAC;
            this.CloudCookie = bmk.CloudCookie;
            this.HttpsSupport = bmk.HttpsSupport;
            this.PNSSupport = bmk.PNSSupport;
            this.SiteTextColor = bmk.SiteTextColor;
            this.EventFilterType = bmk.EventFilterType;
        }

        /// <summary>
        /// Not a column: it lives only on the in-memory object and is false on every object loaded
        /// from the table.
        /// </summary>
        [Ignore]
        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                OnPropertyChanged("Visible");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name and does nothing when no handler is attached.
        /// Each setter passes a string equal to its own property name, which is what bindings key
        /// on. The event fires even when the new value equals the old one.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
