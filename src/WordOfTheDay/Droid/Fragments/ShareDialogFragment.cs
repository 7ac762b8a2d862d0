/*
 * Shows a dialog with a share image for one word and a SharePanelView of share buttons.
 * NewInstance stores the word id in the arguments bundle and OnCreate reads it back. OnViewCreated
 * builds the image URL from the CDN address, that id and the app language code. The share panel
 * gets its ShareData and its buttons are enabled only after Picasso has loaded the image, and the
 * progress bar is hidden on either outcome. The dialog is non-cancelable, so the close icon is the
 * user's way out.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Square.Picasso;
using WordOfTheDay.Droid.Core;
using WordOfTheDay.Droid.Views;
using Wotd.Shared;

namespace WordOfTheDay.Droid.Fragments
{
    public class ShareDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
        public const string TAG = "ShareDialogFragment";

        const string WORD_ID_BUNDLE_KEY = "WordId";

        ImageView _image;

        int _wordId;
        SharePanelView _sharePanel;

        /// <summary>
        /// A call with no argument stores 0 as the word id, which then goes into the image URL as
        /// id=0.
        /// </summary>
        public static ShareDialogFragment NewInstance(int wordId = 0)
        {
            var fragment = new ShareDialogFragment();
            var args = new Bundle();
            args.PutInt(WORD_ID_BUNDLE_KEY, wordId);
            fragment.Arguments = args;
            return fragment;
        }

        public override void OnStart()
        {
            base.OnStart();

            if (Dialog != null)
            {
                // The window is full width but only as tall as its content. Its background is
                // transparent, and the activity behind it is dimmed to 0.75.
                Dialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
                Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
                Dialog.Window.SetDimAmount(0.75f);
            }

        }
        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);
            // The title feature must be removed before the dialog receives its content view.
            if (dialog != null) dialog.Window.RequestFeature(WindowFeatures.NoTitle);

            return dialog;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (Arguments != null)
            {
                _wordId = Arguments.GetInt(WORD_ID_BUNDLE_KEY, 0);
            }
        }

        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_share, null);

            // The back button and outside touches no longer dismiss the dialog; only the close
            // icon does.
            Cancelable = false;

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            var shareLabel = view.FindViewById<TextView>(Resource.Id.fragment_share_label);
            _image = view.FindViewById<ImageView>(Resource.Id.image);
            var progressBar = view.FindViewById<ProgressBar>(Resource.Id.share_progressbar);
            _sharePanel = view.FindViewById<SharePanelView>(Resource.Id.fragment_share_panel);
            var close = view.FindViewById<ImageView>(Resource.Id.close);

            shareLabel.Text = Localization.Get("share_with_friends");

            close.Click += (object sender, EventArgs e) =>
            {
                Dismiss();
            };

            // For example, word id 42 gives "{CdnUrl}/api/v1/shareword?id=42&language=" followed
            // by the code for the current app language.
            var shareImageUrl = $"{ApplicationOptions.Current.CdnUrl}/api/v1/shareword?id={_wordId}&language={Localization.GetLanguageCode(ApplicationOptions.Current.Language)}";
            var shareWebUrl = ApplicationOptions.Current.ShareLinkUrl;
            var shareText = Localization.Get("sharing_text_quiz");

            Picasso.With(Context)
                .Load(shareImageUrl)
                .Into(_image, () =>
                {
                    // The share panel receives the image URL that just loaded, together with the
                    // share link and the localized text.
                    var shareData = new ShareData
                    {
                        Data = new ShareViewModel
                        {
                            Url = shareWebUrl,
                            ImageUrl = shareImageUrl,
                            Text = shareText,
                        }
                    };

                    // The panel gets its data first and has its buttons enabled second, and both
                    // happen only in this success callback.
                    if (_sharePanel != null)
                    {
                        _sharePanel.Initialize(shareData);
                        _sharePanel.EnableButtons();
                    }

                    if (progressBar != null)
                        progressBar.Visibility = ViewStates.Gone;
                }, (e) =>
                {
                    ErrorLog.Log(new System.Exception("Can't load share image " + shareImageUrl));
                    // The spinner stops; with no image the share buttons stay off.
                    if (progressBar != null)
                        progressBar.Visibility = ViewStates.Gone;
                });
        }
    }
}
