using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using WOTD.Core.Infra;
using WOTD.Core.NetStandard.Models;

namespace WOTD.Core.NetStandard.Apis
{
    /// <summary>
    /// The card API of the words server at NewApiUrl. Downloaded cards are cached per language for
    /// the UTC day of the download; the FromCache calls (read off the caller's thread) give null when
    /// there is no card of today.
    /// Network calls give null on any failure.
    /// </summary>
    public static class Api
    {
        class Cached<T>
        {
            public DateTime Day { get; set; }
            public T Value { get; set; }
        }

        static string BaseUrl => WordOfTheDay.Droid.Core.ApplicationOptions.Current.NewApiUrl;

        // GET /api/v1/cards/today?locale=en
        public static Task<Card> GetTodayCard(Locale locale) => Download<Card>("/api/v1/cards/today", locale);

        public static Task<Card> GetTodayCardFromCache(Locale locale) => Task.Run(() => FromCache<Card>("/api/v1/cards/today", locale));

        // GET /api/v1/cards/bonus?locale=en
        public static Task<List<Card>> GetBonusCards(Locale locale) => Download<List<Card>>("/api/v1/cards/bonus", locale);

        public static Task<List<Card>> GetBonusCardsFromCache(Locale locale) => Task.Run(() => FromCache<List<Card>>("/api/v1/cards/bonus", locale));

        /// <summary>
        /// POST /api/v1/cards/favorite?id=&amp;locale=&amp;isFavorite= answers the updated card, which
        /// also replaces today's cached card when it is the same one.
        /// </summary>
        public static async Task<Card> SetCardFavorite(Card card, bool isFavorite, Locale locale)
        {
            var updated = await BaseUrl.AppendPathSegment("/api/v1/cards/favorite")
                .SetQueryParams(new { id = card.Id, locale = locale.ToCode(), isFavorite })
                .PostAsync()
                .ReceiveJson<Card>();

            var cached = JsonStore.Get<Cached<Card>>(CacheKey("/api/v1/cards/today", locale));
            if (updated != null && cached?.Value?.Id == updated.Id)
                JsonStore.Set(CacheKey("/api/v1/cards/today", locale), new Cached<Card> { Day = cached.Day, Value = updated });

            return updated;
        }

        // POST /api/v1/appsflyer with {"AppsFlyerId": "..."}
        public static Task SetAppsFlyerUserId(AppsFlyerUserIdData data) =>
            BaseUrl.AppendPathSegment("/api/v1/appsflyer").PostJsonAsync(data);

        static async Task<T> Download<T>(string path, Locale locale) where T : class
        {
            try
            {
                var result = await BaseUrl.AppendPathSegment(path)
                    .SetQueryParam("locale", locale.ToCode())
                    .GetJsonAsync<T>();
                if (result != null)
                    JsonStore.Set(CacheKey(path, locale), new Cached<T> { Day = DateTime.UtcNow.Date, Value = result });
                return result;
            }
            catch (Exception e)
            {
                Wotd.Shared.Log.WriteLine($"Api {path}: {e.Message}");
                return null;
            }
        }

        static T FromCache<T>(string path, Locale locale) where T : class
        {
            var cached = JsonStore.Get<Cached<T>>(CacheKey(path, locale));
            return cached != null && cached.Day == DateTime.UtcNow.Date ? cached.Value : null;
        }

        static string CacheKey(string path, Locale locale) => $"cache:{path}:{locale.ToCode()}";
    }
}
