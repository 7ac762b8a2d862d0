/*
 * Keeps an in-memory advert list fetched from the advert API and picks adverts from it by type and
 * weight. DownloadData replaces the list and raises InitCompleted on success, and FindAdvert reads
 * it afterwards, gated by launch and onboarding settings. ReportImpression and ReportClick send
 * GET requests whose responses are not read. TryToStopShowingAds and RestoreAds toggle the
 * PreventAd flag. A single shared instance is exposed through SharedRepository.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using RestSharp;
using RestSharp.Serialization.Json;
using WOTD.Shared.Mvvm.Models;
using WOTD.Shared.Mvvm.Models.Enums;

namespace Wotd.Shared;

public class AdvertRepository
{
    /// <summary>
    /// Callers that use this instance share one advert list and one PreventAd state.
    /// </summary>
    public static readonly AdvertRepository SharedRepository = new AdvertRepository();

    /// <summary>
    /// Starts empty so FindAdvert can run before any download; DownloadData replaces it as a whole
    /// rather than merging.
    /// </summary>
    private List<AdModel> _adverts = new List<AdModel>();
    /// <summary>
    /// Nothing shown resets this, so only the first counted TryToStopShowingAds call ever takes
    /// effect.
    /// </summary>
    private int _stopsCounter;

    public AdModel FindAdvert(List<AdvertType> advertTypes)
    {
        // Adverts stay off through the first two launches and while onboarding or the new-feature
        // screen is pending; for example, a LaunchesCount of 2 returns null, and 3 goes on if the
        // other flags allow.
        if (Settings.LaunchesCount <= 2 || Settings.NeedsToShowOnBoarding || !Settings.NewFeatureScreenPresented)
        {
            Log.WriteLine("Session advert status: disabled");
            return null;
        }
        
        Log.WriteLine("Session advert status: active");
        // Incremented only once the gate passes, so disabled sessions are not counted.
        Settings.AdvertCounter++;
        
        //search for known advert
        var types = advertTypes.Select(i => (int)i).ToList();

        // Types are compared as ints; an advert matches if its Type is any of the requested ones.
        var found =
            _adverts.Where(i => types.Contains((int)i.Type)).ToList();
        var foundImmutable = new List<AdModel>();
        
        foreach (var advert in found)
        {
            foundImmutable.Add(advert);
        }
        
        // The pick is weighted by each advert's Weight.
        return foundImmutable.RandomElementByWeight(i => i.Weight);
    }

    #region API

    public event EventHandler InitCompleted;

    /// <summary>
    /// This is async void, so callers can't await it and InitCompleted is the only completion
    /// signal; it is not raised on failure.
    /// </summary>
    public async void DownloadData(string apiUrl, string uid,
        IApplicationOptions options, IDevice device)
    {
        Log.WriteLine("Start fetching Adverts from API");

        try
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            var client = new RestClient(apiUrl);
            var url = string.Format($"/api/v2/adverts?uid={uid}&version={options.AppVersion}&deviceType={(int)device.Type}&osType={(int)device.OperatingSystem}");
            var response = await client.ExecuteTaskAsync(new RestRequest(url));

            stopwatch.Stop();

            Log.WriteLine($"---<<<<< {stopwatch.ElapsedMilliseconds}ms {url} ");

            // A missing or non-OK response, or a null Ads list, leaves the current list untouched.
            if (response is not { StatusCode: System.Net.HttpStatusCode.OK })
            {
                return;
            }

            var deserializer = new JsonDeserializer();
            var adResponse = deserializer.Deserialize<AdContainer>(response);
            
            if (adResponse?.Ads == null)
            {
                return;
            }

            _adverts = adResponse.Ads;
            InitCompleted?.Invoke(this, EventArgs.Empty);
        }
        catch (Exception exception)
        {
            ErrorLog.Log(exception);
        }
    }
    
    /// <summary>
    /// The response is not inspected; only the elapsed time is logged, and exceptions go to
    /// ErrorLog.
    /// </summary>
    public async void ReportImpression(int advertId, string apiUrl, string uid)
    {
        try
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            var client = new RestClient(apiUrl);
            var url = string.Format($"/api/v2/adverts/impression?uid={uid}&adId={advertId}");
            var response = await client.ExecuteTaskAsync(new RestRequest(url));

            stopwatch.Stop();

            Log.WriteLine($"---<<<<< {stopwatch.ElapsedMilliseconds}ms {url} ");
        }
        catch (Exception exception)
        {
            ErrorLog.Log(exception);
        }
    }
    
    /// <summary>
    /// Same pattern as ReportImpression, against the click endpoint.
    /// </summary>
    public async void ReportClick(int advertId, string apiUrl, string uid)
    {
        try
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            var client = new RestClient(apiUrl);
            var url = string.Format($"/api/v2/adverts/click?uid={uid}&adId={advertId}");
            var response = await client.ExecuteTaskAsync(new RestRequest(url));

            stopwatch.Stop();

            Log.WriteLine($"---<<<<< {stopwatch.ElapsedMilliseconds}ms {url} ");
        }
        catch (Exception exception)
        {
            ErrorLog.Log(exception);
        }
    }
    #endregion

    /// <summary>
    /// Prevent to show any ads
    /// </summary>
    public bool PreventAd { get; private set; }

    /// <summary>
    /// Without ignoreCounter, only the first call sets PreventAd; passing true sets it every time
    /// and leaves the counter unchanged.
    /// </summary>
    public void TryToStopShowingAds(bool ignoreCounter = false)
    {
        if (!ignoreCounter)
        {
            if (_stopsCounter > 0)
            {
                return;
            }
            _stopsCounter++;
        }

        PreventAd = true;
    }

    /// <summary>
    /// Clears PreventAd but not the stop counter.
    /// </summary>
    public void RestoreAds()
    {
        PreventAd = false;
    }
}
