/*
 * Provides a row of share buttons for Facebook, Twitter, WhatsApp and the system chooser, fed by a
 * ShareData whose ShareViewModel carries text, URL and image URL. Initialize must run before
 * EnableButtons or DisableButtons, since it inflates the share_view layout and finds the buttons;
 * later calls only swap the data. A tap disables every button, dispatches to the matching share
 * method, then re-enables the buttons whose app is installed. Each network is detected by asking
 * PackageManager for a launch intent for its package, while the chooser button is always enabled.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Net;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using WordOfTheDay.Droid.Utils;
using Wotd.Shared;
using Xamarin.Essentials;
using Xamarin.Facebook.Share.Model;
using Xamarin.Facebook.Share.Widget;

namespace WordOfTheDay.Droid.Views
{
    public class SharePanelView : LinearLayout
    {
        Android.Views.View _view;
        /// <summary>
        /// Guards the inflate, so repeated Initialize calls neither add a second layout nor attach
        /// duplicate click handlers.
        /// </summary>
        bool _isInitialized;

        ImageButton _fbButton;
        ImageButton _twButton;
        ImageButton _waButton;
        ImageButton _allButton;

        /// <summary>
        /// Replaced on every Initialize call and read at tap time, so the latest data is what gets
        /// shared.
        /// </summary>
        ShareData _shareData;

        const string FACEBOOK_APP_PACKAGE_NAME = "com.facebook.katana";
        const string TWITTER_APP_PACKAGE_NAME = "com.twitter.android";
        const string WHATSAPP_APP_PACKAGE_NAME = "com.whatsapp";

        public SharePanelView(Context context) : base(context)
        {
            // A LinearLayout skips its own drawing by default; SetWillNotDraw(false) in every
            // constructor lets OnDraw run.
            this.SetWillNotDraw(false);
        }

        /// <summary>
        /// Used by the Xamarin runtime when wrapping an existing Java object.
        /// </summary>
        public SharePanelView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            this.SetWillNotDraw(false);
        }

        public SharePanelView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.SetWillNotDraw(false);
        }

        public SharePanelView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            this.SetWillNotDraw(false);
        }

        public SharePanelView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            this.SetWillNotDraw(false);
        }

        public void Initialize(ShareData shareData)
        {
            _shareData = shareData;

            if (_isInitialized == false)
            {
                // Inflating with this panel as root attaches the layout's views to it and returns
                // the panel itself.
                _view = Inflate(Context, Resource.Layout.share_view, this);

                _isInitialized = true;

                _fbButton = _view.FindViewById<ImageButton>(Resource.Id.btnFacebook);
                _twButton = _view.FindViewById<ImageButton>(Resource.Id.btnTwitter);
                _waButton = _view.FindViewById<ImageButton>(Resource.Id.btnWhatsapp);
                _allButton = _view.FindViewById<ImageButton>(Resource.Id.btnAll);

                _fbButton.Click += (sender, e) => Share(ShareSocialNetwork.Facebook);
                _twButton.Click += (sender, e) => Share(ShareSocialNetwork.Twitter);
                _waButton.Click += (sender, e) => Share(ShareSocialNetwork.Whatsapp);
                _allButton.Click += (sender, e) => Share(ShareSocialNetwork.All);

                // Buttons start dimmed and disabled until a caller runs EnableButtons.
                DisableButtons();
            }
        }

        /// <summary>
        /// A network button whose app is missing keeps its current state, which after
        /// DisableButtons is dimmed and disabled.
        /// </summary>
        public void EnableButtons()
        {
            if (IsFacebookAvailable())
            {
                _fbButton.Alpha = 1f;
                _fbButton.Enabled = true;
            }

            if (IsTwitterAvailable())
            {
                _twButton.Alpha = 1f;
                _twButton.Enabled = true;
            }

            if (IsWhatsappAvailable())
            {
                _waButton.Alpha = 1f;
                _waButton.Enabled = true;
            }

            _allButton.Alpha = 1f;
            _allButton.Enabled = true;
        }

        public void DisableButtons()
        {
            _fbButton.Alpha = 0.2f;
            _fbButton.Enabled = false;
            _twButton.Alpha = 0.2f;
            _twButton.Enabled = false;
            _waButton.Alpha = 0.2f;
            _waButton.Enabled = false;
            _allButton.Alpha = 0.2f;
            _allButton.Enabled = false;
        }

        /// <summary>
        /// Sharing runs synchronously between the disable and enable calls; with null _shareData
        /// nothing is shared, but the buttons are still re-enabled.
        /// </summary>
        void Share(ShareSocialNetwork socialNetwork)
        {
            DisableButtons();

            if (_shareData != null)
            {
                switch (socialNetwork)
                {
                    case ShareSocialNetwork.All:
                        ShareToAll(_shareData);
                        break;
                    case ShareSocialNetwork.Facebook:
                        ShareToFacebook(_shareData);
                        break;
                    case ShareSocialNetwork.Twitter:
                        ShareToTwitter(_shareData);
                        break;
                    case ShareSocialNetwork.Whatsapp:
                        ShareToWhatsapp(_shareData);
                        break;
                    default:
                        break;
                }
            }

            EnableButtons();
        }

        void ShareToAll(ShareData shareData)
        {
            // Sends the image URL as plain text through the system chooser, titled by the
            // localized share_with_friends string.
            var shareIntent = new Intent(Intent.ActionSend);
            shareIntent.AddFlags(ActivityFlags.GrantReadUriPermission);
            shareIntent.PutExtra(Intent.ExtraText, shareData.Data.ImageUrl);
            shareIntent.SetType("text/plain");
            Context.StartActivity(Intent.CreateChooser(shareIntent, Localization.Get("share_with_friends")));
        }

        bool IsFacebookAvailable()
        {
            return Context.PackageManager.GetLaunchIntentForPackage(FACEBOOK_APP_PACKAGE_NAME) != null;
        }

        void ShareToFacebook(ShareData shareData)
        {
            // Checked again at tap time because the app may have been removed since the buttons
            // were enabled.
            if (IsFacebookAvailable())
            {
                AnalyticsHelper.ReportEvent("fb_share", "");

                // The builders return base types, hence the casts back to ShareHashtag and
                // ShareLinkContent.
                ShareHashtag hashtag = (ShareHashtag)new ShareHashtag.Builder().SetHashtag("#wordwordapp").Build();
                ShareLinkContent content = ((ShareLinkContent.Builder)new ShareLinkContent.Builder()
                            .SetContentUrl(Android.Net.Uri.Parse(shareData.Data.ImageUrl))
                            .SetShareHashtag(hashtag))
                            .Build();

                // The Facebook share dialog is shown on the current activity from
                // Xamarin.Essentials rather than the view's Context.
                ShareDialog.Show(Xamarin.Essentials.Platform.CurrentActivity, content);
            }
        }

        bool IsTwitterAvailable()
        {
            return Context.PackageManager.GetLaunchIntentForPackage(TWITTER_APP_PACKAGE_NAME) != null;
        }

        void ShareToTwitter(ShareData shareData)
        {
            if (IsTwitterAvailable())
            {
                AnalyticsHelper.ReportEvent("twitter_share", "");

                var intent = new Intent();
                intent.SetAction(Intent.ActionSend);
                // SetPackage targets the Twitter app directly, so no chooser appears; the title
                // extra carries the URL and the text extra the share text.
                intent.SetPackage(TWITTER_APP_PACKAGE_NAME);
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                intent.PutExtra(Intent.ExtraTitle, shareData.Data.Url);
                intent.PutExtra(Intent.ExtraText, shareData.Data.Text);
                intent.SetType("text/plain");

                Context.StartActivity(intent);
            }
        }

        bool IsWhatsappAvailable()
        {
            return Context.PackageManager.GetLaunchIntentForPackage(WHATSAPP_APP_PACKAGE_NAME) != null;
        }

        void ShareToWhatsapp(ShareData shareData)
        {
            if (IsWhatsappAvailable())
            {
                AnalyticsHelper.ReportEvent("whatsapp_share", "");

                // Same intent shape as the Twitter case, aimed at the WhatsApp package.
                var intent = new Intent();
                intent.SetAction(Intent.ActionSend);
                intent.SetPackage(WHATSAPP_APP_PACKAGE_NAME);
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                intent.PutExtra(Intent.ExtraTitle, shareData.Data.Url);
                intent.PutExtra(Intent.ExtraText, shareData.Data.Text);
                intent.SetType("text/plain");

                Context.StartActivity(intent);
            }
        }
    }

    /// <summary>
    /// Text and Url feed the Twitter and WhatsApp intents; ImageUrl feeds the chooser and the
    /// Facebook link.
    /// </summary>
    public class ShareViewModel
    {
        public string Text { get; set; }
        public string Url { get; set; }
        public string ImageUrl { get; set; }

        public ShareViewModel() { }
    }

    /// <summary>
    /// Data must be non-null when a share button is tapped, since the share methods read its
    /// members directly.
    /// </summary>
    public class ShareData
    {
        public ShareViewModel Data { get; set; }

        public ShareData() { }
    }
}
