/*
 * Persists app preferences through the Plugin.Settings key-value store: each static property reads
 * with GetValueOrDefault and a fallback, and writes with AddOrUpdateValue. Most keys come from
 * nameof, so renaming such a property changes its key and loses what was saved; a few use fixed
 * literal keys or a "_v2" suffix. Lists are kept as strings, and notification times as a DateTime
 * on DateTime.MinValue's day. Some accessors have side effects: AppInstallationId saves a new GUID
 * on first read, IsDemoModeActive clears itself once DemoModeEndDate has passed, and setting
 * WelcomeOfferTime clears NeedToStartWelcomeOffer.
 */
namespace Wotd.Shared
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Plugin.Settings;
	using Plugin.Settings.Abstractions;
	using WordOfTheDayBase.Models;
	using Newtonsoft.Json;

	public static class Settings
	{
		/// <summary>
		/// Expression-bodied, so CrossSettings.Current is fetched on every access and no value is
		/// cached here.
		/// </summary>
		private static ISettings AppSettings => CrossSettings.Current;

		/// <summary>
		/// Stored under "DeviceId". The first read that finds it null or empty creates a GUID
		/// string and saves it, so later reads return that same value.
		/// </summary>
		public static string AppInstallationId
		{
			get
			{
				var deviceId = AppSettings.GetValueOrDefault("DeviceId", null);

				if (!string.IsNullOrEmpty(deviceId))
				{
					return deviceId;
				}
				deviceId = Guid.NewGuid().ToString();
				AppSettings.AddOrUpdateValue("DeviceId", deviceId);

				return deviceId;
			}
		}

		/// <summary>
		/// Kept as a comma-terminated string such as "3,17,". The getter splits on commas, drops
		/// the empty piece after the last comma and parses each part, giving [3, 17]. An empty list
		/// is written as "0," and the unset fallback is also "0,", so both read back as [0]. Each
		/// read builds a new list, so changes are saved only by assigning it back.
		/// </summary>
		public static List<int> FavoriteWordIds
		{
			get => AppSettings.GetValueOrDefault(nameof(FavoriteWordIds), "0,").Split(new[] {","}, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
			set {
				// Each id is appended with a trailing comma, so [3, 17] becomes "3,17,".
				var favorites = string.Empty;
				if (value.Count > 0) {
					foreach (var favId in value) {
						favorites += $"{favId},";
					}
				}
				else {
					favorites = "0,";
				}

				AppSettings.AddOrUpdateValue(nameof(FavoriteWordIds), favorites);
			}
		}

		public static List<int> EventLikedWords
		{
			// Stored as indented JSON. With nothing stored, the empty string deserializes to null.
			// A null list is written as JSON null and also deserializes to null. In both cases the
			// ?? returns a new empty list, so the getter never returns null.
			get => JsonConvert.DeserializeObject<List<int>>(AppSettings.GetValueOrDefault(nameof(EventLikedWords), string.Empty))
				?? new List<int>();
			set
			{
				var json = JsonConvert.SerializeObject(value, Newtonsoft.Json.Formatting.Indented);

				AppSettings.AddOrUpdateValue(nameof(EventLikedWords), json);
			}
		}

		public static string DatabaseHash
		{
			get => AppSettings.GetValueOrDefault(nameof(DatabaseHash), string.Empty);
			set => AppSettings.AddOrUpdateValue(nameof(DatabaseHash), value);
		}

		public static string EventsHash
		{
			// Kept under "LocalEventsHash" rather than the property name.
			// WebAPIService.GetSpecialEventsAsync sends it as the hash query parameter, and it
			// reads empty until something is stored.
			get => AppSettings.GetValueOrDefault("LocalEventsHash", string.Empty);
			set => AppSettings.AddOrUpdateValue("LocalEventsHash", value);
		}

		public static string DefaultSoundLanguage 
		{ 
			get => AppSettings.GetValueOrDefault(nameof(DefaultSoundLanguage), string.Empty);
			set => AppSettings.AddOrUpdateValue(nameof(DefaultSoundLanguage), value);
		}

		public static string SoundLanguage 
		{ 
			// The fallback is DefaultSoundLanguage as read at that moment. Until SoundLanguage
			// itself is written, it follows every change to DefaultSoundLanguage, and both read
			// empty when neither is stored.
			get => AppSettings.GetValueOrDefault(nameof(SoundLanguage), DefaultSoundLanguage);
			set => AppSettings.AddOrUpdateValue(nameof(SoundLanguage), value);
		}

		public static string LastAppVersion 
		{ 
			get => AppSettings.GetValueOrDefault(nameof(LastAppVersion), string.Empty);
			set => AppSettings.AddOrUpdateValue(nameof(LastAppVersion), value);
		}

		public static string CurrentProductContainerAlias {
			get => AppSettings.GetValueOrDefault(nameof(CurrentProductContainerAlias), string.Empty);
			set => AppSettings.AddOrUpdateValue(nameof(CurrentProductContainerAlias), value);
		}

		public static string CurrentProductContainerScreen {
			get => AppSettings.GetValueOrDefault(nameof(CurrentProductContainerScreen), string.Empty);
			set => AppSettings.AddOrUpdateValue(nameof(CurrentProductContainerScreen), value);
		}

		public static string CurrentProductContainerName {
			get => AppSettings.GetValueOrDefault(nameof(CurrentProductContainerName), string.Empty);
			set => AppSettings.AddOrUpdateValue(nameof(CurrentProductContainerName), value);
		}

		public static string LastSystemUserInterfaceStyle
		{
			get => AppSettings.GetValueOrDefault(nameof(LastSystemUserInterfaceStyle), string.Empty);
			set => AppSettings.AddOrUpdateValue(nameof(LastSystemUserInterfaceStyle), value);
		}

		/// <summary>
		/// The "_v2" suffix keeps the four challenge strings under keys apart from the bare
		/// property names, so values stored under the bare names are not read here.
		/// </summary>
		public static string ChallengeConvertedMatrix 
		{ 
			get => AppSettings.GetValueOrDefault($"{nameof(ChallengeConvertedMatrix)}_v2", string.Empty);
			set => AppSettings.AddOrUpdateValue($"{nameof(ChallengeConvertedMatrix)}_v2", value);
		}

		public static string ChallengeConvertedWords 
		{ 
			get => AppSettings.GetValueOrDefault($"{nameof(ChallengeConvertedWords)}_v2", string.Empty);
			set => AppSettings.AddOrUpdateValue($"{nameof(ChallengeConvertedWords)}_v2", value);
		}

		public static string ChallengeConvertedWordMap 
		{ 
			get => AppSettings.GetValueOrDefault($"{nameof(ChallengeConvertedWordMap)}_v2", string.Empty);
			set => AppSettings.AddOrUpdateValue($"{nameof(ChallengeConvertedWordMap)}_v2", value);
		}

		public static string ChallengeConvertedResolvedMap 
		{
			get => AppSettings.GetValueOrDefault($"{nameof(ChallengeConvertedResolvedMap)}_v2", string.Empty);
			set => AppSettings.AddOrUpdateValue($"{nameof(ChallengeConvertedResolvedMap)}_v2", value);
		}

		public static bool IsNewUser
		{
			get => AppSettings.GetValueOrDefault(nameof(IsNewUser), false);
			set => AppSettings.AddOrUpdateValue(nameof(IsNewUser), value);
		}
		public static bool IsSoundsTurned
		{
			get => AppSettings.GetValueOrDefault(nameof(IsSoundsTurned), true);
			set => AppSettings.AddOrUpdateValue(nameof(IsSoundsTurned), value);
		}
		/// <summary>
		/// Unix time in seconds of the last daily notification posted by DailyNotificationJob.
		/// </summary>
		public static long LastDailyNotificationDate
		{
			// Reads 0 when nothing has been stored.
			get => AppSettings.GetValueOrDefault(nameof(LastDailyNotificationDate), 0L);
			set => AppSettings.AddOrUpdateValue(nameof(LastDailyNotificationDate), value);
		}
		public static bool TryingToShowSubscriptionView
		{
			get => AppSettings.GetValueOrDefault(nameof(TryingToShowSubscriptionView), false);
			set => AppSettings.AddOrUpdateValue(nameof(TryingToShowSubscriptionView), value);
		}

		public static bool ForceDarkStyle {
			get => AppSettings.GetValueOrDefault(nameof(ForceDarkStyle), false);
			set => AppSettings.AddOrUpdateValue(nameof(ForceDarkStyle), value);
		}
		public static bool ForceLightStyle {
			get => AppSettings.GetValueOrDefault(nameof(ForceLightStyle), false);
			set => AppSettings.AddOrUpdateValue(nameof(ForceLightStyle), value);
		}

		/// <summary>
		/// Stored under "WelcomeTimerStarted". Besides direct writes, the WelcomeOfferTime setter
		/// sets it to false.
		/// </summary>
		public static bool NeedToStartWelcomeOffer
		{
			get => AppSettings.GetValueOrDefault("WelcomeTimerStarted", false);
			set => AppSettings.AddOrUpdateValue("WelcomeTimerStarted", value);
		}

		/// <summary>
		/// Stored under "ShowOnBoarding" and true by default, so a fresh install reads true until
		/// something writes false.
		/// </summary>
		public static bool NeedsToShowOnBoarding
		{
			get => AppSettings.GetValueOrDefault("ShowOnBoarding", true);
			set => AppSettings.AddOrUpdateValue("ShowOnBoarding", value);
		}
		public static bool OnBoardingPresenting
		{
			get => AppSettings.GetValueOrDefault(nameof(OnBoardingPresenting), false);
			set => AppSettings.AddOrUpdateValue(nameof(OnBoardingPresenting), value);
		}
		/// <summary>
		/// The key is a fixed literal, so renaming this property keeps the saved flag, while
		/// changing the literal makes every install read false again.
		/// </summary>
		public static bool NewFeatureScreenPresented
		{
			get => AppSettings.GetValueOrDefault("NewFeaturePresented_410", false);
			set => AppSettings.AddOrUpdateValue("NewFeaturePresented_410", value);
		}

		public static bool VideoWordsConfigured
		{
			get => AppSettings.GetValueOrDefault(nameof(VideoWordsConfigured), false);
			set => AppSettings.AddOrUpdateValue(nameof(VideoWordsConfigured), value);
		}


		public static bool DailyChallengeCompleted
		{
			get => AppSettings.GetValueOrDefault(nameof(DailyChallengeCompleted), false);
			set => AppSettings.AddOrUpdateValue(nameof(DailyChallengeCompleted), value);
		}

		public static bool PollEnabled
		{
			get => AppSettings.GetValueOrDefault(nameof(PollEnabled), false);
			set => AppSettings.AddOrUpdateValue(nameof(PollEnabled), value);
		}

		/// <summary>
		/// These notification switches default to true, so each kind counts as enabled until it is
		/// explicitly turned off.
		/// </summary>
		public static bool PremiumNotificationsEnabled
		{
			get => AppSettings.GetValueOrDefault(nameof(PremiumNotificationsEnabled), true);
			set => AppSettings.AddOrUpdateValue(nameof(PremiumNotificationsEnabled), value);
		}
		public static bool DailyNotificationsEnabled
		{
			get => AppSettings.GetValueOrDefault(nameof(DailyNotificationsEnabled), true);
			set => AppSettings.AddOrUpdateValue(nameof(DailyNotificationsEnabled), value);
		}
		public static bool HistoricalNotificationsEnabled
		{
			get => AppSettings.GetValueOrDefault(nameof(HistoricalNotificationsEnabled), true);
			set => AppSettings.AddOrUpdateValue(nameof(HistoricalNotificationsEnabled), value);
		}

		public static bool ChallengeNotificationsEnabled
		{
			get => AppSettings.GetValueOrDefault(nameof(ChallengeNotificationsEnabled), true);
			set => AppSettings.AddOrUpdateValue(nameof(ChallengeNotificationsEnabled), value);
		}

		public static bool HalloweenVipPromoted
		{
			get => AppSettings.GetValueOrDefault(nameof(HalloweenVipPromoted), false);
			set => AppSettings.AddOrUpdateValue(nameof(HalloweenVipPromoted), value);
		}

		public static bool ThanksgivingDayPromoted
		{
			get => AppSettings.GetValueOrDefault(nameof(ThanksgivingDayPromoted), false);
			set => AppSettings.AddOrUpdateValue(nameof(ThanksgivingDayPromoted), value);
		}

		public static bool ChristmasDayPromoted
		{
			get => AppSettings.GetValueOrDefault(nameof(ChristmasDayPromoted), false);
			set => AppSettings.AddOrUpdateValue(nameof(ChristmasDayPromoted), value);
		}

		public static bool NeedToStartDemoPeriod
		{
			get => AppSettings.GetValueOrDefault(nameof(NeedToStartDemoPeriod), false);
			set => AppSettings.AddOrUpdateValue(nameof(NeedToStartDemoPeriod), value);
		}
		public static bool IsDemoModeActive
		{
			// Returns the stored flag only while DemoModeEndDate is later than DateTime.Now;
			// otherwise it writes false back and returns false. DemoModeEndDate falls back to a
			// day before now, so a true flag counts only after a future end date is stored.
			// Example: with the end date three days ahead and the flag true, this gives true;
			// after that moment, the next read stores and returns false.
			get {
				var result = AppSettings.GetValueOrDefault(nameof(IsDemoModeActive), false);
				if (DemoModeEndDate > DateTime.Now) {
					return result;
				} else {
					// false because demo mode end date expired
					IsDemoModeActive = false;
					return false;
				}
			}
			set => AppSettings.AddOrUpdateValue(nameof(IsDemoModeActive), value);
		}

		public static int AdvertCounter
		{
			get => AppSettings.GetValueOrDefault(nameof(AdvertCounter), 0);
			set => AppSettings.AddOrUpdateValue(nameof(AdvertCounter), value);
		}
		public static int IntersCounter
		{
			get => AppSettings.GetValueOrDefault(nameof(IntersCounter), 0);
			set => AppSettings.AddOrUpdateValue(nameof(IntersCounter), value);
		}
		public static int LaunchesCount
		{
			get => AppSettings.GetValueOrDefault(nameof(LaunchesCount), 0);
			set => AppSettings.AddOrUpdateValue(nameof(LaunchesCount), value);
		}
		public static int DailyNotificationHour
		{
			get => AppSettings.GetValueOrDefault(nameof(DailyNotificationHour), 11);
			set => AppSettings.AddOrUpdateValue(nameof(DailyNotificationHour), value);
		}
		/// <summary>
		/// Stored under "DailyNotificationMinutes". With DailyNotificationHour's fallback of 11,
		/// the unset daily time is 11:00.
		/// </summary>
		public static int DailyNotificationMinute
		{
			get => AppSettings.GetValueOrDefault("DailyNotificationMinutes", 0);
			set => AppSettings.AddOrUpdateValue("DailyNotificationMinutes", value);
		}

		public static int AddToFavoriteCounter { 
			get => AppSettings.GetValueOrDefault(nameof(AddToFavoriteCounter), 0); 
			set => AppSettings.AddOrUpdateValue(nameof(AddToFavoriteCounter), value);
		}

		public static int SubscriptionAdvertShowCounter { 
			get => AppSettings.GetValueOrDefault(nameof(SubscriptionAdvertShowCounter), 0); 
			set => AppSettings.AddOrUpdateValue(nameof(SubscriptionAdvertShowCounter), value);
		}

		public static int SurveyImpressions { 
			get => AppSettings.GetValueOrDefault(nameof(SurveyImpressions), 0); 
			set => AppSettings.AddOrUpdateValue(nameof(SurveyImpressions), value);
		} 

		public static int TotalChallengesCompleted { 
			get => AppSettings.GetValueOrDefault(nameof(TotalChallengesCompleted), 0); 
			set => AppSettings.AddOrUpdateValue(nameof(TotalChallengesCompleted), value);
		} 

		public static int TotalNumberOfHints { 
			get => AppSettings.GetValueOrDefault(nameof(TotalNumberOfHints), 4); 
			set => AppSettings.AddOrUpdateValue(nameof(TotalNumberOfHints), value);
		}

		public static int HintsPackSize { 
			get => AppSettings.GetValueOrDefault(nameof(HintsPackSize), 4); 
			set => AppSettings.AddOrUpdateValue(nameof(HintsPackSize), value);
		}

		public static int InterstitialCooldown { 
			get => AppSettings.GetValueOrDefault(nameof(InterstitialCooldown), 180); 
			set => AppSettings.AddOrUpdateValue(nameof(InterstitialCooldown), value);
		}

		public static int MaxInterstitials { 
			get => AppSettings.GetValueOrDefault(nameof(MaxInterstitials), 2); 
			set => AppSettings.AddOrUpdateValue(nameof(MaxInterstitials), value);
		}

		public static int TotalChallengeSessions { 
			get => AppSettings.GetValueOrDefault(nameof(TotalChallengeSessions), 0); 
			set => AppSettings.AddOrUpdateValue(nameof(TotalChallengeSessions), value);
		}

		/// <summary>
		/// The fallback is recomputed on each read as one day before now, so an unset value always
		/// lies in the past. Writing a value also sets NeedToStartWelcomeOffer to false.
		/// </summary>
		public static DateTime WelcomeOfferTime
		{
			get => AppSettings.GetValueOrDefault(nameof(WelcomeOfferTime), DateTime.Now.AddDays(-1));
			set
			{
				AppSettings.AddOrUpdateValue(nameof(WelcomeOfferTime), value);
				NeedToStartWelcomeOffer = false;
			}
		}
		public static DateTime SpecialOfferDate
		{
			// Both offer dates read as DateTime.MinValue until stored, which every stored date
			// compares later than or equal to.
			get => AppSettings.GetValueOrDefault(nameof(SpecialOfferDate), DateTime.MinValue);
			set => AppSettings.AddOrUpdateValue(nameof(SpecialOfferDate), value);
		}
		public static DateTime LastOfferPresentedDate
		{
			get => AppSettings.GetValueOrDefault(nameof(LastOfferPresentedDate), DateTime.MinValue);
			set => AppSettings.AddOrUpdateValue(nameof(LastOfferPresentedDate), value);
		}
		public static DateTime LastVideoFeedbackDate
		{
			// When unset, this and NextChallengeDate read as today at midnight, so their value
			// moves forward each day until one is stored.
			get => AppSettings.GetValueOrDefault(nameof(LastVideoFeedbackDate), DateTime.Today);
			set => AppSettings.AddOrUpdateValue(nameof(LastVideoFeedbackDate), value);
		}
		public static DateTime NextChallengeDate
		{
			get => AppSettings.GetValueOrDefault(nameof(NextChallengeDate), DateTime.Today.Date);
			set => AppSettings.AddOrUpdateValue(nameof(NextChallengeDate), value);
		}
		public static DateTime HalloweenEventStart
		{
			get => new DateTime(2020, 10, 28);
			set => AppSettings.AddOrUpdateValue(nameof(HalloweenEventStart), value);
		}
		public static DateTime HalloweenEventEnd
		{
			get => new DateTime(2020, 11, 7);
			set => AppSettings.AddOrUpdateValue(nameof(HalloweenEventEnd), value);
		}
		public static DateTime DemoModeEndDate
		{
			// The fallback is one day before now, recomputed on each read, so with nothing stored
			// IsDemoModeActive always finds the end date expired.
			get => AppSettings.GetValueOrDefault(nameof(DemoModeEndDate), DateTime.Now.AddDays(-1));
			set => AppSettings.AddOrUpdateValue(nameof(DemoModeEndDate), value);
		}

		/// <summary>
		/// Only hour and minute are kept. The setter stores them as a UTC DateTime on
		/// DateTime.MinValue's day with zero seconds, and the getter rebuilds a Time from that
		/// value's Hour and Minute. It reads 17:00 when unset; setting Time(8, 30) reads back as 8
		/// and 30.
		/// </summary>
		public static Time HistoricalNotificationTime
		{
			get
			{
				var defaultTime = DateTime.MinValue;

				var dateFromPrefs = AppSettings.GetValueOrDefault(nameof(HistoricalNotificationTime),
					new DateTime(defaultTime.Date.Year, defaultTime.Date.Month, defaultTime.Date.Day, 17, 0, 0, DateTimeKind.Utc));

				return new Time(dateFromPrefs.Hour, dateFromPrefs.Minute);
			}
			set
			{
				var defaultTime = DateTime.MinValue;

				var date = new DateTime(defaultTime.Date.Year, defaultTime.Date.Month, defaultTime.Date.Day,
					hour: value.Hour, minute: value.Minute, 0, DateTimeKind.Utc);

				AppSettings.AddOrUpdateValue(nameof(HistoricalNotificationTime), date);
			}
		}

		/// <summary>
		/// Same storage scheme as HistoricalNotificationTime, with 20:00 as the unset value.
		/// </summary>
		public static Time ChallengeNotificationTime
		{
			get
			{
				var defaultTime = DateTime.MinValue;

				var dateFromPrefs = AppSettings.GetValueOrDefault(nameof(ChallengeNotificationTime),
					new DateTime(defaultTime.Date.Year, defaultTime.Date.Month, defaultTime.Date.Day, 20, 0, 0, DateTimeKind.Utc));

				return new Time(dateFromPrefs.Hour, dateFromPrefs.Minute);
			}
			set
			{
				var defaultTime = DateTime.MinValue;

				var date = new DateTime(defaultTime.Date.Year, defaultTime.Date.Month, defaultTime.Date.Day,
					hour: value.Hour, minute: value.Minute, 0, DateTimeKind.Utc);

				AppSettings.AddOrUpdateValue(nameof(ChallengeNotificationTime), date);
			}
		}

		public static string RCVideoType
		{
			get => AppSettings.GetValueOrDefault(nameof(RCVideoType), string.Empty);
			set => AppSettings.AddOrUpdateValue(nameof(RCVideoType), value);
		}

		/// <summary>
		/// Stored as indented JSON like EventLikedWords, but with no ?? fallback. When nothing is
		/// stored, the empty string deserializes to null and callers receive null rather than an
		/// empty list.
		/// </summary>
		public static List<SpecialEvent> LocalEvents
		{
			get => JsonConvert.DeserializeObject<List<SpecialEvent>>(
				AppSettings.GetValueOrDefault(nameof(LocalEvents), string.Empty));

			set
			{
				var json = JsonConvert.SerializeObject(value, Newtonsoft.Json.Formatting.Indented);

				AppSettings.AddOrUpdateValue(nameof(LocalEvents), json);
			}
		}
	}
}
