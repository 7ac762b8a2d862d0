/*
 * Builds database file paths in the Personal special folder: a versioned file name for the main
 * database and a fixed name for the local one.
 */
using System;
using System.IO;

namespace Wotd.Shared
{
    public static class PathUtil
    {
        public static string GetDbPath(string groupId, string version)
        {
            string dbFileName = GetDbFileName(version);
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), dbFileName);
            return path;
        }

        public static string GetLocalDbPath(string groupId)
        {
            var dbFileName = @"db-local-wotd.db3";

            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), dbFileName);
            return path;
        }

        /// <summary>
        /// E.g. version "5" gives "db-wotd-5.db3", so each version gets its own file.
        /// </summary>
        private static string GetDbFileName(string version)
        {
            return String.Format(@"db-wotd-{0}.db3", version);
        }
    }
}
