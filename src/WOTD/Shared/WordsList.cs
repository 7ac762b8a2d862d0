/*
 * A shared singleton whose DataUpdated event lets code that finishes a data update notify all
 * subscribers. Its Instance and Initialize follow the same lock-guarded, self-initializing pattern
 * as Constants.
 */
using System;
using Android.Content;
using Android.Media;
using Microsoft.Extensions.Logging;
using Wotd.Shared.Droid.Data.Repositories;
using WOTD.Shared.Mvvm.Models.Enums;
using WOTD.Shared.Mvvm.Services.Data.Api;
using SQLite;

namespace Wotd.Shared
{
    public class WordsList 
    {
        public static WordsList Instance
        {
            get
            {
                if (instance == null)
                {
                    ErrorLog.Log(new Exception("WordsList singleton instance hasn't been initialized."));
                    Initialize(WordOfTheDay.Droid.Core.ApplicationOptions.Current);
                }
                return instance;
            }
        }

        public static void Initialize(IApplicationOptions options)
        {
            if (instance == null)
                lock (lockObj)
                    if (instance == null)
                        instance = new WordsList(options);
        }

       

        private static readonly object lockObj = new object();
        private static WordsList instance;

        

        private WordsList(IApplicationOptions options)
        {
           
        }

        

        public event EventHandler DataUpdated;

        /// <summary>
        /// Has the EventHandler signature and passes the sender through unchanged. Copying the
        /// delegate to a local first means that a handler removed on another thread after the null
        /// test cannot cause a null call.
        /// </summary>
        public void DataUpdateCompletedInvoke(object sender, EventArgs args)
        {
            EventHandler handler = DataUpdated;
            if (handler != null)
                handler(sender, args);
        }



    }
}
