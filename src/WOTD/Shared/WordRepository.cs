/*
 * Keeps a local SQLite table of Word rows and fills it from a REST API. Reads go to the table
 * first, and the id and date lookups fall back to a download that caches what it fetches.
 * DownloadAllAsync sends a stored hash, and when the server's hash differs it resyncs the whole
 * table through DbSync. Most queries treat a word as released once its Date is not after the
 * current time, so words with later dates stay hidden until then. Every public method catches and
 * logs its exceptions and returns null, zero, an empty list or a fallback value instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using RestSharp;
using SQLite;

namespace Wotd.Shared
{
    /// <summary>
    /// Instances come only from Create, so the Word table exists before any query runs.
    /// </summary>
    public class WordRepository
    {
        /// <summary>
        /// The single connection shared by every query, download cache write, likes update and
        /// sync.
        /// </summary>
        private readonly SQLiteAsyncConnection _wordDb;
        /// <summary>
        /// Base address given to each RestClient; the request paths are appended to it.
        /// </summary>
        private readonly string _baseUrl;

        /// <summary>
        /// Allow 1 sec. for latest word to change (becomes available)
        /// </summary>
        private static DateTime LatestWordDate => DateTime.Now.Date.AddSeconds(1);

        private WordRepository(SQLiteAsyncConnection db, string baseUrl)
        {
            this._wordDb = db;
            this._baseUrl = baseUrl;
        }

        /// <summary>
        /// The database file path depends on both the app group id and the app version, so each
        /// version opens its own file. A null NewApiUrl becomes an empty base URL rather than
        /// failing here.
        /// </summary>
        public static async Task<WordRepository> Create(IApplicationOptions appOptions)
        {
            var db = new SQLiteAsyncConnection(PathUtil.GetDbPath(appOptions.AppGroupId, appOptions.AppVersion));
            // Creates the Word table if it is missing, so later Table<Word>() queries have a table
            // to read.
            await db.CreateTableAsync<Word>();
            
            return new WordRepository(db, appOptions.NewApiUrl ?? "");
        }

        public async Task<Word> GetAsync(int id, bool forceUpdate = false)
        {
            try
            {
                // Only released rows count as cached. A row whose Date is still in the future
                // falls through to a download, just like a missing one.
                var word = await _wordDb.Table<Word>()
                    .Where(i => i.Id == id && i.Date <= DateTime.Now).FirstOrDefaultAsync();

                // forceUpdate skips the cached row and always hits the API. If the download fails,
                // null is returned even when a cached row existed.
                if (word == null || forceUpdate)
                {
                    word = await DownloadAsync(id);
                }
                
                return word;
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return null;
        }

        public async Task<Word> GetAsync(DateTime date, bool forceUpdate = false)
        {
            try
            {
                // Allows words dated up to one day ahead of now, so a word due within the next 24
                // hours can still be read from the table.
                var maxDate = DateTime.Now.AddDays(1);

                // Matches Date exactly, including the time part, so a caller has to pass the
                // stored timestamp and not just any time on that day.
                var word = await _wordDb.Table<Word>()
                    .Where(i => i.Date == date && i.Date <= maxDate).FirstOrDefaultAsync();

                if (word == null || forceUpdate)
                {
                    word = await DownloadAsync(date);
                }

                return word;
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return null;
        }

        /// <summary>
        /// Reads the table only and never downloads. The time is cut from both values, so the
        /// lookup works per calendar day.
        /// </summary>
        public async Task<Word> GetByDateAsync(DateTime date, bool forceUpdate = false)
        {
            try
            {
                date = date.Date;
                var maxDate = DateTime.Now.AddDays(1).Date;
                // If today is day D, maxDate is midnight of D+1. Asking for D+1 or later returns
                // null, while asking for D or any earlier day queries the table.
                if (date >= maxDate)
                    return null;

                var word = await _wordDb.Table<Word>()
                    .Where(i => i.Date == date && i.Date < maxDate).FirstOrDefaultAsync();
                return word;
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return null;            
        }

        public async Task<Word> GetAsync(string clearName)
        {
            try
            {
                // An exact match on ClearName. The first row found is returned when several share
                // the name, and null when none do.
                return await _wordDb.Table<Word>()
                    .Where(i => i.ClearName.Equals(clearName)).FirstOrDefaultAsync();
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return null;
        }

        public async Task<Word> GetRandomAsync()
        {
            try
            {
                var count = await _wordDb.Table<Word>().Where(i => i.Date <= DateTime.Now).CountAsync();
                // Picks an index in [0, count), then skips that many released rows in date order.
                // With no released rows, count is 0, Next(0, 0) gives 0 and the query yields null.
                var randomItem = (new Random()).Next(0, count);
                return await _wordDb.Table<Word>().Where(i => i.Date <= DateTime.Now).OrderBy(i => i.Date).Skip(randomItem)
                    .FirstOrDefaultAsync();
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return null;
        }

        public async Task<int> GetCountAsync()
        {
            try
            {
                return await _wordDb.Table<Word>().Where(i => i.Date <= DateTime.Now).CountAsync();
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return 0;
        }

        public async Task<DateTime> GetMinDateAsync()
        {
            try
            {
                // Takes the earliest Date across all rows, future ones included. When the table is
                // empty or the query fails, today's midnight is returned instead.
                var word = await _wordDb.Table<Word>().OrderBy(i => i.Date).FirstOrDefaultAsync();
                if (word != null)
                    return word.Date;
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return DateTime.Now.Date;
        }

        public async Task<List<Word>> GetAllAsync()
            {
            try
            {
                return await _wordDb.Table<Word>().ToListAsync();
            }
            catch (Exception e)
            {
                ErrorLog.Log(e);
            }

            return new List<Word>();
        }

        public async Task<List<Word>> GetActiveAsync()
        {
            try
            {
                // Uses LatestWordDate, one second past today's midnight, instead of the current
                // time. A word dated today at midnight shows here, but one dated later today does
                // not.
                return await _wordDb.Table<Word>().Where(i => i.Date <= LatestWordDate)
                    .OrderBy(i => i.Date).ToListAsync();
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return new List<Word>();
        }

        /// <summary>
        /// Get favorite words sorted by name
        /// </summary>
        /// <returns>Favorite words</returns>
        public async Task<List<Word>> GetFavoriteWordsAsync()
        {
            try
            {
                // The favorite ids are read once into a local list, and the query then keeps only
                // released rows whose Id is in that list.
                var favoriteWordIds = Settings.FavoriteWordIds;
                return await _wordDb.Table<Word>()
                    .Where(i => i.Date <= DateTime.Now && favoriteWordIds.Contains(i.Id))
                    .OrderBy(i => i.ClearName)
                    .ToListAsync();
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return new List<Word>();
        }

        public async Task<List<Word>> GetChallengeWordsAsync()
        {
            try
            {
                // Loads every row into memory. The release-date filter is applied in
                // CandidateWords, and picked words are removed from this list, so none is chosen
                // twice.
                var allActive = await _wordDb.Table<Word>().ToListAsync();
                var challengeWords = new List<Word>();
                // The length limit grows with the list. The first five picks may have at most 6
                // characters, the sixth and seventh at most 8, and the eighth and ninth at most
                // 10.
                int LengthWillBe(List<Word> w) => w.Count <= 4 ? 6 : w.Count <= 6 ? 8 : 10;
                // Lazily evaluated, so each call re-filters with the current challengeWords count
                // and the shrinking allActive list.
                IEnumerable<Word> CandidateWords() => allActive
                    .Where(i => i.Date <= DateTime.Now && i.Name.Length <= LengthWillBe(challengeWords) && !i.Name.Contains("-") && !i.Name.Contains(" "))
                    .OrderBy(i => i.Date);

                var random = new Random();
                // Loops until nine words are collected, or until no candidate is left.
                while (challengeWords.Count < 9)
                {
                    if (!CandidateWords().Any())
                        break;

                    // The index is drawn from the size of allActive, not from the candidate count.
                    // When it lands past the end of the candidates, Skip gives null, nothing is
                    // added and the loop draws again.
                    var randomItem = random.Next(0, allActive.Count);
                    var word = CandidateWords()
                        .Skip(randomItem)
                        .FirstOrDefault();
                    if (word != null)
                    {
                        allActive.Remove(word);
                        challengeWords.Add(word);
                    }
                }

                return challengeWords;
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return new List<Word>();
        }

        public async Task<List<Word>> GetOpenWordsAsync()
        {
            try
            {
                // Released words sorted alphabetically by ClearName rather than by date.
                return await _wordDb.Table<Word>().Where(i => i.Date <= DateTime.Now).OrderBy(i => i.ClearName)
                    .ToListAsync();
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return new List<Word>();
        }
        /// <summary>
        /// Return the most liked words. 
        /// </summary>
        /// <returns>Words ordered by likes count</returns>
        public async Task<List<Word>> GetPopularWordsAsync(int count)
        {
            try
            {
                // A count of zero or less makes Take return no rows.
                return await _wordDb.Table<Word>().Where(i => i.Date <= DateTime.Now).OrderByDescending(i => i.LikesCount)
                    .Take(count)
                    .ToListAsync();
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return new List<Word>();
        }
        /// <summary>
        /// Return upcoming words for notifications. 
        /// </summary>
        /// <returns>Upcoming words ordered by date</returns>
        public async Task<List<Word>> GetNotificationWordsAsync(int notificationsCount)
        {
            try
            {
                // Only words dated after the current moment, earliest first, limited to
                // notificationsCount.
                return await _wordDb.Table<Word>()
                    .Where(i => i.Date > DateTime.Now)
                    .OrderBy(i => i.Date)
                    .Take(notificationsCount)
                    .ToListAsync();
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return new List<Word>();
        }

        public async Task<List<Word>> GetHistoricalWordsAsync(int notificationsCount)
        {
            try
            {
                // One year before today's midnight. Every row after it is eligible, including
                // future-dated ones, and the earliest notificationsCount rows are returned.
                var targetDate = DateTime.Today.AddYears(-1);

                return await _wordDb.Table<Word>()
                    .Where(i => i.Date > targetDate)
                    .OrderBy(i => i.Date)
                    .Take(notificationsCount)
                    .ToListAsync();
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return new List<Word>();
        }

        public async Task<List<Word>> GetVideoWordsAsync()
        {
            try
            {
                // Covers every row whose playback type is not NoVideo, released or not, ordered by
                // date.
                return await _wordDb.Table<Word>()
                    .Where(i => i.VideoPlaybackType != VideoPlaybackType.NoVideo)
                    .OrderBy(i => i.Date).ToListAsync();
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return new List<Word>();
        }

        private async Task<Word> DownloadAsync(int id)
        {
            try
            {
                // Only the request round trip is timed, and the time is written to the log with
                // the URL.
                var stopwatch = new Stopwatch();
                stopwatch.Start();                
                
                // A new client is built on each call from _baseUrl, so no connection state is kept
                // between downloads.
                var client = new RestClient(_baseUrl);
                var url = $"/api/v2/wordbyid?id={id}";
                var request = new RestRequest(url);
                var response = await client.ExecuteTaskAsync(request);

                stopwatch.Stop();
                Log.WriteLine($"---<<<<< {stopwatch.ElapsedMilliseconds}ms {url} ");

                // Only an HTTP 200 is deserialized. Any other status, a null response or a null
                // result makes the method return null.
                if (response?.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var deserializer = new RestSharp.Serialization.Json.JsonDeserializer();
                    var word = deserializer.Deserialize<Word>(response);
                    
                    if (word != null)
                    {
                        Log.WriteLine($"DOWNLOAD WORD COMPLETE: {id}");

                        // Caches the fetched word, replacing any row with the same primary key, so
                        // the next lookup finds it locally.
                        await _wordDb.InsertOrReplaceAsync(word);
                        return word;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return null;
        }

        private async Task<Word> DownloadAsync(DateTime date)
        {
            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                
                var client = new RestClient(_baseUrl);
                // The date goes through DateUtility.PrepareApiRequestDateString before it is
                // placed in the query string. The response is handled the same way as in the
                // id-based download.
                var url = $"/api/v2/wordbydate?date={DateUtility.PrepareApiRequestDateString(date)}";
                var request = new RestRequest(url);
                var response = await client.ExecuteTaskAsync(request);

                stopwatch.Stop();
                Log.WriteLine($"---<<<<< {stopwatch.ElapsedMilliseconds}ms {url} ");

                if (response?.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var deserializer = new RestSharp.Serialization.Json.JsonDeserializer();
                    var word = deserializer.Deserialize<Word>(response);
                    
                    if (word != null)
                    {
                        Log.WriteLine($"DOWNLOAD WORD COMPLETE: {date}");

                        await _wordDb.InsertOrReplaceAsync(word);
                        return word;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return null;
        }

        /// <summary>
        /// Downloads the full word list only when the server reports a hash different from the
        /// stored one. Afterward it syncs the table and notifies WordsList listeners.
        /// </summary>
        public async Task DownloadAllAsync()
        {
            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                
                // Each app version has its own database file, so after an update the table starts
                // empty while the settings still hold the old file's hash.
                if (await _wordDb.Table<Word>().CountAsync() == 0)
                    Settings.DatabaseHash = string.Empty;

                var client = new RestClient(_baseUrl);
                // The stored hash lets the server and the check below tell whether the local copy
                // is already current.
                var url = $"/api/v2/words?hash={Settings.DatabaseHash}";
                var request = new RestRequest(url);
                var response = await client.ExecuteTaskAsync(request);
                
                stopwatch.Stop();
                Log.WriteLine($"---<<<<< {stopwatch.ElapsedMilliseconds}ms {url} ");

                if (response?.StatusCode == System.Net.HttpStatusCode.OK)
                {
                    var deserializer = new RestSharp.Serialization.Json.JsonDeserializer();
                    var container = deserializer.Deserialize<WordsContainer>(response);
                    
                    if (container != null)
                    {
                        // A matching hash means nothing changed. The method returns without
                        // touching the table or raising the update event.
                        if (container.Hash == Settings.DatabaseHash)
                        {
                            Log.WriteLine("HASHES ARE THE SAME: " + container.Hash);
                            Log.WriteLine("DATABASE IS UP TO DATE");
                            return;
                        }
                        
                        if (container.Words != null)
                        {
                            // The current rows are read before syncing, because DbSync compares
                            // the API ids against them.
                            var dbItems = await GetAllAsync();
                            await DbSync(_wordDb, container.Words, dbItems);
                            Log.WriteLine("UPDATED FULL WORDS DATABASE");

                            // The new hash is saved only after the sync, so a sync that throws is
                            // tried again and a concurrent call does not skip a sync still running.
                            Settings.DatabaseHash = container.Hash;
                            Log.WriteLine("UPDATED HASH: " + container.Hash);
                            
                            // Raised only after the table and the stored hash are both updated, so
                            // listeners read the new data.
                            WordsList.Instance.DataUpdateCompletedInvoke(null, EventArgs.Empty);
                        }
                    }
                }

                
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }
        }

        /// <summary>
        /// Sends the like delta to the API, but the returned count is computed locally from the
        /// caller's current count, and the response content is not read.
        /// </summary>
        public async Task<int> UpdateLikesCount(int id, int currentLikesCount, int likesDelta)
        {
            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                
                var client = new RestClient(_baseUrl);
                var url = $"/api/v2/likeword?id={id}&likescount={likesDelta}";
                var request = new RestRequest(url);
                var response = await client.ExecuteTaskAsync(request);

                stopwatch.Stop();
                Log.WriteLine($"---<<<<< {stopwatch.ElapsedMilliseconds}ms {url} ");
                
                // Clamped at zero. For example, a current count of 3 with a delta of -5 gives -2,
                // which becomes 0.
                var newLikesCount = currentLikesCount + likesDelta;
                if (newLikesCount < 0)
                {
                    newLikesCount = 0;
                }

                // Update locally
                var word = await GetAsync(id, false);
                if (word != null)
                {
                    word.LikesCount = newLikesCount;
                    await _wordDb.UpdateAsync(word);
                }
                
                return newLikesCount;
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            // On any exception the caller's count comes back unchanged, so the displayed value
            // stays as it was.
            return currentLikesCount;
        }
        
        /// <summary>
        /// Makes the table hold exactly the API's set of ids. Local rows whose ids are missing from
        /// the API are deleted first, API rows with new ids are inserted next, and every API row is
        /// then written over its stored row.
        /// </summary>
        private async Task DbSync(SQLiteAsyncConnection db, IReadOnlyCollection<BaseWord> apiItems, IReadOnlyCollection<BaseWord> dbItems)
        {
            var apiKeys = apiItems.Select(i => i.Id).ToList();
            // Uses the ids from the rows read before the sync, so rows added during the sync are
            // not deleted.
            var toRemove = dbItems.Where(i => !apiKeys.Contains(i.Id)).ToList();
            foreach (var item in toRemove)
            {
                await db.DeleteAsync(item);
            }
            
            var localKeys = dbItems.Select(i => i.Id).ToList();
            var toInsert = apiItems.Where(i => !localKeys.Contains(i.Id)).ToList();
            foreach (var item in toInsert)
            {
                await db.InsertOrReplaceAsync(item);
            }

            // Rewrites every API row in one transaction, which brings the existing rows up to
            // date, and the rows just inserted are written again.
            await db.UpdateAllAsync(apiItems, runInTransaction: true);
        }
    }
}
