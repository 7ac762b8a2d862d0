/*
 * Reads favourite words from an SQLite file named wordsdatabase in the app's database directory.
 * WordsDatabase opens it through one shared WordsDatabaseOpenHelper. That helper's OnCreate and
 * OnUpgrade do nothing, so it creates no tables and the words table must already exist in the
 * file. Matching rows become NamesAndDate objects sorted by clearname.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Database;
using Android.Database.Sqlite;
using Java.IO;
using Wotd.Shared;

namespace WordOfTheDay.Droid.Core
{
    public class WordsDatabase
    {
        private Context _context;
        private static string DATABASE_NAME = "wordsdatabase";

        private static string TABLE_WORDS = "words";
        private static string WORDS_COLUMN_NAME = "name";
        private static string WORDS_COLUMN_CLEAR_NAME = "clearname";
        private static string WORDS_COLUMN_DATE = "date";
        private static string WORDS_COLUMN_IS_FAVOURITE = "is_favourite";

        WordsDatabaseOpenHelper mDatabaseOpenHelper;

        public WordsDatabase(Context context)
        {
            _context = context;
            mDatabaseOpenHelper = WordsDatabaseOpenHelper.GetHelper(context);
        }

        public bool DatabaseExists()
        {
            // GetDatabasePath only builds the path; Exists checks whether the file is actually on
            // disk.
            var dbFile = _context.GetDatabasePath(DATABASE_NAME);
            if (dbFile.Exists())
            {
                Log.WriteLine("DB file exists: {0}", dbFile.AbsolutePath);
                return true;
            }
            Log.WriteLine("DB file does not exist!!!");
            return false;
        }

        public List<NamesAndDate> GetFavouriteWordNamesAndDates()
        {
            // Keeps rows flagged 1 whose date is not after today in device local time, so a
            // favourite dated tomorrow is left out until that day.
            var sqlSelection = string.Format("{0}=1 AND date({1}) <= date('now', 'localtime')", WORDS_COLUMN_IS_FAVOURITE, WORDS_COLUMN_DATE);
            return GetWordNamesAndDates(sqlSelection);
        }

        private List<NamesAndDate> GetWordNamesAndDates(string sqlSelection)
        {
            var columns = new string[] { WORDS_COLUMN_NAME, WORDS_COLUMN_CLEAR_NAME, WORDS_COLUMN_DATE };
            // Ordering is by clearname using SQLite's text order, not NamesAndDate.CompareTo.
            var cursor = mDatabaseOpenHelper.ReadableDatabase.Query(TABLE_WORDS, columns, sqlSelection, null, null, null, WORDS_COLUMN_CLEAR_NAME);
            var result = new List<NamesAndDate>();

            try
            {
                if (cursor != null)
                {
                    // MoveToFirst is false for an empty result, which leaves the list empty.
                    if (cursor.MoveToFirst())
                    {
                        do
                        {
                            var wordName = cursor.GetString(cursor.GetColumnIndex(WORDS_COLUMN_NAME));
                            var wordClearName = cursor.GetString(cursor.GetColumnIndex(WORDS_COLUMN_CLEAR_NAME));
                            var wordDate = cursor.GetString(cursor.GetColumnIndex(WORDS_COLUMN_DATE));
                            result.Add(new NamesAndDate(wordName, wordClearName, wordDate));
                        }
                        while (cursor.MoveToNext());
                    }
                }
            }
            catch (System.Exception)
            {
                throw;
            }
            finally
            {
                // The cursor is closed whether reading succeeded or threw.
                cursor.Close();
            }

            return result;
        }
    }

    public class WordsDatabaseOpenHelper : SQLiteOpenHelper
    {
        private const string DATABASE_NAME = "wordsdatabase";
        private const int DATABASE_VERSION = 1;
        /// <summary>
        /// Shared by every WordsDatabase, so all of them use the same helper, which keeps the
        /// context from the first call.
        /// </summary>
        private static WordsDatabaseOpenHelper sInstance;

        private Context mHelperContext;

        public WordsDatabaseOpenHelper(Context context) : base(context, DATABASE_NAME, null, DATABASE_VERSION)
        {
            mHelperContext = context;
        }

        public static WordsDatabaseOpenHelper GetHelper(Context context)
        {
            if (sInstance == null)
            {
                sInstance = new WordsDatabaseOpenHelper(context);
            }
            return sInstance;
        }

        public override void OnCreate(SQLiteDatabase db)
        {
        }

        public override void OnUpgrade(SQLiteDatabase db, int oldVersion, int newVersion)
        {
        }
    }
}
