/*
 * Reports the AppsFlyer user id to the backend once a day. Action reads the id the SDK keeps in
 * shared preferences and, if present, sends it through Api.SetAppsFlyerUserId; Start schedules the
 * job periodically under Id 66.
 */
using System.Threading.Tasks;
using AppsFlyerSDK;
using WOTD.Core.Infra;
using WOTD.Core.Infra.Exceptions;
using WOTD.Core.Infra.Jobs;
using WOTD.Core.NetStandard.Apis;
using WOTD.Core.NetStandard.Models;

namespace WordOfTheDay.Droid.Jobs
{
    public class AppsFlyerAttributionJob : JobBase
    {
        public override int Id => 66;
        /// <summary>
        /// 3600 × 24 × 1000 = 86,400,000 ms, one day, the same period Start passes to SetPeriodic.
        /// </summary>
        public override int RestorationIntervalInMilliseconds => 3600 * 24 * 1000;
        public override void Action()
        {
            // Run in another thread so that it does not cancel the Android system task (JobService::jobFinished)
            // see https://stackoverflow.com/questions/46457038/jobscheduler-job-finishing-before-network-call-finished-in-xamarin-android
            Task
                .Factory
                .StartNew(async () =>
                {
                    var attributionResult = AppsFlyerLib.Instance.GetAttributionIdFromSharedPreferences();

                    // A missing id throws inside the started task, which Action returns without
                    // awaiting, so the exception stays in that task.
                    if (attributionResult == null || string.IsNullOrEmpty(attributionResult.AfUid))
                        throw new AppsFlyerAttributionIdNotFoundException();

                    await Api.SetAppsFlyerUserId(new AppsFlyerUserIdData { AppsFlyerId = attributionResult.AfUid });
                })
                .Unwrap();
        }

        public static void Start()
        {
            CreateScheduleBuilder<AppsFlyerAttributionJob>().SetPeriodic(3600 * 24 * 1000).Build().Schedule();
        }
    }
}
