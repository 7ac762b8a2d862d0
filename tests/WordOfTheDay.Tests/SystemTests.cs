using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Host;
using Android.Runtime;
using Plugin.FirebasePushNotification;
using WordOfTheDay.Droid.Core.Mvvm.Views;
using WordOfTheDay.Droid.Notifications;
using WOTD.Shared.Mvvm.Models.Enums;
using Xunit;
using static WordOfTheDay.Tests.TestDevice;

namespace WordOfTheDay.Tests
{
    /// <summary>Daily notification, boot, push and the home-screen widget, delivered by the device as Android would.</summary>
    public class SystemTests
    {
        static WordsApi.Word Today => Server.FindByDate(DateTime.Today);

        /// <summary>The same device after a restart: same data folder, no process, no alarms.</summary>
        static Phone Reboot(Phone old) => NewPhone(old.DataDir);

        static AlarmManager.Alarm AlarmFor(Phone phone, string receiver) =>
            phone.Alarms.SingleOrDefault(a => a.Operation.ToString().Contains(receiver));

        // J51: the next occurrence (past times roll to tomorrow), out-of-range hour 12 and minute 0, one alarm however often called.
        [Theory]
        [InlineData(0, 0, 0, 0)]
        [InlineData(23, 59, 23, 59)]
        [InlineData(24, 60, 12, 0)]
        public void SchedulerSetsOneDailyRtcAlarmAtTheNextOccurrence(int hour, int minute, int expectedHour, int expectedMinute)
        {
            var phone = NewPhone();
            phone.Boot();
            phone.Run(() =>
            {
                NotificationScheduler.ScheduleRepeatingRtcNotification(phone.Application, 9, 0);
                NotificationScheduler.ScheduleRepeatingRtcNotification(phone.Application, hour, minute);
            });

            var alarm = AlarmFor(phone, "NotificationAlarmReceiver");
            Assert.NotNull(alarm);
            Assert.Equal(NextDaily(expectedHour, expectedMinute), alarm.When);
            Assert.Equal(AlarmType.Rtc, alarm.Type);
            Assert.Equal(AlarmManager.IntervalDay, alarm.IntervalMillis);
        }

        // J50, J48, J49: after a restart, BOOT_COMPLETED alone starts the process and restores the saved time; the alarm
        // posts today's word and tapping the notification opens the app on it.
        [Fact]
        public void RebootRestoresTheDailyAlarmWhoseNotificationOpensTheAppOnTodaysWord()
        {
            var old = LaunchMain();
            Wotd.Shared.Settings.DailyNotificationHour = 7;
            Wotd.Shared.Settings.DailyNotificationMinute = 30;
            var phone = Reboot(old);

            phone.Execute("broadcast android.intent.action.BOOT_COMPLETED");
            Assert.True(phone.RunUntil(() => AlarmFor(phone, "NotificationAlarmReceiver") != null, 10000), phone.Execute("alarms"));
            var alarm = AlarmFor(phone, "NotificationAlarmReceiver");
            Assert.Equal(NextDaily(7, 30), alarm.When);
            Assert.Null(phone.TopActivity);

            phone.FireAlarm(alarm);
            Assert.True(phone.RunUntil(() => phone.Notifications.Count > 0, 10000), phone.Execute("log"));
            var note = phone.Notifications.Single();
            Assert.Equal($"«{Today.Name}» - word of the day", note.Title);
            Assert.Equal(Today.Description, note.Text);
            Assert.Equal("default", note.ChannelId);

            phone.Execute("notification 0");
            Assert.True(phone.RunUntil(() => Text(phone, "text_word") == Today.Name, 20000), phone.Screen());
            Assert.Empty(phone.Notifications);
        }

        // J53, J60: the app sends its push token; a push's word-id reaches the main screen through the splash, and a bad
        // or unknown id falls back to today's word.
        [Theory]
        [InlineData("-3")]
        [InlineData("abc")]
        [InlineData("999999")]
        public void PushWithWordIdOpensTheAppOnThatWord(string wordId)
        {
            var phone = ColdPhone();
            var expected = wordId == "-3" ? Server.FindByDate(DateTime.Today.AddDays(-3)) : Today;
            if (wordId == "-3") wordId = expected.Id.ToString();
            phone.Run(() => FirebasePushNotificationManager.DeliverPush(
                new Dictionary<string, string> { ["title"] = "New word", ["body"] = "Open it", ["word-id"] = wordId }));

            phone.Execute("notification 0");
            Assert.True(phone.RunUntil(() => Text(phone, "text_word") == expected.Name, 20000), phone.Screen());
            Assert.Contains(expected.Date.ToString("dd MMM yyyy"), Text(phone, "text_date"));
            string token = null;
            phone.Run(() => token = CrossFirebasePushNotification.Current.Token);
            Assert.NotNull(token);
            Assert.True(phone.RunUntil(() => Server.Installations.Values.Any(i => i.FibToken == token), 10000));
        }

        // J54: with no word the widget shows only its open button and a working refresh, and still sets the midnight
        // alarm; that alarm redraws it with today's word and its localized word class, and sets the next one.
        [Fact]
        public void WidgetShowsTodaysWordAndRedrawsAtMidnight()
        {
            var word = Today;
            var phone = NewPhone();
            Server.RemoveWord(word.Id);
            try
            {
                phone.Execute("widget add");
                Assert.True(phone.RunUntil(() => AlarmFor(phone, "WidgetProvider") != null, 10000));
                Assert.EndsWith("btnOpen", phone.WidgetScreen());
                Assert.DoesNotContain("txtWord: ", phone.WidgetScreen());
            }
            finally { Server.AddWord(word); }
            var alarm = AlarmFor(phone, "WidgetProvider");
            Assert.Equal(DateTime.Today.AddDays(1).AddSeconds(1), alarm.When);
            Assert.Equal(0, alarm.IntervalMillis);

            phone.FireAlarm(alarm);
            Assert.True(phone.RunUntil(() => phone.WidgetScreen().Contains($"txtWord: {word.Name} [tap]"), 10000), phone.WidgetScreen());
            Assert.Contains($"txtPartOfSpeech: {((WordClass)word.WordClass).ToString().ToLower()} [tap]", phone.WidgetScreen());
            Assert.NotNull(AlarmFor(phone, "WidgetProvider"));
        }

        // J55: refresh fetches today's word from the server again, also on a widget drawn with no word.
        [Fact]
        public void WidgetRefreshRefetchesTodaysWord()
        {
            var word = Today;
            var phone = NewPhone();
            Server.RemoveWord(word.Id);
            try
            {
                phone.Execute("widget add");
                Assert.True(phone.RunUntil(() => AlarmFor(phone, "WidgetProvider") != null, 10000));
            }
            finally { Server.AddWord(word); }
            phone.Execute("widget btnRefresh");
            Assert.True(phone.RunUntil(() => phone.WidgetScreen().Contains("txtWord: " + word.Name), 10000), phone.WidgetScreen());
            var renamed = word.Clone();
            renamed.Name = "refreshed";
            Server.AddWord(renamed);
            try
            {
                phone.Execute("widget btnRefresh");
                Assert.True(phone.RunUntil(() => phone.WidgetScreen().Contains("txtWord: refreshed [tap]"), 10000), phone.WidgetScreen());
            }
            finally { Server.AddWord(word); }
        }

        sealed class FirstOffset : Random
        {
            public override int Next(int minValue, int maxValue) => minValue;
        }

        // J56-J59: the word opens the app; the buttons with codes 10, 20, 30 reach SplashView.HandleWidget, which opens
        // Popular, Favourites or a random word (the random pick made the first offset, so never today). The widget's
        // intent clears the task, so with the app open the app start runs again.
        [Theory]
        [InlineData("txtWord", null, false)]
        [InlineData("btnMovie", "-: Popular (selected)", true)]
        [InlineData("btnShare", "-: Favourites (selected)", false)]
        [InlineData("btnLeft", null, false)]
        public void WidgetTapsOpenTheAppThroughTheSplash(string view, string selectedTab, bool appOpen)
        {
            var rnd = typeof(MainScreenView).GetField("_rnd", BindingFlags.NonPublic | BindingFlags.Static);
            var random = rnd.GetValue(null);
            rnd.SetValue(null, new FirstOffset());
            try { TapWidget(view, selectedTab, appOpen); }
            finally { rnd.SetValue(null, random); }
        }

        static void TapWidget(string view, string selectedTab, bool appOpen)
        {
            var phone = appOpen ? LaunchMain() : ColdPhone();
            phone.Execute("widget add");
            Assert.True(phone.RunUntil(() => phone.WidgetScreen().Contains("txtWord: " + Today.Name), 10000), phone.WidgetScreen());

            phone.Execute("widget " + view);
            if (selectedTab != null)
                Assert.True(phone.RunUntil(() => phone.Screen().Contains(selectedTab), 20000), phone.Screen());
            else if (view == "txtWord")
                Assert.True(phone.RunUntil(() => Text(phone, "text_word") == Today.Name, 20000), phone.Screen());
            else
                Assert.True(phone.RunUntil(() => Text(phone, "text_date") is { } d && !d.Contains(DateTime.Today.ToString("dd MMM yyyy")), 20000), phone.Screen());
        }
    }
}
