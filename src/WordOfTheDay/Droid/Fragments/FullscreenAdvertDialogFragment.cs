/*
 * Shows a full-screen image advert in a dialog, taking an image URL and a destination URL from the
 * arguments bundle built by NewInstance. Picasso fetches the image once the view exists. Tapping
 * the image opens the destination in a browsable activity and closes the dialog, while tapping the
 * surrounding background only closes it. Because the dialog is made non-cancelable, these two taps
 * are the user's ways to close it.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using Square.Picasso;

namespace WordOfTheDay.Droid.Fragments
{
    public class FullscreenAdvertDialogFragment : AndroidX.Fragment.App.DialogFragment
    {
        public const string TAG = "FullscreenAdvertDialogFragment";

        ImageView _image;

        const string IMAGE_URL_BUNDLE_KEY = "ImageUrl";
        const string DESTINATION_URL_BUNDLE_KEY = "DestinationUrl";

        string _imageUrl;
        string _destinationUrl;

        /// <summary>
        /// The URLs go into the arguments bundle rather than fields so Android can restore them
        /// when it recreates the fragment; OnCreate reads them back.
        /// </summary>
        public static FullscreenAdvertDialogFragment NewInstance(string imageUrl, string destinationUrl)
        {
            var fragment = new FullscreenAdvertDialogFragment();
            var args = new Bundle();
            args.PutString(IMAGE_URL_BUNDLE_KEY, imageUrl);
            args.PutString(DESTINATION_URL_BUNDLE_KEY, destinationUrl);
            fragment.Arguments = args;
            return fragment;
        }

        public override void OnStart()
        {
            base.OnStart();

            if (Dialog != null)
            {
                // Runs in OnStart, after the dialog window exists, to stretch the window over the
                // whole screen. The transparent background lets the layout draw its own backdrop,
                // and 0.75 dims the activity behind it.
                Dialog.Window.SetLayout(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
                Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.Transparent));
                Dialog.Window.SetDimAmount(0.75f);
            }

        }
        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);
            // The title feature has to be removed before the dialog receives its content view,
            // which happens later in the fragment lifecycle.
            if (dialog != null) dialog.Window.RequestFeature(WindowFeatures.NoTitle);

            return dialog;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (Arguments != null)
            {
                // A missing key gives null, which leaves that URL field null for the image load
                // and the click handler below.
                _imageUrl = Arguments.GetString(IMAGE_URL_BUNDLE_KEY, null);
                _destinationUrl = Arguments.GetString(DESTINATION_URL_BUNDLE_KEY, null);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_fullscreen_advert, null);

            // Turns off dismissal by the back button and by touches outside the dialog.
            Cancelable = false;

            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            _image = view.FindViewById<ImageView>(Resource.Id.image);
            var background = view.FindViewById<ViewGroup>(Resource.Id.main_view);

            background.Click += (object sender, System.EventArgs e) =>
            {
                Dismiss();
            };

            // A missing destination URL, or one that no app opens, is logged and the dialog closes.
            _image.Click += (object sender, System.EventArgs e) =>
            {
                try
                {
                    var intent = new Intent();
                    intent.SetAction(Intent.ActionView);
                    intent.AddCategory(Intent.CategoryBrowsable);
                    intent.SetData(Android.Net.Uri.Parse(_destinationUrl));
                    StartActivity(intent);
                }
                catch (System.Exception ex)
                {
                    Wotd.Shared.ErrorLog.Log(ex);
                }

                Dismiss();
            };

            // The success callback is empty. On failure only a log entry is written, and the
            // dialog stays open with an empty image view.
            Picasso.With(Context)
                .Load(_imageUrl)
                .Into(_image, () =>
                {

                }, (e) =>
                {
                    Wotd.Shared.ErrorLog.Log(new System.Exception("Can't load fullscreen advert image " + _imageUrl));
                });
        }
    }
}
