/*
 * Shows the day's word card held by the shared MainViewModel. OnCreateView binds the views, wires
 * the locale spinner and the sound toggle, and asks the view model for a cached card when it has
 * none. OnActivityCreated subscribes to the view model, so each TodayCard notification refills
 * every view through FillTodayContent, and IsFetching shows or hides the progress bar. The card
 * last drawn is kept in _dataHolder, which the favorite button reads and replaces after a
 * successful add or remove. OnDestroy detaches the handlers attached to the view model, the like
 * view and the sound icon.
 */
using System;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.Fragment.App;
using Com.Airbnb.Lottie;
using FFImageLoading;
using FFImageLoading.Drawables;
using FFImageLoading.Transformations;
using FFImageLoading.Views;
using Java.Util;
using WOTD.Core.NetStandard.Models;
using WordOfTheDay.Droid.ViewModels;
using WordOfTheDay.Shared.Helpers;
using WordOfTheDay.Shared.Models;
using Fragment = AndroidX.Fragment.App.Fragment;
using Settings = Wotd.Shared.Settings;

namespace WordOfTheDay.Droid
{
    public class FragmentMain : Fragment
    {
        private TextView _termView;
        private TextView _transcriptView;
        private TextView _primaryDefinition;
        private TextView _secondaryDefinitionsTitle;
        private TextView _secondaryDefinition1;
        private TextView _secondaryDefinition2;
        private TextView _toggleSecondaryDefinitions;
        private LinearLayout _secondaryDefinitionsLayout;
        private TextView _todayDateView;
        private ImageView _todayPictureView;
        private TextView _todayAttributionView;
        private TextView _todayPhotoAttributionTextView;
        private CardView _todayPhotoCard;
        private LinearLayout _todayPhotoAttribution;
        private LinearLayout _secondaryDefinitionsContainer;
        private Spinner _filterBySpinner;
        private ProgressBar _fetching;
        private LottieAnimationView _likeView;
        /// <summary>
        /// The card most recently drawn or returned by a favorite request; the like handler decides
        /// between add and remove from its IsFavorite.
        /// </summary>
        private Card _dataHolder;
        private LottieAnimationView _muteIcon;
        private MainViewModel _vm;
        
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_main, container, false);

            _termView = view.FindViewById<TextView>(Resource.Id.term);
            _transcriptView = view.FindViewById<TextView>(Resource.Id.transcription);
            _primaryDefinition = view.FindViewById<TextView>(Resource.Id.primaryDefinition);
            _secondaryDefinition1 = view.FindViewById<TextView>(Resource.Id.secondaryDefinition1);
            _secondaryDefinition2 = view.FindViewById<TextView>(Resource.Id.secondaryDefinition2);
            _secondaryDefinitionsTitle = view.FindViewById<TextView>(Resource.Id.secondaryDefinitionsTitle);
            _secondaryDefinitionsLayout = view.FindViewById<LinearLayout>(Resource.Id.secondaryDefinitionsLayout);
            _toggleSecondaryDefinitions = view.FindViewById<TextView>(Resource.Id.toggleSecondaryDefitions);
            _todayDateView = view.FindViewById<TextView>(Resource.Id.todayDate);
            _todayPictureView = view.FindViewById<ImageView>(Resource.Id.todayPicture);
            _todayAttributionView = view.FindViewById<TextView>(Resource.Id.todayAttribution);
            _todayPhotoAttributionTextView = view.FindViewById<TextView>(Resource.Id.todayPhotoAttributionTextView);
            _todayPhotoCard = view.FindViewById<CardView>(Resource.Id.todayPhotoCard);
            _todayPhotoAttribution = view.FindViewById<LinearLayout>(Resource.Id.todayPhotoAttribution);
            _secondaryDefinitionsContainer = view.FindViewById<LinearLayout>(Resource.Id.secondaryDefinitionsContainer);
            _likeView = view.FindViewById<LottieAnimationView>(Resource.Id.like);
            _muteIcon = view.FindViewById<LottieAnimationView>(Resource.Id.muteIcon);

            _filterBySpinner = view.FindViewById<Spinner>(Resource.Id.filterBySpinner);
            _filterBySpinner.ItemSelected += FilterBySpinnerOnItemSelected;
            // _vm is assigned inside this argument from MainActivity.MainVm, so it is set before
            // InitFlow and before OnActivityCreated subscribes to it. The view model belongs to
            // the activity, so its cards outlive this fragment.
            _filterBySpinner.Adapter = new LocalesAdapter((_vm = MainActivity.MainVm).FilterByOptions, Resources);
            _fetching = view.FindViewById<ProgressBar>(Resource.Id.fetchingIndicator);

            _muteIcon.Click += _muteIcon_Click;

            InitFlow();

            return view;
        }

        private void FilterBySpinnerOnItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            if (e.Position == 0 && _filterBySpinner.Tag != null) //0 is "English" and tag is not null means that it's first time
            {
                _filterBySpinner.Tag = null;
                return;
            }

            // FilterBy's setter stores the locale and raises a TodayCard notification. InitFlow
            // fetches only when no card is held, so with a card already loaded the visible result
            // is that notification, which refills the views from the card already held.
            _vm.FilterBy = (LocaleViewModel)_filterBySpinner.Adapter.GetItem(e.Position);

            InitFlow();
        }

        /// <summary>
        /// The fetch is started without awaiting; its result reaches the views only through
        /// PropertyChanged. FetchDataAsync itself returns at once while another fetch is running.
        /// </summary>
        private void InitFlow()
        {
            if (_vm.TodayCard == null)
                _vm.FetchDataAsync(DataFlow.Cache);
        }

        /// <summary>
        /// Flips the stored sound setting and plays the matching icon animation. FillTodayContent
        /// reads the same setting later, setting the icon to progress 1 when sound is on and 0 when
        /// muted.
        /// </summary>
        private void _muteIcon_Click(object sender, EventArgs e)
        {
            if (!Settings.IsSoundsTurned)
            {
                AnimationHelper.AnimateSoundIcon(_muteIcon);
                Settings.IsSoundsTurned = true;
            }
            else
            {
                AnimationHelper.AnimateMuteIcon(_muteIcon);
                Settings.IsSoundsTurned = false;
            }
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // Removed again in OnDestroy so the shared view model stops calling into this fragment
            // once it is destroyed.
            _vm.PropertyChanged += VM_PropertyChanged;
        }

        private void VM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A TodayCard notification with a null card is ignored, so the views keep whatever
            // they showed before.
            if (e.PropertyName == nameof(MainViewModel.TodayCard))
            {
                if (_vm.TodayCard != null)
                    FillTodayContent(_vm.TodayCard);
            }

            // nameof(_vm.IsFetching) yields "IsFetching", the same string the view model raises.
            if (e.PropertyName == nameof(_vm.IsFetching))
                _fetching.Visibility = _vm.IsFetching ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Runs on every TodayCard notification, so each step must be repeatable. Handlers are
        /// removed before being added to keep exactly one subscription.
        /// </summary>
        private void FillTodayContent(Card card)
        {
            _dataHolder = card;

            _termView.Text = card.Word.Term;
            _transcriptView.Text = card.Word.Transcription;
            _primaryDefinition.Text = card.Word.PrimaryDefinition;
            // Index 0 is read without a check, so the card must carry at least one secondary
            // definition.
            _secondaryDefinition1.Text = card.SecondaryDefinitions[0];
            // Exactly two definitions fill the second slot, putting the view back if an earlier
            // card removed it. Any other count removes that view.
            if (card.SecondaryDefinitions.Count == 2)
            {
                if (_secondaryDefinition2.Parent == null)
                    _secondaryDefinitionsContainer.AddView(_secondaryDefinition2);
                _secondaryDefinition2.Text = card.SecondaryDefinitions[1];
            }
            else
                _secondaryDefinitionsContainer.RemoveView(_secondaryDefinition2);
            _todayDateView.Text = GetTodayDateString();
            // FFImageLoading loads the picture asynchronously; the method goes on without waiting
            // for it.
            ImageService.Instance.LoadUrl(card.PictureUrl)
                .Into(_todayPictureView);
            _todayAttributionView.Text = card.Attribution.Text;
            // With an empty or whitespace attribution its text view is removed and the card
            // padding becomes 16, 18, 16 and 0 dp.
            if (string.IsNullOrWhiteSpace(card.Attribution.Text))
            {
                _todayPhotoCard.SetContentPadding(16.Dp(), 18.Dp(), 16.Dp(), 0);
                _todayPhotoAttribution.RemoveView(_todayAttributionView);
            }

            _todayPhotoAttributionTextView.TextFormatted = card.PhotoCredits;
            // LinkMovementMethodCompat makes links inside the formatted credits respond to taps.
            _todayPhotoAttributionTextView.MovementMethod =
                AndroidX.Core.Text.Method.LinkMovementMethodCompat.Instance;

            _secondaryDefinitionsTitle.Text = Strings.SecondaryDefinitionsLabel;
            // The label and tag follow the current visibility without changing it, so redrawing a
            // card keeps the user's expanded or collapsed choice.
            _toggleSecondaryDefinitions.Tag = $"{_secondaryDefinitionsLayout.Visibility}";
            _toggleSecondaryDefinitions.Text = _secondaryDefinitionsLayout.Visibility == ViewStates.Visible
                ? Strings.SecondaryDefinitionsLabelVisible
                : Strings.SecondaryDefinitionsLabelHidden;
            _toggleSecondaryDefinitions.Click -= ToggleSecondaryDefinitionsOnClick;
            _toggleSecondaryDefinitions.Click += ToggleSecondaryDefinitionsOnClick;

            // A 1 dp circle stroke in the accent color is layered over the like view's current
            // background.
            var drawable = new CircleStrokeDrawable(1.Dp(), 0, Context.GetColor(Resource.Color.color_accent));
            var background = _likeView.Background;
            _likeView.SetPadding(8.Dp(), 8.Dp(), 8.Dp(), 8.Dp());
            _likeView.SetBackgroundDrawable(new LayerDrawable(new Drawable[] { background, drawable }));

            // Progress 1 is the favorite state of the Lottie animation and 0 the plain state,
            // matching what AnimateLikeView and AnimateDislikeView lead to.
            if (card.IsFavorite)
                _likeView.SetProgress(1f);
            else
                _likeView.SetProgress(0f);

            _likeView.Click -= _likeView_Click;
            _likeView.Click += _likeView_Click;

            if (Settings.IsSoundsTurned == true)
                _muteIcon.SetProgress(1);
            else
                _muteIcon.SetProgress(0);

            // Runs last and any exception is discarded, so a failure here leaves all the views set
            // above in place.
            try
            {
                AddSpeakerImage(card.Word.Term);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The button is disabled for the whole request so a second tap can't start another add or
        /// remove; finally re-enables it on every path. A null result returns early, leaving
        /// _dataHolder unchanged, and the animation follows the returned card's IsFavorite.
        /// </summary>
        private async void _likeView_Click(object sender, EventArgs e)
        {
            _likeView.Enabled = false;
            Card updatedCard = null;
            try
            {
                if (_dataHolder.IsFavorite)
                    updatedCard = await _vm.RemoveCardFromFavorites(_dataHolder);
                else
                    updatedCard = await _vm.AddCardToFavorites(_dataHolder);

                if (updatedCard == null)
                    return;

                if (updatedCard.IsFavorite)
                {
                    AnimationHelper.AnimateLikeView(_likeView);
                }
                else
                {
                    AnimationHelper.AnimateDislikeView(_likeView);
                }
            }
            catch (Exception ex)
            {
                Wotd.Shared.ErrorLog.Log(ex);
                return;
            }
            finally
            {
                _likeView.Enabled = true;
            }

            // This is reached only when the request succeeded. After a failure, _dataHolder
            // keeps the previous card.
            _dataHolder = updatedCard;
        }

        /// <summary>
        /// Uses UTC month and day, so near midnight it can differ from the device's local date. For
        /// month 3 and day 5 it is the name GetFullMonthName gives for 3, a space and 5.
        /// </summary>
        private string GetTodayDateString()
        {
            return $"{DateHelper.GetFullMonthName(DateTime.UtcNow.Month)} {DateTime.UtcNow.Day}";
        }

        private void ToggleSecondaryDefinitionsOnClick(object sender, EventArgs e)
        {
            ToggleSecondaryDefinitions(true);
        }

        /// <summary>
        /// True flips the layout between Visible and Gone and relabels the toggle; false keeps the
        /// visibility and only reapplies the label that matches it. The click handler always passes
        /// true.
        /// </summary>
        private void ToggleSecondaryDefinitions(bool shouldBeVisible = false)
        {
            if (shouldBeVisible)
            {
                _secondaryDefinitionsLayout.Visibility = _secondaryDefinitionsLayout.Visibility == ViewStates.Visible
                    ? ViewStates.Gone
                    : ViewStates.Visible;
                _toggleSecondaryDefinitions.Text = _secondaryDefinitionsLayout.Visibility == ViewStates.Visible
                    ? Strings.SecondaryDefinitionsLabelVisible
                    : Strings.SecondaryDefinitionsLabelHidden;
            }
            else if (_secondaryDefinitionsLayout.Visibility == ViewStates.Visible)
            {
                _toggleSecondaryDefinitions.Text = Strings.SecondaryDefinitionsLabelVisible;
                _secondaryDefinitionsLayout.Visibility = ViewStates.Visible;
            }
            else
            {
                _toggleSecondaryDefinitions.Text = Strings.SecondaryDefinitionsLabelHidden;
                _secondaryDefinitionsLayout.Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Sets the term as a spannable built from the text plus one trailing space.
        /// </summary>
        private void AddSpeakerImage(string text)
        {
            SpannableStringBuilder ssb = new SpannableStringBuilder(text);
            ssb.Append(" ");
            
            _termView.TextFormatted = ssb;
        }

        /// <summary>
        /// Removes the handlers attached to the shared view model, the like view and the sound icon
        /// before the base teardown.
        /// </summary>
        public override void OnDestroy()
        {
            _likeView.Click -= _likeView_Click;
            _muteIcon.Click -= _muteIcon_Click;
            _vm.PropertyChanged -= VM_PropertyChanged;

            base.OnDestroy();
        }
    }
}
