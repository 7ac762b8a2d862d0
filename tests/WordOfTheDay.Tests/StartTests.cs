/*
 * Checks that a launch shows the server's word for today on the Home tab, with its name,
 * description, like count and date. It then presses Back and launches again, and expects the same
 * word to come back within twenty seconds.
 */
using System;
using Xunit;
using static WordOfTheDay.Tests.TestDevice;

namespace WordOfTheDay.Tests
{
    public class StartTests
    {
        [Fact]
        public void LaunchShowsTodaysWordFromTheServerOnTheHomeTabAgainAfterBack()
        {
            var phone = LaunchMain();
            var word = Server.FindByDate(DateTime.Today);

            Assert.Equal(word.Name, Text(phone, "text_word"));
            Assert.Equal(word.Description, Text(phone, "text_desc"));
            Assert.Equal(word.LikesCount.ToString(), Text(phone, "button_like"));
            Assert.Contains(DateTime.Today.ToString("dd MMM yyyy"), Text(phone, "text_date"));

            // Back closes the app; the process lives on, and the next launch runs the app start again.
            Assert.StartsWith("(home screen)", phone.Execute("back"));
            phone.Execute("launch");
            // The screen dump is the failure message, so a timeout shows what the device was
            // showing instead.
            Assert.True(phone.RunUntil(() => Text(phone, "text_word") == word.Name, 20000), phone.Screen());
        }
    }
}
