/*
 * Keeps a local SQLite table of words with a video-watched status, filled once from the word
 * repository and then updated as videos are viewed. Create must be called first: it opens the
 * database and creates the table before handing back an instance. Every read and update catches
 * any exception, logs it, and falls back to an empty list, null or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;

namespace Wotd.Shared
{
    public class LocalRepository
    {
        public static async Task<LocalRepository> Create(IApplicationOptions options)
        {
            string dbPath = PathUtil.GetLocalDbPath(options.AppGroupId);
            // Dates are stored as ticks, so the equality match in GetLocalWordByDateAsync compares
            // exact instants.
            SQLiteAsyncConnection db = new SQLiteAsyncConnection(dbPath, storeDateTimeAsTicks: true);
            await db.CreateTableAsync<WordLocal>();

            return new LocalRepository(db, options.NewApiUrl ?? "");
        }
        private SQLiteAsyncConnection _localDB;
        private string _baseUrl;

        private LocalRepository(SQLiteAsyncConnection db, string baseUrl)
        {
            _localDB = db;
            _baseUrl = baseUrl;
        }

        public async Task TryToSyncWordsAsync(WordRepository wordRepository)
        {
            try
            {
                if (!Settings.VideoWordsConfigured)
                {
                    var words = await wordRepository.GetVideoWordsAsync();
                    if (words.Count > 0)
                    {
                        var localWordList = new List<WordLocal>();
                        var isFoundChange = false;
                        for (var i = 0; i < words.Count; i++)
                        {
                            var current = words[i];
                            var result = new WordLocal { Id = current.Id, Date = current.Date };
                            localWordList.Add(result);

                            // Only the first word after index 0 that is dated after today takes
                            // this branch, and it also resets the word before it to unwatched. For
                            // example, for yesterday, today, tomorrow and the day after in that
                            // order, the statuses come out as 1, 0, 0, 0.
                            if (i > 0 && current.Date > DateTime.Today && !isFoundChange)
                            {
                                isFoundChange = true;

                                localWordList[i - 1].VideoStatus = 0;
                                result.VideoStatus = 0;
                            }
                            else
                            {
                                result.VideoStatus = current.Date <= DateTime.Today
                                    ? 1
                                    : 0;
                            }
                        }

                        foreach (var localWord in localWordList)
                        {
                            // Rows that share a key with an existing row replace it rather than
                            // adding a copy.
                            await _localDB.InsertOrReplaceAsync(localWord);
                        }

                        // The flag is set only after saving, so if an insert throws, the sync is
                        // retried on a later run.
                        Settings.VideoWordsConfigured = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }
        }

        public async Task<List<WordLocal>> GetAllAsync()
        {
            try
            {
                return await _localDB.Table<WordLocal>().ToListAsync();
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return new List<WordLocal>();
        }
        public async Task<WordLocal> GetLocalWordAtIdAsync(int id)
        {
            try
            {
                return await _localDB.Table<WordLocal>().Where(i => i.Id == id).FirstOrDefaultAsync();
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return default;
        }

        public async Task<WordLocal> GetLocalWordByDateAsync(DateTime date)
        {
            try
            {
                // Time of day is dropped, so only a word stored at exactly midnight of that day
                // matches.
                date = date.Date;
                return await _localDB.Table<WordLocal>().Where(i => i.Date == date).FirstOrDefaultAsync();
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return default;
        }

        public async Task MarkViewAsync(int id)
        {
            try
            {
                var word = await GetLocalWordAtIdAsync(id);

                // The lifted comparison is false for a null word, so unknown ids and future-dated
                // words are left unchanged.
                if (word?.Date <= DateTime.Today)
                {
                    word.VideoStatus = 1;
                    await _localDB.UpdateAsync(word);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }
        }

        public async Task<bool> CheckNotWatchedVideoAsync()
        {
            try
            {
                // Only days before today count, so today's unwatched video does not trigger this.
                return (await GetAllAsync()).Any(i => i.VideoStatus == 0 && i.Date < DateTime.Today);
            }
            catch (Exception ex)
            {
                ErrorLog.Log(ex);
            }

            return false;
        }
    }
}
