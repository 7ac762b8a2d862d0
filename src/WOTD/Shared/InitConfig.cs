/*
 * Holds the startup settings that WebAPIService.GetInitConfigAsync reads as JSON; every member is
 * a plain settable property with no defaults or checks of its own.
 */
using System.Collections.Generic;

namespace Wotd.Shared
{
	public class InitConfig
	{
		public List<string> OnBoardingKnownWords { get; set; }

		public string OnBoardingImageVersion { get; set; }

		public int OnBoardingListenWordId { get; set; }

		public int SpecialOfferDay { get; set; }

		public bool OnBoardingEnabled { get; set; }

		public bool OnBoardingShowPurchaseScreen { get; set; }

		public bool OnBoardingShowProcessingScreen { get; set; }

		public bool OnBoardingPoolStepsEnabled { get; set; }

		public bool EnableSpecialOffer { get; set; }

		public bool EnableTrialPeriod { get; set; }
	}
}
