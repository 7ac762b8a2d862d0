/*
 * Hard-coded English texts for the shared screens. Each entry is a static, get-only property that
 * returns a constant. A key is matched by its exact property name, so renaming a property changes
 * its key for every binding or lookup that uses it.
 */
namespace WOTD.Shared.Mvvm.Resources.Localization
{
    /// <summary>
    /// Texts of the shared screens, looked up by property name (the key). NeedsWork and LoveIt start
    /// with a two-char emoji and a separator, which the rate dialog sizes apart.
    /// </summary>
    public static class Localization
    {
        public static string PremiumMembership => "Premium membership";
        public static string RateAppTitle1 => "Enjoying Word of the Day?";
        public static string RateAppTitle2 => "Glad you like it!";
        /// <summary>
        /// Five star characters. Each is a single UTF-16 char, so the string's Length is 5.
        /// </summary>
        public static string Stars => "⭐⭐⭐⭐⭐";
        public static string RateAppMessage1 => "Tell us how we are doing.";
        public static string RateAppMessage2 => "Would you rate us in the store? It helps a lot.";
        /// <summary>
        /// The emoji is a surrogate pair at indexes 0 and 1, the space is at index 2, and "Needs
        /// work" starts at index 3. LoveIt follows the same layout.
        /// </summary>
        public static string NeedsWork => "😕 Needs work";
        public static string LoveIt => "😍 Love it!";
        public static string WriteReview => "Write a review";
        public static string NotNow => "Not now";
        public static string OfferEndsIn => "Offer ends in";
        public static string Subscribe => "Subscribe";
        public static string RestorePurchases => "Restore purchases";
        /// <summary>
        /// Keys are case-sensitive. This one is "Onboarding", while the next three start with
        /// "OnBoarding", so each must be spelled exactly as it stands here.
        /// </summary>
        public static string OnboardingLangTitle => "Are you a native speaker?";
        public static string OnBoardingLangMessage => "We will pick words that suit you.";
        public static string Yes => "Yes";
        public static string No => "No";
        public static string Continue => "Continue";
        public static string OnBoardingNotificationsTitle => "Daily reminder";
        public static string OnBoardingNotificationsMessage => "When should we send you the word of the day?";
        public static string Vocabulary => "Your vocabulary";
        public static string VocabularyMessage => "Tap the words you already know.";
        public static string OnBoardingVoiceTitle => "Pronunciation";
        public static string OnBoardingVoiceMessage => "Choose the voice that reads the words.";
        public static string OnboardingMessage => "Learn a new word every day.";
        public static string GetStarted => "Get started";
        public static string TermsOfService => "Terms of service";
        public static string PrivacyPolicy => "Privacy policy";
    }
}
