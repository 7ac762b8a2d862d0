/*
 * Builds the voice list at construction by filtering the Voice enum to the app's language, falling
 * back to every voice when none match, and preselects the saved voice if it is listed.
 * SoundCommand fetches and plays a spoken sample from the CDN for the chosen voice.
 * ContinueCommand saves the voice before running the flow's callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Android.Media;
using MvvmCross.Commands;
using WOTD.Shared.Mvvm.Models.Enums;
using WOTD.Shared.Mvvm.Services.Abstractions.Interfaces;
using WOTD.Shared.Mvvm.Utils;
using WOTD.Shared.Mvvm.ViewModels.Base;
using ApplicationOptions = WordOfTheDay.Droid.Core.ApplicationOptions;

namespace WOTD.Shared.Mvvm.ViewModels.Extra.Onboarding
{
    /// <summary>
    /// Setup page: the pronunciation voice, among those of the app's language, with a spoken sample;
    /// saved on Continue.
    /// </summary>
    public class OnBoardingVoiceViewModel : BaseViewModel
    {
        private Voice _voice;

        public OnBoardingVoiceViewModel(ISettingsService settings, Action next)
        {
            var options = ApplicationOptions.Current;
            // A voice belongs to the language when its description starts with the language code
            // followed by an underscore.
            var prefix = global::Wotd.Shared.Localization.GetLanguageCode(options.Language) + "_";
            var voices = Enum.GetValues(typeof(Voice)).Cast<Voice>().ToList();
            DisplayVoices = voices.Where(v => v.ToDescription().StartsWith(prefix)).ToList();
            if (DisplayVoices.Count == 0)
                DisplayVoices = voices;

            // When the saved voice is not listed, the first listed one is used instead, so Voice
            // starts as an entry of DisplayVoices.
            _voice = DisplayVoices.Contains(settings.PronunciationVoice) ? settings.PronunciationVoice : DisplayVoices[0];
            SoundCommand = new MvxAsyncCommand<Action>(PlaySampleAsync);
            ContinueCommand = new MvxCommand(() =>
            {
                settings.PronunciationVoice = Voice;
                next();
            });
        }

        public List<Voice> DisplayVoices { get; }

        public Voice Voice
        {
            get => _voice;
            set => SetProperty(ref _voice, value);
        }

        public ICommand SoundCommand { get; }

        public ICommand ContinueCommand { get; }

        /// <summary>
        /// The word the sample reads, from the init config; without one, today's word is read.
        /// </summary>
        internal int ListenWordId { get; set; }

        private async Task PlaySampleAsync(Action playAnimation)
        {
            playAnimation?.Invoke();
            try
            {
                var options = ApplicationOptions.Current;
                var wordId = ListenWordId;
                // A non-positive id falls back to today's word, and to 0 when no word exists for
                // today.
                if (wordId <= 0)
                {
                    var repository = await global::Wotd.Shared.WordRepository.Create(options);
                    wordId = (await repository.GetByDateAsync(DateTime.Now.Date))?.Id ?? 0;
                }

                var language = global::Wotd.Shared.Localization.GetLanguageCode(options.Language);
                // Underscores in the description become hyphens for the request, so "ab_cd" is
                // sent as "ab-cd".
                var voice = Voice.ToDescription().Replace("_", "-");
                var mediaPlayer = new MediaPlayer();
                mediaPlayer.SetDataSource($"{options.CdnUrl}/api/v1/listenword?id={wordId}&language={language}&voice={voice}");
                // Prepare blocks until the stream is ready. Any failure while fetching or playing
                // is only logged, after the animation has already started.
                mediaPlayer.Prepare();
                mediaPlayer.Start();
            }
            catch (Exception e)
            {
                global::Wotd.Shared.ErrorLog.Log(e);
            }
        }
    }
}
