/*
 * Fetches init config, app config, daily challenges and special events as JSON from
 * _appOptions.NewApiUrl using Flurl. A single shared instance exists: Initialize must run before
 * Instance is read, and later Initialize calls keep the first options. Each request catches any
 * exception, logs it and returns null, so callers get the same null for network errors, bad JSON
 * or a timeout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using WordOfTheDayBase.Models;
using WordOfTheDayBase.Providers;

namespace Wotd.Shared
{
    public class WebAPIService
    {
		static readonly object LockObj = new object();

        static WebAPIService _instance;
        public static WebAPIService Instance
        {
			get
			{
				// Reading Instance before Initialize has run throws ApplicationException.
				if (_instance == null)
				{
					throw new ApplicationException($"{nameof(WebAPIService)} singleton instance hasn't been initialized.");
				}

				return _instance;
			}
		}

        readonly IApplicationOptions _appOptions;

        public static void Initialize(IApplicationOptions options)
		{
			// The first check skips the lock once an instance exists. The check inside the lock
			// stops a thread that passed the first check together with another thread from
			// building a second instance.
			if (_instance != null)
				return;

			lock (LockObj)
			{
				if (_instance != null)
					return;

				_instance = new WebAPIService(options);
			}
		}

		WebAPIService(IApplicationOptions options)
		{
			_appOptions = options;
		}

        public async Task<InitConfig> GetInitConfigAsync() =>
    
            await GetConfigAsync<InitConfig>("/api/v2/initconfig");

										   
        public async Task<AppConfig> GetAppConfigAsync() =>

            await GetConfigAsync<AppConfig>("/api/v2/config");

        /// <summary>
        /// Shared by both config getters. It appends the path, adds the app version as the v query
        /// parameter and cancels after 5 seconds. On any failure it logs and returns default(T),
        /// which is null because T is a class.
        /// </summary>
        async Task<T> GetConfigAsync<T>(string url) where T : class
        {
            try {
                Log.WriteLine("Getting application config...");
				using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(5));
				var result = await _appOptions.NewApiUrl
                                              .AppendPathSegment(url)
                                              .SetQueryParams(new {
                                                  v = _appOptions.AppVersion
                                              })
                                              .GetJsonAsync<T>(
                                                  cancellationToken: cts.Token
                                              );
                return result;
            } catch(Exception e) {
                Log.WriteLine($"WebAPIException [GetConfigAsync]: {e.Message}");
            }

            return default(T);
        }

        public async Task<ChallengeConfig> GetChallengeConfigAsync(DateTime date)
        {
            try
            {
                var dateString = DateUtility.PrepareApiRequestDateString(date);
                using var cts = new CancellationTokenSource();

                var challenges = await _appOptions.NewApiUrl
                 .AppendPathSegment("/api/v2/challenges")
                 .SetQueryParam("date", dateString)
                 .GetJsonAsync<List<ChallengeConfig>>(
                     cancellationToken: cts.Token
                 );

                // Only the first challenge in the returned list is used; an empty list gives null,
                // the same as a failed request.
                return challenges.FirstOrDefault();
            }
            catch (Exception e)
            {
                Log.WriteLine($"WebAPIException [GetChallengeConfigAsync]: {e.Message}");
            }

            return null;
        }

		/// <summary>
		/// timeout is in seconds. ResponseContentRead makes the call finish only after the whole
		/// body is read, so the timeout also covers the download. The stored EventsHash goes along
		/// as the hash query parameter.
		/// </summary>
		public async Task<EventResponseWrapper> GetSpecialEventsAsync(int timeout)
        {
			try
            {
                using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeout));
                return await _appOptions.NewApiUrl
                            .AppendPathSegment("/api/v1/events")
                            .SetQueryParam("hash", Settings.EventsHash)
                            .GetJsonAsync<EventResponseWrapper>(
                             cancellationToken: cts.Token,
                             completionOption: HttpCompletionOption.ResponseContentRead
                            );
            }
            catch (Exception e)
            {
                Log.WriteLine($"WebAPIException [UpdateSpecialEventsAsync]: {e.Message}");
            }
            return null;
		}
    }
}
