using System;
using Android.App;
using Android.Content;

namespace WOTD.Core.Infra.Jobs
{
    /// <summary>
    /// A background job run on a repeating alarm. A subclass schedules itself with
    /// CreateScheduleBuilder&lt;TJob&gt;().SetPeriodic(ms).Build().Schedule(); when the alarm fires,
    /// JobReceiver creates the job and runs Action.
    /// </summary>
    public abstract class JobBase
    {
        /// <summary>
        /// Also the alarm's request code, so scheduling a job again replaces its alarm.
        /// </summary>
        public abstract int Id { get; }

        /// <summary>
        /// The period used when the builder is given none.
        /// </summary>
        public abstract int RestorationIntervalInMilliseconds { get; }

        public abstract void Action();

        protected static JobRequest.Builder CreateScheduleBuilder<TJob>() where TJob : JobBase, new() =>
            new JobRequest.Builder(new TJob());
    }

    public class JobRequest
    {
        readonly JobBase _job;
        readonly long _periodMs;

        JobRequest(JobBase job, long periodMs)
        {
            _job = job;
            _periodMs = periodMs;
        }

        /// <summary>
        /// The first run comes one period from now.
        /// </summary>
        public void Schedule()
        {
            var context = Application.Context;
            var intent = new Intent(context, typeof(JobReceiver));
            intent.SetAction(_job.GetType().FullName);
            var pendingIntent = PendingIntent.GetBroadcast(context, _job.Id, intent, PendingIntentFlags.UpdateCurrent);
            var manager = context.GetSystemService(Context.AlarmService) as AlarmManager;
            manager.SetInexactRepeating(AlarmType.Rtc, Java.Lang.JavaSystem.CurrentTimeMillis() + _periodMs, _periodMs, pendingIntent);
        }

        public class Builder
        {
            readonly JobBase _job;
            long _periodMs;

            internal Builder(JobBase job)
            {
                _job = job;
                _periodMs = job.RestorationIntervalInMilliseconds;
            }

            public Builder SetPeriodic(long intervalMs)
            {
                _periodMs = intervalMs;
                return this;
            }

            public JobRequest Build() => new JobRequest(_job, _periodMs);
        }
    }

    /// <summary>
    /// Runs the job named by the alarm intent's action.
    /// </summary>
    [BroadcastReceiver(Enabled = true, Exported = false)]
    public class JobReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            var type = typeof(JobReceiver).Assembly.GetType(intent.Action ?? string.Empty);
            if (type == null || !typeof(JobBase).IsAssignableFrom(type))
                return;

            try
            {
                ((JobBase)Activator.CreateInstance(type)).Action();
            }
            catch (Exception e)
            {
                Wotd.Shared.ErrorLog.Log(e);
            }
        }
    }
}
