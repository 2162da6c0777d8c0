/*
 * Edits or creates a camera bookmark on a Xamarin.Forms page. The page's fields bind to a
 * BookmarkData set as BindingContext, and either the save toolbar button or a scanned QR code
 * writes it to the app database. Both save paths encrypt the password with the database's
 * AesEncrypt before storing, update or add the entry, ask the device manager to log the device in,
 * and then navigate back. The QR path opens a ZXing scanner page, parses the scanned text and
 * decodes its password with the local AES-ECB Decrypt, which reverses the block layout that
 * Encrypt builds. A one-second timer clears the scanning flag, and OnDisappearing copies the
 * stored values back onto the bound object.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ValteTo.Models;
using System.Net.Http;
using System.Text;
using ValteTo.Constants;
using ValteTo.Services;
using ZXing;
using ZXing.Net.Mobile.Forms;
using System.Text.RegularExpressions;
using Xamarin.Essentials;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;
using ZXing.Common;
using ZXing.QrCode;

using System.IO;
using System.Security.Cryptography;

namespace ValteTo.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditBookmark : ContentPage
    {
        /// <summary>
        /// When true, leaving after a save pops to the root page instead of going back one level.
        /// </summary>
        private bool bPopToRoot = false;
        /// <summary>
        /// Starts disabled; its Elapsed handler clears isQRCodeScanning once the interval set in
        /// QRCodeScan_Clicked has passed.
        /// </summary>
        private System.Timers.Timer scanBlackTimer = null;
        /// <summary>
        /// Set when a scan starts so that further taps return early. It is cleared by the timer, by
        /// a handled scan result, or by an exception while the scanner opens.
        /// </summary>
        private bool isQRCodeScanning = false;

        /// <summary>
        /// Sets the page up for a new bookmark: a fresh BookmarkData is bound and the port text
        /// boxes start at 80 and 554.
        /// </summary>
        public EditBookmark(bool PopToRoot)
        {
            InitializeComponent();
            BookmarkData bmk = new BookmarkData();
            
            BindingContext = bmk;
            PortInput.Text = "80";
            RTSPPortInput.Text = "554";
            bPopToRoot = PopToRoot;

            if (scanBlackTimer == null)
            {
                scanBlackTimer = new System.Timers.Timer();
                scanBlackTimer.Enabled = false;
                scanBlackTimer.Elapsed += blackTimerUp;
            }
        }

        /// <summary>
        /// Sets the page up to edit the given bookmark, so every field starts from the bound object
        /// as it is.
        /// </summary>
        public EditBookmark(BookmarkData bmk, bool PopToRoot)
        {
            InitializeComponent();

            BindingContext = bmk;
            bPopToRoot = PopToRoot;

            if (scanBlackTimer == null)
            {
                scanBlackTimer = new System.Timers.Timer();
                scanBlackTimer.Enabled = false;
                scanBlackTimer.Elapsed += blackTimerUp;
            }
        }
        
        /// <summary>
        /// Saves only after the name check passes. The device login and the navigation back happen
        /// after either the update path or the insert path.
        /// </summary>
        async void Save_ToolbarItem_Clicked(object sender, EventArgs e)
        {
            var database = ((App)App.Current).GetDatabase();
            var bmk = BindingContext as BookmarkData;                        

            //check input valid
            bool valid = await CheckBookmarkDataValid(bmk);
            if (!valid)
            {
                return;
            }

            // The site color follows PNSSupport: "MediumSeaGreen" when true, "LightGray"
            // otherwise.
            if (bmk.PNSSupport == true)
            {
                bmk.SiteTextColor = "MediumSeaGreen";
            }
            else
            {
                bmk.SiteTextColor = "LightGray";
            }

            // A stored record with this ID means this is an edit; otherwise the bookmark is new.
            var exsitingItem = database.GetBookmarkdata(bmk.ID);
            if (exsitingItem != null)
            {
                // The stored password is already encrypted, and an untouched field still holds
                // that same text. Only a changed, newly typed password differs, so only that one
                // is encrypted here; encrypting the unchanged text again would store it encrypted
                // twice.
                if (exsitingItem.Password != bmk.Password)
                {
                    string realPassword = bmk.Password;
                    string EncryptString = ((App)App.Current).GetDatabase().AesEncrypt(realPassword, XMSHttpCommand.EncryptionKey);
                    bmk.Password = EncryptString;
                }

                ((App)App.Current).LiveViewInstanse.refreshConfigByBookSite(bmk);

                //existing modify -----------------------------------------------------
                database.SaveBookmarkData(bmk);

                int milliseconds = 500;
                await System.Threading.Tasks.Task.Delay(milliseconds);
            }
            else
            {
                //new added -----------------------------------------------------
                bmk.IsCloud = false;

                //Aes Encrypt
                string realPassword = bmk.Password;
                string EncryptString = ((App)App.Current).GetDatabase().AesEncrypt(realPassword, XMSHttpCommand.EncryptionKey);
                bmk.Password = EncryptString;

                // Only a positive returned ID adds the bookmark to the bookmark list.
                int resID = database.SaveBookmarkData(bmk);
                if (resID > 0)
                {
                    database.AddNewBookmarkToList(bmk);
                }
            }

            ((App)App.Current).DeviceManagerInstanse.PNSLoginDevice(bmk);

            if (bPopToRoot)
            {
                await Navigation.PopToRootAsync();
            }
            else
            {
                await Navigation.PopAsync();
            }
        }

        //string all chars are ' '
        private bool CheckAllEmptyString(string str)
        {
            // An empty string also returns true. Only the space character counts as blank, so a
            // name made of tabs passes.
            foreach (char c in str)
            {
                if(c != ' ')
                {
                    return false;
                }
            }
            return true;
        }

        //check bmk valid
        private async System.Threading.Tasks.Task<bool> CheckBookmarkDataValid(BookmarkData bmk)
        {
            // The site name is the only field checked; a null, empty or all-space name shows an
            // alert and stops the save.
            if (bmk.SiteName == null || bmk.SiteName == "" || CheckAllEmptyString(bmk.SiteName))
            {
                await DisplayAlert("Draretia", AppStringResources.Enter_Non_Empty_Name/*"Please enter a non-empty name!"*/, AppStringResources.OK/*Resource*/);
                return false;
            }

            return true;
        }

        [Obsolete]
        async void QRCodeScan_Clicked(object sender, EventArgs e)
        {
            // Asks for camera access before the scanner page opens; this happens before the busy
            // check below.
            await CheckCameraPermissionOtherwiseItWontWorkOnFirstUse();

            if (isQRCodeScanning) return;

            isQRCodeScanning = true;

            //===
            if (scanBlackTimer != null && scanBlackTimer.Enabled == false)
            {
                // Each accepted tap starts this one-second timer unless it is already running. Its
                // handler clears isQRCodeScanning, so taps within that second are ignored even if
                // no code has been read yet.
                scanBlackTimer.Interval = 1000;
                scanBlackTimer.Enabled = true;
                scanBlackTimer.Start();
            }
            //===

            try
            {
                // The scanner page is pushed on top of this page, and the result handler pops it
                // before parsing.
                ZXingScannerPage scan = new ZXingScannerPage();
                scan.AutoFocus();
                await Navigation.PushAsync(scan);                

                string ipString = "";
                string portString = "";
                string accountString = "";
                string passwordString = "";
                string decodePwdString = "";
                string rtspString = "";

                // Saves the bound bookmark much like Save_ToolbarItem_Clicked, but skips the name
                // check and the site color.
                scan.OnScanResult += (result) =>
                {
                    // The scanner goes on reporting the code it sees until it is stopped.
                    scan.IsScanning = false;
                    // Navigation and alerts have to run on the UI thread, and the scan callback is
                    // not guaranteed to arrive there.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Navigation.PopAsync();

                        // Expects "http" followed by any number of "s", then "://", a host up to
                        // the last colon before '?', and a numeric port. The query must follow in
                        // the fixed order user, password, rtsp_port.
                        Regex rx = new Regex(@"http[s]*://([^\?]+):(\d+)\?user=([^&]+)&password=([^&]+)&rtsp_port=([\d]+)");
                        var m = rx.Match(result.Text);

                        // When the text does not match, every group value is "". Decrypt("") then
                        // gives null, so the check below shows the error alert.
                        ipString = m.Groups[1].Value;
                        portString = m.Groups[2].Value;
                        accountString = m.Groups[3].Value;
                        passwordString = m.Groups[4].Value;
                        decodePwdString = Decrypt(m.Groups[4].Value);
                        rtspString = m.Groups[5].Value;

                        // A password that Decrypt cannot read counts as a bad code, just like a
                        // missing field.
                        if (ipString == "" || portString == "" || accountString == "" || rtspString == "" || decodePwdString == null)
                        {
                            await DisplayAlert("", AppStringResources.Scan_QRCode_Error, AppStringResources.OK);
                        }
                        else
                        {
                            var database = ((App)App.Current).GetDatabase();
                            var bmk = BindingContext as BookmarkData;

                            // The host doubles as the site name, replacing any name typed before
                            // scanning.
                            bmk.SiteName = ipString;
                            bmk.Address = ipString;
                            bmk.Port = portString;
                            bmk.RTSP_Port = rtspString;
                            bmk.User = accountString;
                            // The decrypted plain password goes here and is encrypted with the app
                            // key below before storing.
                            bmk.Password = decodePwdString;

                            var exsitingItem = database.GetBookmarkdata(bmk.ID);
                            if (exsitingItem != null) //existing modify
                            {
                                // As in the toolbar save, only a password that differs from the
                                // stored encrypted one gets encrypted.
                                if (exsitingItem.Password != bmk.Password)
                                {
                                    string realPassword = bmk.Password;
                                    string EncryptString = ((App)App.Current).GetDatabase().AesEncrypt(realPassword, XMSHttpCommand.EncryptionKey);
                                    bmk.Password = EncryptString;
                                }

                                ((App)App.Current).LiveViewInstanse.refreshConfigByBookSite(bmk);

                                //existing modify -----------------------------------------------------
                                database.SaveBookmarkData(bmk);

                                int milliseconds = 500;
                                await System.Threading.Tasks.Task.Delay(milliseconds);
                            }
                            else
                            {
                                //new added -----------------------------------------------------
                                bmk.IsCloud = false;

                                //Aes Encrypt
                                string realPassword = bmk.Password;
                                string EncryptString = ((App)App.Current).GetDatabase().AesEncrypt(realPassword, XMSHttpCommand.EncryptionKey);
                                bmk.Password = EncryptString;


                                int resID = database.SaveBookmarkData(bmk);
                                if (resID > 0)
                                {
                                    database.AddNewBookmarkToList(bmk);
                                }
                            }

                            ((App)App.Current).DeviceManagerInstanse.PNSLoginDevice(bmk);
                            // This pop leaves the edit page; the scanner page was already popped
                            // above.
                            if (bPopToRoot)
                            {
                                await Navigation.PopToRootAsync();
                            }
                            else
                            {
                                await Navigation.PopAsync();
                            }
                        }

                        // Cleared only after the alert, or the whole save and navigation, has
                        // finished.
                        isQRCodeScanning = false;
                    }
                    );
                };
            }
            catch(Exception ex)
            {
                // Opening the scanner failed; clearing the flag lets the next tap try again.
                isQRCodeScanning = false;
            }
        }

        /// <summary>
        /// Runs on a timer thread. It stops the timer so it fires once per scan, and lets new taps
        /// start a scan.
        /// </summary>
        protected void blackTimerUp(object sender, System.Timers.ElapsedEventArgs e)
        {
            scanBlackTimer.Stop();
            scanBlackTimer.Enabled = false;
            isQRCodeScanning = false;
        }

        [Obsolete]
        async System.Threading.Tasks.Task<bool> CheckCameraPermissionOtherwiseItWontWorkOnFirstUse()
        {
            try
            {
                // Returns true only when camera access ends up Granted; every other status, or an
                // exception, gives false.
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Camera);
                if (status != PermissionStatus.Granted)
                {
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Camera))
                    {
                    }

                    // The request result replaces the status only when it has an entry for the
                    // camera.
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Camera);
                    if (results.ContainsKey(Permission.Camera))
                        status = results[Permission.Camera];
                }

                if (status == PermissionStatus.Granted)
                {
                    return true;
                }
                else if (status != PermissionStatus.Unknown)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                //Something went wrong
                return false;
            }

            return false;
        }      

        /// <summary>
        /// Builds a 16-byte AES-128 key from the UTF-8 bytes of the first 16 characters and fills
        /// the rest with zero bytes. For example, "abc" gives 'a', 'b', 'c' followed by 13 zero
        /// bytes.
        /// </summary>
        public byte[] setkey(string inkey)
        {
            byte[] key = new byte[16];
            string ssskey = inkey;
            if (inkey.Length > 16)
            {
                ssskey = inkey.Substring(0, 16);
            }
            for (int i = 0; i < 16; i++)
            {
                if (i < ssskey.Length)
                    key[i] = Encoding.UTF8.GetBytes(ssskey)[i];
                else
                    key[i] = 0x00;
            }
            return key;
        }

        
        /// <summary>
        /// Pads the text with "\0" until its byte length is a multiple of 16, then appends a
        /// 16-byte trailer block: 16 plus the pad count, followed by 15 zeros. For "abc" (3 bytes)
        /// that is 13 zeros, then 29 and 15 zeros, 32 bytes in all. The result is encrypted with
        /// AES-ECB and returned as Base64.
        /// </summary>
        public string Encrypt(string input)
        {
            string plainText = "";
            int add = 0;
            if (Encoding.UTF8.GetBytes(input).Length % 16 != 0)
            {
                add = 16 - (Encoding.UTF8.GetBytes(input).Length % 16);
            }
            plainText = input;
            for (int i = 0; i < add; i++)
            {
                plainText += "\0";
            }
            plainText += ((char)(16 + (add % 16))).ToString();
            for (int i = 0; i < (16 - 1); i++)
            {
                plainText += "\0";
            }

            byte[] plainbyte = Encoding.UTF8.GetBytes(plainText);
            Aes aes = Aes.Create();

            aes.Key = setkey("YOUR_QR_CODE_KEY");
            aes.Mode = CipherMode.ECB;
            // PaddingMode.None needs whole 16-byte blocks, which the layout above always provides.
            aes.Padding = PaddingMode.None;
            ICryptoTransform crypto = aes.CreateEncryptor();
            byte[] encrypto = crypto.TransformFinalBlock(plainbyte, 0, plainbyte.Length);
            return Convert.ToBase64String(encrypto, 0, encrypto.Length);

        } 

        public string Decrypt(string input)
        {
            // A text that is not a password made by Encrypt gives null.
            if (input.CompareTo("") == 0)
            {
                return null;
            }
            byte[] inputData;
            try
            {
                inputData = Convert.FromBase64String(input);
            }
            catch (Exception ex)
            {
                return null;
            }

            Aes aes = Aes.Create();

            aes.Key = setkey("YOUR_QR_CODE_KEY");
            aes.Mode = CipherMode.ECB;
            aes.Padding = PaddingMode.None;
            try
            {
                ICryptoTransform crypto = aes.CreateDecryptor();
                // Input that is not a whole number of blocks throws here and gives null.
                byte[] plainbyte = crypto.TransformFinalBlock(inputData, 0, inputData.Length);
                string tmp = Encoding.UTF8.GetString(plainbyte);
                // The first byte of the last block holds the pad count plus 16. In the "abc"
                // example byte 16 is 29, and 32 - 29 leaves the 3 characters "abc".
                int padLen = plainbyte[plainbyte.Length - 16];

                string opt = tmp.Substring(0, tmp.Length - padLen);

                return opt;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void PNSToggled(object sender, ToggledEventArgs args)
        {
        }

        /// <summary>
        /// When the page closes, a record already in the database overwrites the bound object's
        /// fields, which drops edits that were never saved. After a save these are the values just
        /// stored. A new, unsaved bookmark is left as it is.
        /// </summary>
        protected override void OnDisappearing()
        {
            var database = ((App)App.Current).GetDatabase();
            var bmk = BindingContext as BookmarkData;
            var exsitingItem = database.GetBookmarkdata(bmk.ID);

            if (exsitingItem != null)
            {
                bmk.SiteName = exsitingItem.SiteName;
                bmk.Address = exsitingItem.Address;
                bmk.Port = exsitingItem.Port;
                bmk.RTSP_Port = exsitingItem.RTSP_Port;
                bmk.User = exsitingItem.User;
                // Restores the stored, encrypted password, which Save compares against to tell
                // whether it changed.
                bmk.Password = exsitingItem.Password;
                bmk.PNSSupport = exsitingItem.PNSSupport;
            }
        }

    }
}
