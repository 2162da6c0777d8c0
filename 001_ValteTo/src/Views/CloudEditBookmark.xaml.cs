/*
 * Collects a cloud site name, email and password through a bound DetailsViewModel, optionally
 * prefilled from an existing BookmarkData. Saving reads the values back and opens
 * CloudListSelectPage, passing the original bookmark only when editing.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ValteTo.Models;

namespace ValteTo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CloudEditBookmark : ContentPage
    {
        DetailsViewModel detailModel { get; set; }
        /// <summary>
        /// Set only by the constructors; it picks which CloudListSelectPage constructor the save
        /// handler calls.
        /// </summary>
        bool editmode = false;
        BookmarkData selectBMK;


        public CloudEditBookmark()
        {
            InitializeComponent();
            detailModel = new DetailsViewModel();
            BindingContext = detailModel;
            editmode = false;
        }

        /// <summary>
        /// Copies the bookmark's fields into the model before they are shown, so the form opens
        /// with the stored values.
        /// </summary>
        public CloudEditBookmark(BookmarkData bmk)
        {
            InitializeComponent();
            detailModel = new DetailsViewModel();
            BindingContext = detailModel;
            detailModel.CloudSiteName = bmk.SiteName;
            detailModel.EmailAddress = bmk.User;
            detailModel.CloudPassword = bmk.Password;
            editmode = true;
            selectBMK = bmk;

        }

        async void Cloud_Setting_Save(object sender, EventArgs e)
        {
        
            string cloudName = detailModel.CloudSiteName;
            string cloudEmail = detailModel.EmailAddress;
            string cloudPassword = detailModel.CloudPassword;

            // In edit mode the original bookmark goes along with the edited values.
            if (editmode)
                await Navigation.PushAsync(new CloudListSelectPage(selectBMK, cloudName, cloudEmail, cloudPassword));
            else
                await Navigation.PushAsync(new CloudListSelectPage(cloudName, cloudEmail, cloudPassword));

 
        }



    }


}
