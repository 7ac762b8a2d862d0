using System;
using System.Collections.Generic;
using Android.Text;
using Newtonsoft.Json;

namespace WOTD.Core.NetStandard.Models
{
    /// <summary>
    /// A word card of the card API, for one date and language.
    /// </summary>
    public class Card
    {
        public int Id { get; set; }
        public DateTime Date { get; set; }
        public CardWord Word { get; set; }
        public List<string> SecondaryDefinitions { get; set; }
        public string PictureUrl { get; set; }
        public CardAttribution Attribution { get; set; }
        /// <summary>
        /// Photo credits as HTML, so they may carry links.
        /// </summary>
        public string PhotoCreditsHtml { get; set; }
        public bool IsFavorite { get; set; }

        [JsonIgnore]
        public Java.Lang.ICharSequence PhotoCredits => Html.FromHtml(PhotoCreditsHtml ?? string.Empty, FromHtmlOptions.ModeLegacy);

        /// <summary>
        /// "dd MMM" in the current culture, the same format as MainViewModel.Today.
        /// </summary>
        [JsonIgnore]
        public string DateWithoutYear => Date.ToString("dd MMM");
    }

    public class CardWord
    {
        public string Term { get; set; }
        public string Transcription { get; set; }
        public string PrimaryDefinition { get; set; }
    }

    public class CardAttribution
    {
        public string Text { get; set; }
    }
}
