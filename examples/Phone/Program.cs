// The start: does the host's part of Android. It hands the app assembly to the Android stand-in, which launches the
// app the way Android does, then runs the device console on this terminal.
using System;
using System.IO;
using Android.Host;

namespace Phone
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var dataDir = args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "data");
            var phone = new Android.Host.Phone(typeof(WordOfTheDay.Droid.Core.Mvvm.WordOfTheDayMvvmApplication).Assembly, dataDir);
            phone.Launch();
            phone.RunConsole(Console.In, Console.Out);
            return 0;
        }
    }
}
