/*
 * Holds app-wide settings as rows of ValteToConfigs; ValteToDatabase reads and writes only the
 * first row.
 */
using SQLite;
using System.ComponentModel;
using Xamarin.Forms;

namespace ValteTo.Models
{
    [SQLite.TableAttribute("ValteToConfigs")]
    public class ValteToConfig : INotifyPropertyChanged
    {
        [PrimaryKey, AutoIncrement]
        public int ID { get; set; }
        public int TotalPageCount { get; set; }
        public bool BeingResume { get; set; }
        /// <summary>
        /// Left at 0 by the constructor. CheckConfig sets it to 1 on a new row, and it runs the
        /// password migration when a stored row holds any other value.
        /// </summary>
        public int DBEncryptionVer { get; set; }
        public string PNSToken { get; set; }
        public ValteToConfig()
        {
            TotalPageCount = 1;
            BeingResume = false;
            PNSToken = "";
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
