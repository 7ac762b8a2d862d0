/*
 * Shows one word in an Android fragment, picked either by a numeric word id or by a date passed in
 * the fragment's argument bundle. OnCreate reads those arguments into _wordId and _wordDate.
 * OnViewCreated then finds the views, puts the screen into a loading state, wires the button
 * handlers and awaits SetWord. SetWord fetches the word from the repository and hands it to
 * UpdateViews. UpdateViews either fills in the word details, likes and optional video and stores
 * the word in _word, _wordId and _wordDate, or, with no word, shows a future-date placeholder or
 * keeps the loader. The handlers read those shared fields, so they act on whichever word was last
 * shown.
 */
using System;
using Android.Views;
using Android.Widget;
using System.Globalization;
using System.Threading.Tasks;
using WordOfTheDay.Droid.Core;
using Android.OS;
using Wotd.Shared;
using WOTD.Shared;
using FFImageLoading.Cross;
using System.Collections.Generic;
using Square.Picasso;
using FFImageLoading;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using MvvmCross;
using Android.Media;
using WordOfTheDay.Droid.Utils;
using WOTD.Shared.Mvvm.Models.Enums;
using Xamarin.Essentials;
using WOTD.Shared.Mvvm.Utils;
using WOTD.Shared.Mvvm.Models;
using WordOfTheDay.Droid.Core.Mvvm.Views;
using Android.Net;
using Android.Content;
using Android.Webkit;
using AndroidX.Browser.CustomTabs;
using Word = Wotd.Shared.Word;

namespace WordOfTheDay.Droid.Fragments
{
    public class WordFragment : BaseFragment
    {
        /// <summary>
        /// Argument bundle keys. NewInstance sets only one of them, so OnCreate's read of the other
        /// falls back to its default of 0.
        /// </summary>
        private const string WORD_ID_BUNDLE_KEY = "WordId";
        private const string WORD_DATE_BUNDLE_KEY = "WordDate";

        private ViewGroup _wordInfoContainer;
        private ViewGroup _tomorrowWordContainer;
        private ViewGroup _wordFooterContainer;
        private MvxSvgCachedImageView _appLogo;
        private MvxCachedImageView _appPromoImage;
        private ProgressBar _loader;
        private TextView _textWordDate;
        private TextView _textWord;
        private ImageView _imageListenButton;
        private ImageView _videoPreview;
        private TextView _textTranscription;
        private TextView _textClass;
        private TextView _textDescription;
        private TextView _textExamples;
        private TextView _textLikeButton;
        private TextView _textGoogleLinkButton;
        private ImageButton _btnRandom;
        private ImageButton _btnAdvert;
        private ImageButton _btnShare;
        private WebView _videoWebView;

        /// <summary>
        /// Zero means no id was given, and OnViewCreated then falls back to the date.
        /// </summary>
        private int _wordId;
        /// <summary>
        /// DateTime.MinValue marks a missing date; the code compares against it rather than testing
        /// for null.
        /// </summary>
        private DateTime _wordDate;
        /// <summary>
        /// Stays null until UpdateViews receives a word, and the share, search and analytics steps
        /// check it before using it.
        /// </summary>
        private Word? _word;
        /// <summary>
        /// Culture for the app language, used in every "dd MMM yyyy" date format in this fragment.
        /// </summary>
        private readonly CultureInfo _culture = Localization.GetCulture(ApplicationOptions.Current.Language);

        /// <summary>
        /// Android recreates fragments through a public parameterless constructor, so all
        /// identifying data must travel in Arguments rather than in constructor parameters.
        /// </summary>
        public WordFragment() 
        { 
        }

        /// <summary>
        /// Only the id key is stored, so OnCreate reads date ticks as 0 and sets _wordDate to
        /// MinValue.
        /// </summary>
        public static WordFragment NewInstance(int wordId)
        {
            var fragment = new WordFragment();
            var bundle = new Bundle();
            bundle.PutInt(WORD_ID_BUNDLE_KEY, wordId);
            fragment.Arguments = bundle;
            return fragment;
        }

        public static WordFragment NewInstance(DateTime date)
        {
            var fragment = new WordFragment();
            var bundle = new Bundle();
            // A DateTime cannot go into a Bundle directly, so it is stored as its Ticks count and
            // rebuilt in OnCreate; the rebuilt value has Unspecified kind.
            bundle.PutLong(WORD_DATE_BUNDLE_KEY, date.Ticks);
            fragment.Arguments = bundle;
            return fragment;
        }

        public override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (Arguments != null)
            {
                _wordId = Arguments.GetInt(WORD_ID_BUNDLE_KEY, 0);
                var dateTicks = Arguments.GetLong(WORD_DATE_BUNDLE_KEY, 0);
                // Ticks of 0 or less become MinValue, the "no date" marker checked throughout the
                // class.
                _wordDate = dateTicks > 0 ? new DateTime(dateTicks) : DateTime.MinValue;
            }
        }

        public override View? OnCreateView(LayoutInflater inflater, ViewGroup? container, Bundle? savedInstanceState)
        {
            // attachToRoot is false because the fragment manager attaches the returned view to the
            // container itself.
            return inflater.Inflate(Resource.Layout.fragment_word, container, false);
        }

        /// <summary>
        /// Handlers are all wired before the await on SetWord, so buttons already respond while the
        /// word loads; those that need _word do nothing until it is set.
        /// </summary>
        public override async void OnViewCreated(View view, Bundle? savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            _wordInfoContainer = view.FindViewById<ViewGroup>(Resource.Id.word_container)!;
            _wordFooterContainer = view.FindViewById<ViewGroup>(Resource.Id.word_footer)!;
            _appLogo = view.FindViewById<MvxSvgCachedImageView>(Resource.Id.logo_app)!;
            _loader = view.FindViewById<ProgressBar>(Resource.Id.loading_view)!;
            _tomorrowWordContainer = view.FindViewById<ViewGroup>(Resource.Id.word_tomorrow_container)!;
            _textWordDate = view.FindViewById<TextView>(Resource.Id.text_date)!;
            _textWord = view.FindViewById<TextView>(Resource.Id.text_word)!;
            _imageListenButton = view.FindViewById<ImageView>(Resource.Id.image_listen)!;
            _textTranscription = view.FindViewById<TextView>(Resource.Id.text_transcription)!;
            _textClass = view.FindViewById<TextView>(Resource.Id.text_word_class)!;
            _textDescription = view.FindViewById<TextView>(Resource.Id.text_desc)!;
            _textExamples = view.FindViewById<TextView>(Resource.Id.text_examples)!;
            _textLikeButton = view.FindViewById<TextView>(Resource.Id.button_like)!;
            _textGoogleLinkButton = view.FindViewById<TextView>(Resource.Id.button_google_link)!;
            _btnRandom = view.FindViewById<ImageButton>(Resource.Id.button_random)!;
            _btnAdvert = view.FindViewById<ImageButton>(Resource.Id.button_advert)!;
            _btnShare = view.FindViewById<ImageButton>(Resource.Id.button_share)!;
            _videoWebView = view.FindViewById<WebView>(Resource.Id.webview_video)!;
            _videoPreview = view.FindViewById<ImageView>(Resource.Id.image_video_preview)!;
            _appPromoImage = view.FindViewById<MvxCachedImageView>(Resource.Id.image_app_promo)!;

            // The SVG source text is rewritten before rendering, so black fills are drawn as black
            // with an alpha of 0x30 (48 of 255, about 19% opacity).
            _appLogo.ReplaceStringMap = new Dictionary<string, string>
            {
                { "fill=\"black\"", "fill=\"#30000000\"" }
            };
            _appLogo.ImagePath = "resource://WOTD.Shared.Mvvm.Resources.Vector.Light.Localized.es.logo_slim.svg?assembly=WOTD.Shared.Mvvm";
            _appPromoImage.ClipToOutline = true;
            _appPromoImage.SetScaleType(ImageView.ScaleType.CenterCrop);

            // Starting state: only the loader shows. The footer is Invisible rather than Gone, so
            // it still takes its space in the layout.
            _loader.Visibility = ViewStates.Visible;
            _tomorrowWordContainer.Visibility = ViewStates.Gone;
            _wordInfoContainer.Visibility = ViewStates.Gone;
            _wordFooterContainer.Visibility = ViewStates.Invisible;
            _appPromoImage.Visibility = ViewStates.Gone;
            _imageListenButton.Visibility = ViewStates.Visible;

            // A known date is shown at once; a fragment created by id shows its date only after
            // UpdateViews runs.
            if (this._wordDate > DateTime.MinValue)
            {
                _textWordDate.Text = string.Format(_culture, "{0:dd MMM yyyy}", _wordDate);
            }

            // Tapping the logo asks the grandparent MainScreenView to jump to today; it does
            // nothing if the fragment is not nested two levels under one.
            _appLogo.Click += (sender, e) =>
            {
                (ParentFragment?.ParentFragment as MainScreenView)?.SetCurrentDate(DateTime.Now.Date).Forget();
            };

            // Toggles the word in the saved favorites list. The word is fetched again by _wordId,
            // with the same false argument SetWord uses, rather than taken from _word.
            _textLikeButton.Click += async (sender, e) =>
            {
                var repo = await WordRepository.Create(ApplicationOptions.Current);
                var word = await repo.GetAsync(_wordId, false);

                if (word == null)
                {
                    ErrorLog.Log(new Exception($"WordFragment OnViewCreated: can't get word from DB and server, word ID: {this._wordId}"));
                    return;
                }

                AnalyticsHelper.ReportEvent("like_click");
                var likesCount = word.LikesCount;
                var ids = Settings.FavoriteWordIds;
                // For example, if word 42 is already a favorite it is removed and its count
                // changed by -1; otherwise it is added and changed by +1. The count that
                // UpdateLikesCount returns is what gets displayed.
                if (ids.Contains(word.Id))
                {
                    ids.Remove(word.Id);
                    likesCount = await repo.UpdateLikesCount(word.Id, word.LikesCount, -1);
                }
                else
                {
                    ids.Add(word.Id);
                    likesCount = await repo.UpdateLikesCount(word.Id, word.LikesCount, +1);
                }

                // UpdateLikesButton reads Settings.FavoriteWordIds to choose the icon, so the
                // edited list must be assigned back before it is called.
                Settings.FavoriteWordIds = ids;
                UpdateLikesButton(_textLikeButton, word.Id, likesCount);
            };

            _textGoogleLinkButton.Click += (sender, e) =>
            {
                // Tomorrow's page shows the footer with no word loaded: there is nothing to search.
                if (_word == null)
                    return;

                AnalyticsHelper.ReportEvent("googlesearch_click");

                // The search query is the word's ClearName, and the interface language is the
                // locale string in lower case; the page opens in a Custom Tab using the button's
                // Context.
                var googleUrl = $"https://www.google.com/search?q={_word.ClearName}&ie=UTF-8&oe=UTF-8&hl={ApplicationOptions.Current.Locale.ToString().ToLower()}";
                var intentBuilder = new CustomTabsIntent.Builder();
                var intent = intentBuilder.Build();
                intent.LaunchUrl(_textGoogleLinkButton.Context, Android.Net.Uri.Parse(googleUrl));
            };

            _imageListenButton.Click += (sender, e) =>
            {
                try
                {
                    AnalyticsHelper.ReportEvent("listen_click");

                    var settingsService = Mvx.IoCProvider.Resolve<ISettingsService>();
                    // The voice enum's description text has underscores turned into hyphens before
                    // it is placed in the request URL.
                    var voice = settingsService.PronunciationVoice.ToDescription().Replace("_", "-");
                    var languageCode = Localization.GetLanguageCode(ApplicationOptions.Current.Language);

                    var url = $"{ApplicationOptions.Current.CdnUrl}/api/v1/listenword?id={_word.Id}&language={languageCode}&voice={voice}";
                    var mediaPlayer = new MediaPlayer();
                    mediaPlayer.SetDataSource(url);
                    // Prepare blocks until the audio stream at the URL is ready. Errors from setup
                    // or playback start go to the catch block and are logged.
                    mediaPlayer.Prepare();
                    // Completion restores the dimmed button and releases the player; it is
                    // attached before Start so it is in place when playback ends.
                    mediaPlayer.Completion += (snder, args) =>
                    {
                        _imageListenButton.Alpha = 1f;
                        mediaPlayer.Release();
                    };
                    mediaPlayer.Start();
                    // The button is dimmed to 40% while audio plays.
                    _imageListenButton.Alpha = 0.4f;
                }
                catch (Exception ex)
                {
                    ErrorLog.Log(ex);
                }
            };

            _btnShare.Click += (sender, e) =>
            {
                // Sharing needs a loaded word; on the tomorrow placeholder the share button is
                // hidden and this check blocks the tap.
                if (_word != null)
                {
                    AnalyticsHelper.ReportEvent("share_click");
                    var dialog = ShareDialogFragment.NewInstance(_word.Id);
                    dialog.Show(Activity.SupportFragmentManager, "ShareDialogFragment");
                }
            };

            _btnRandom.Click += (sender, e) =>
            {
                AnalyticsHelper.ReportEvent("random_click");
                (ParentFragment?.ParentFragment as MainScreenView)?.ShowRandomWord().Forget();
            };

            // Looks for an advert of either type. The advert button shows only if one is found; a
            // failed image load is logged and the button stays visible.
            var advert = AdvertRepository.SharedRepository.FindAdvert(new List<AdvertType>() { AdvertType.FullscreenPhoneImage, AdvertType.AppPromo });

            if (advert != null)
            {
                _btnAdvert.Visibility = ViewStates.Visible;
                Picasso.With(Context)
                    .Load(advert.ButtonImageUrl)
                    .Into(_btnAdvert, () => { }, e => { ErrorLog.Log(new Exception("Can't load button advert image " + advert.ButtonImageUrl)); });

                _btnAdvert.Click += (sender, e) =>
                {
                    // App-promo adverts open DestinationUrl in whatever activity handles it; a
                    // failure to start that activity is logged.
                    if (advert.Type == AdvertType.AppPromo)
                    {
                        try
                        {
                            var intent = new Intent();
                            intent.SetAction(Intent.ActionView);
                            intent.AddCategory(Intent.CategoryBrowsable);
                            intent.SetData(Android.Net.Uri.Parse(advert.DestinationUrl));
                            StartActivity(intent);
                        }
                        catch (Exception ex)
                        {
                            ErrorLog.Log(ex);
                        }
                    }
                    else if (advert.Type == AdvertType.FullscreenPhoneImage)
                    {
                        var advertDialog = FullscreenAdvertDialogFragment.NewInstance(advert.FullscreenImageUrl, advert.DestinationUrl);

                        // The fullscreen dialog uses the parent fragment's FragmentManager and is
                        // shown only when the fragment sits under a MainScreenView.
                        if (this.ParentFragment?.ParentFragment is MainScreenView)
                        {
                            advertDialog.Show(
                                this.ParentFragment.FragmentManager,
                                "FullscreenAdvertDialogFragment");
                        }
                    }
                };
            }
            else
            {
                _btnAdvert.Visibility = ViewStates.Gone;
            }

            // An id takes precedence over a date. If neither is set, nothing is fetched and the
            // screen stays in its loading state.
            if (_wordId > 0)
            {
                await SetWord(_wordId);
            }
            else if (_wordDate > DateTime.MinValue)
            {
                await SetWord(_wordDate);
            }

            // Runs after loading. It reports word_view with the word's name, or tomorrow_view when
            // no word was found and the date is after today.
            if (_word != null)
            {
                AnalyticsHelper.ReportEvent("word_view", _word.ClearName);
            }
            else if (_wordDate > DateTime.Now.Date)
            {
                AnalyticsHelper.ReportEvent("tomorrow_view");
            }
        }

        /// <summary>
        /// The repository result, which may be null, goes straight to UpdateViews, so a missing id
        /// leaves the loader showing.
        /// </summary>
        public async Task SetWord(int wordId)
        {
            var repo = await WordRepository.Create(ApplicationOptions.Current);
            var word = await repo.GetAsync(wordId, false);
            UpdateViews(word);
        }

        /// <summary>
        /// Tries GetByDateAsync first. For today or an earlier date that returns nothing, it
        /// retries with GetAsync(date, true). Future dates skip the retry, so for example tomorrow
        /// reaches UpdateViews as null and gets the placeholder.
        /// </summary>
        public async Task SetWord(DateTime date)
        {
            var repo = await WordRepository.Create(ApplicationOptions.Current);
            var word = await repo.GetByDateAsync(date, false);

            if (word == null)
            {
                if (date <= DateTime.Now.Date)
                {
                    word = await repo.GetAsync(date, true);
                }
            }

            UpdateViews(word);
        }

        /// <summary>
        /// Brings the preview image back and runs the stop script in the web view; the embedded
        /// page itself stays loaded.
        /// </summary>
        public void StopVideo()
        {
            _videoPreview.Visibility = ViewStates.Visible;
            _videoWebView?.EvaluateJavascript(YoutubeHelper.StopKeyScript, null);
        }

        /// <summary>
        /// Has three outcomes: a future-date placeholder, a loading state, or the full word
        /// display.
        /// </summary>
        private void UpdateViews(Word? word)
        {
            if (word == null)
            {
                // No word and a date after today: show the tomorrow container, either with the
                // configured app promo or with the date and footer.
                if (_wordDate > DateTime.Now.Date)
                {
                    var config = Mvx.IoCProvider.Resolve<IConfigurationService>();
                    var appPromo = config?.AppConfig?.AppPromo;
                    if (appPromo != null && appPromo.IsEnabled)
                    {
                        _textWordDate.Text = string.Empty;
                        _wordFooterContainer.Visibility = ViewStates.Invisible;

                        _appPromoImage.Visibility = ViewStates.Visible;
                        _appPromoImage.Clickable = true;
                        _appPromoImage.Click += (sender, e) =>
                        {
                            try
                            {
                                Browser.OpenAsync(appPromo.DirectLink);
                                AnalyticsHelper.ReportEvent("app_promo_click");
                            }
                            catch (Exception ex)
                            {
                                ErrorLog.Log(ex);
                            }
                        };

                        // Prefers the x2 image link and falls back to x3 when that is null.
                        var imageLink = appPromo.ImageLinkx2 ?? appPromo.ImageLinkx3;
                        ImageService.Instance
                            .LoadUrl(imageLink)
                            .Into(_appPromoImage);
                    }
                    else
                    {
                        _textWordDate.Text = string.Format(_culture, "{0:dd MMM yyyy}", _wordDate);
                        _wordFooterContainer.Visibility = ViewStates.Visible;
                        _appPromoImage.Visibility = ViewStates.Invisible;
                        _appPromoImage.Clickable = false;
                    }

                    _loader.Visibility = ViewStates.Gone;
                    _wordInfoContainer.Visibility = ViewStates.Gone;
                    _tomorrowWordContainer.Visibility = ViewStates.Visible;
                    // Like and share are made Invisible rather than Gone, so the footer keeps its
                    // layout when they are hidden.
                    _textLikeButton.Visibility = ViewStates.Invisible;
                    _btnShare.Visibility = ViewStates.Invisible;
                }
                else
                {
                    // No word for today, an earlier date, or no date: return to the loading state
                    // and leave _word unchanged.
                    _wordInfoContainer.Visibility = ViewStates.Gone;
                    _tomorrowWordContainer.Visibility = ViewStates.Gone;
                    _wordFooterContainer.Visibility = ViewStates.Invisible;
                    _loader.Visibility = ViewStates.Visible;
                }

                return;
            }

            if (word.VideoPlaybackType == VideoPlaybackType.None)
            {
                // Words with no video hide both the preview and the web view.
                _videoPreview.Visibility = _videoWebView.Visibility = ViewStates.Gone;
            }
            else
            {
                var videoLink = word.VideoUrl;
                // Captured for the click handler. Internal video plays in the web view once the
                // preview is hidden; any other type opens a watch page built from the extracted
                // video id.
                var isInternalVideo = word.VideoPlaybackType == VideoPlaybackType.Internal;
                _videoPreview.Visibility = ViewStates.Visible;
                _videoPreview.Click += (sender, e) =>
                {
                    if (isInternalVideo)
                    {
                        _videoPreview.Visibility = ViewStates.Gone;
                        _videoWebView.EvaluateJavascript(YoutubeHelper.PlayKeyScript, null);
                    }
                    else
                    {
                        var uri = Android.Net.Uri.Parse($"https://www.youtube.com/watch?v={YoutubeHelper.GetVideoID(videoLink)}");
                        StartActivity(new Intent(Intent.ActionView, uri));
                    }
                };

                if (isInternalVideo)
                {
                    // JavaScript and DOM storage are turned on for the embedded player, and a
                    // WebChromeClient is set, before the generated HTML is loaded.
                    var webSettings = this._videoWebView.Settings;
                    webSettings.JavaScriptEnabled = true;
                    webSettings.UseWideViewPort = true;
                    webSettings.LoadWithOverviewMode = true;
                    webSettings.JavaScriptCanOpenWindowsAutomatically = true;
                    webSettings.DomStorageEnabled = true;
                    webSettings.SetRenderPriority(WebSettings.RenderPriority.High);
                    webSettings.BuiltInZoomControls = false;
                    webSettings.JavaScriptCanOpenWindowsAutomatically = true;
                    webSettings.AllowFileAccess = true;
                    webSettings.SetPluginState(WebSettings.PluginState.On);
                    this._videoWebView.SetWebChromeClient(new WebChromeClient());

                    var embedded = YoutubeHelper.ToEmbeddedVideoHTML(videoLink);
                    // The HTML is loaded with a null base URL and UTF-8 encoding.
                    this._videoWebView.LoadDataWithBaseURL(null, embedded, "text/html", "UTF-8", null);
                }

                Picasso.With(Context)
                    .Load(word.VideoPreviewImageUrl)
                    .Into(_videoPreview, () => { }, e => { ErrorLog.Log(new Exception("Can't load preview image by path: '" + word.VideoPreviewImageUrl + "'")); });
            }

            // Storing the word feeds the handlers and the analytics call in OnViewCreated.
            // _wordDate is replaced by the word's own date, so a fragment created by id also gets
            // a date.
            _word = word;
            _wordId = word.Id;
            _wordDate = word.Date;
            _textWordDate.Text = string.Format(_culture, "{0:dd MMM yyyy}", _wordDate);

            _textWord.Text = word.Name;
            if (string.IsNullOrWhiteSpace(word.Transcription))
            {
                _textTranscription.Visibility = ViewStates.Gone;
            }
            else
            {
                _textTranscription.Visibility = ViewStates.Visible;
                // A blank transcription hides the field; otherwise it is shown wrapped in vertical
                // bars.
                _textTranscription.Text = $"| {word.Transcription} |";
            }
            // The numeric class is cast to WordClass. Its name, in lower case, is the localization
            // key, and the translated text is lowered again.
            _textClass.Text = Localization.Get(((WordClass)word.WordClass).ToString().ToLower()).ToLower();
            _textDescription.Text = word.Description;
            // Trim strips leading and trailing whitespace from the examples text.
            _textExamples.Text = word.Examples.Trim();

            _textLikeButton.Visibility = ViewStates.Visible;
            _btnShare.Visibility = ViewStates.Visible;
            UpdateLikesButton(_textLikeButton, word.Id, word.LikesCount);

            _loader.Visibility = ViewStates.Gone;
            _tomorrowWordContainer.Visibility = ViewStates.Gone;
            _wordInfoContainer.Visibility = ViewStates.Visible;
            _wordFooterContainer.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Sets the count text and picks the filled or outline heart from the saved favorites. The
        /// drawable goes in the start slot, and 0 leaves the other sides empty.
        /// </summary>
        private void UpdateLikesButton(TextView likeBtn, int wordId, int count)
        {
            likeBtn.Text = count.ToString();
            
            if (Settings.FavoriteWordIds.Contains(wordId))
            {
                likeBtn.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.ic_like_filled, 0, 0, 0);
            }
            else
            {
                likeBtn.SetCompoundDrawablesWithIntrinsicBounds(Resource.Drawable.ic_like_outline, 0, 0, 0);
            }
        }
    }
}
