/*
 * Holds a cloud site's name, email address and password as bindable strings; each setter stores
 * only a different value and then raises PropertyChanged with its property's name.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ValteTo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public class DetailsViewModel : INotifyPropertyChanged
    {
        private string cloudName;
        private String cloudEmail;
        private string cloudPassword;

        /// <summary>
        /// Null until something subscribes, hence the ?. invoke in each setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public string CloudSiteName
        {
            get { return cloudName; }
            set {
                // String != compares by value, so reassigning equal text neither stores nor
                // notifies, while null versus "" counts as a change.
                if (cloudName != value)
                {
                    cloudName = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CloudSiteName)));

                }
            }
        }

        public string EmailAddress
        {
            get { return cloudEmail; }
            set
            {
                if (cloudEmail != value)
                {
                    cloudEmail = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(EmailAddress)));

                }
            }
        }
        public string CloudPassword
        {
            get { return cloudPassword; }
            set
            {
                if (cloudPassword != value)
                {
                    cloudPassword = value;
                    // Listeners get only the name and read the new value back through the getter.
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CloudPassword)));

                }
            }
        }

    }
}
