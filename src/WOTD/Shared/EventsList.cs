/*
 * Central names for analytics events and ad placements, each a get-only static property returning
 * a fixed snake_case string. Names are grouped by area: app lifecycle and purchases, sharing,
 * adverts, word screens, event tab, onboarding, quest answers, games, ad-watched and af_ events,
 * and placements. Values don't always match their property names, so search by the string as well
 * as by the property.
 */
namespace WOTD.Shared;

/// <summary>
/// Each property is expression-bodied with no setter, so every read returns the same literal and
/// nothing can change it at runtime.
/// </summary>
public static class EventsList
{
    /// <summary>
    /// Names for first open, session start, push permission and the purchase flow.
    /// </summary>
    public static string FirstOpen => "first_open";
    public static string SessionStart => "session_start";
    public static string PushRequest => "push_request";
    public static string PushGranted => "push_granted";
    public static string PurchaseView => "purchase_view";
    public static string PurchaseStarted => "purchase_started";
    public static string PurchaseCompleted => "purchase_completed";
    public static string PurchaseRestore => "purchase_restore";

    /// <summary>
    /// The Halloween share has its own name, separate from the general share click and the share
    /// popup click.
    /// </summary>
    public static string ShareClick => "share_click";
    public static string SharePopupClick => "share_popup_click";
    public static string ShareHalloweenClick => "share_halloween_click";

    /// <summary>
    /// Advert view, advert click and advert button click are kept as three separate strings.
    /// </summary>
    public static string AdvertView => "advert_view";
    public static string AdvertClick => "advert_click";
    public static string AdvertBtnClick => "advert_btn_click";

    /// <summary>
    /// Names for the word screen and for moving between words.
    /// </summary>
    public static string WordView => "word_view";
    public static string TomorrowView => "tomorrow_view";
    public static string ListenClick => "listen_click";
    public static string RandomWord => "random_word";

    /// <summary>
    /// These values drop the underscore between the first two words, for example allwords_click,
    /// unlike their property names.
    /// </summary>
    public static string AllWordsClick => "allwords_click";
    public static string CalendarClick => "calendar_click";
    public static string PopularWordsClick => "popularwords_click";
    public static string FavWordsClick => "favwords_click";

    /// <summary>
    /// Inside this class the name Settings refers to this property, which hides any other type of
    /// the same name.
    /// </summary>
    public static string Settings => "settings";

    public static string EventTab => "event_tab";
    public static string CurrentEventWordClick => "current_event_word_click";
    public static string EventWordLikeClick => "event_word_like_click";

    public static string LikeClick => "like_click";
    public static string GoogleSearchClick => "googlesearch_click";
    public static string RateApp => "rate_app";
    public static string ChangeSoundLanguage => "change_sound_language";

    public static string ChangeNotificationTime => "change_notification_time";
    public static string SettingsNotificationsClick => "settings_notifications_click";

    public static string VideoStarted => "video_started";
    public static string VideoRedirected => "video_redirected";
    public static string VideoViewed => "video_viewed";

    /// <summary>
    /// Names for the onboarding steps and the answers chosen in them.
    /// </summary>
    public static string OnBoarding => "onboarding";
    public static string OnBoardingListenClick => "onboarding_listen_click";
    public static string OnBoardingNativeAnswer => "onboarding_native_answer";
    public static string OnBoardingVocabularyWords => "onboarding_vocab_words";
    public static string OnBoardingNotificationsChosen => "onboarding_notifications_chosen";
    public static string OnBoardingPool1StepAnswer => "onboarding_pool_1st_answer";
    public static string OnBoardingPool2StepAnswer => "onboarding_pool_2st_answer";
    public static string OnBoardingPool3StepAnswer => "onboarding_pool_3st_answer";
    /// <summary>
    /// The value newnotifications_popup_shown does not follow the property name
    /// FeaturePopupPresented.
    /// </summary>
    public static string FeaturePopupPresented => "newnotifications_popup_shown";
    public static string FeatureContinue => "feature_continue_tap";

    /// <summary>
    /// The Answer and Quest groups pair up by suffix; for example, AnswerVideoWatched and
    /// QuestVideoWatched differ only in prefix.
    /// </summary>
    public static string AnswerNativeSpeaker => "answer_native_speaker";
    public static string AnswerVideoWatched => "answer_video_watched";
    public static string AnswerVideoLiked => "answer_video_liked";
    public static string AnswerHostLiked => "answer_host_liked";

    public static string QuestNativeSpeaker => "quest_native_speaker";
    public static string QuestVideoWatched => "quest_video_watched";
    public static string QuestVideoLiked => "quest_video_liked";
    public static string QuestHostLiked => "quest_host_liked";
    public static string QuestFinished => "quest_finished";

    public static string GameClick => "game_click";
    public static string GameStart => "game_start";
    public static string GameContinue => "game_continue";
    public static string GameFinished => "game_finished";
    /// <summary>
    /// The two hint values have no game_ prefix, unlike the rest of this group.
    /// </summary>
    public static string GameHintUsed => "hint_used";
    public static string GameHintPackReceived => "hint_pack_received";
    public static string GameTomorrowTry => "game_tomorrow_try";

    public static string WordDefClicked => "word_definition_clicked";

    public static string DeepLinkOnStart => "deep_link_on_start";

    public static string EventPopupPresented => "event_popup_presented";
    public static string EventPopupTapped => "event_popup_tapped";

    /// <summary>
    /// One general ad-watched name and three more, each with its own suffix.
    /// </summary>
    public static string AFAdWatched => "ad_watched";
    public static string AFAdWatchedFacebook => "ad_watched_facebook";
    public static string AFAdWatchedAdMob => "ad_watched_admob";
    public static string AFAdWatchedAppLovin => "ad_watched_applovin";

    /// <summary>
    /// These values use the af_ prefix; AFEventParamAdRevAdType is named as a parameter key rather
    /// than an event.
    /// </summary>
    public static string AFSubscribe => "af_subscribe";
    public static string AFEventStartTrial => "af_start_trial";
    public static string AFEventParamAdRevAdType => "af_adrev_ad_type";

    /// <summary>
    /// Placement names rather than event names; PlacementStartGame has the same value as GameStart,
    /// so both give game_start.
    /// </summary>
    public static string PlacementStartSession => "start_session";
    public static string PlacementStartGame => "game_start";
    public static string PlacementHint => "hint";
}
