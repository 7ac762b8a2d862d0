/*
 * Reports device facts through IDevice as a lazily created singleton. Instance logs an error and
 * initializes itself if Initialize was not called first, and Initialize uses a locked double
 * check. Phone versus tablet is decided from the physical screen diagonal, recomputed from the
 * system display metrics on every read.
 */
using System;
using Android.Content.Res;
using Android.Util;
using Wotd.Shared;
using DeviceOperatingSystem = WOTD.Shared.Mvvm.Models.Enums.OsType;

namespace WordOfTheDay.Droid.Core
{
    public sealed class Device : IDevice
    {
        public static Device Instance
        {
            get
            {
                if (instance == null)
                {
                    ErrorLog.Log(new Exception("Device singleton instance hasn't been initialized."));
                    Device.Initialize();
                }
                return instance;
            }
        }

        public static void Initialize()
        {
            if (instance == null)
            {
                lock (lockObj)
                {
                    if (instance == null)
                    {
                        instance = new Device();
                    }
                }
            }
        }

        Device()
        {
        }

        public bool IsPad
        {
            get
            {
                DisplayMetrics metrics = Resources.System.DisplayMetrics;
                // Pixels divided by dots per inch give inches per side, and a diagonal of 7 inches
                // or more counts as a pad. Example: 1080 by 1920 pixels at 480 dpi is 2.25 by 4
                // inches, a diagonal of about 4.6, so a phone.
                float widthInches = metrics.WidthPixels / metrics.Xdpi;
                float heightInches = metrics.HeightPixels / metrics.Ydpi;
                return Math.Sqrt(Math.Pow(widthInches, 2) + Math.Pow(heightInches, 2)) >= 7;
            }
        }

        public bool IsPhone
        {
            get
            {
                DisplayMetrics metrics = Resources.System.DisplayMetrics;
                float widthInches = metrics.WidthPixels / metrics.Xdpi;
                float heightInches = metrics.HeightPixels / metrics.Ydpi;
                // This is the exact complement of the IsPad test, so every device is exactly one
                // of the two.
                return Math.Sqrt(Math.Pow(widthInches, 2) + Math.Pow(heightInches, 2)) < 7;
            }
        }

        public DeviceType Type
        {
            get
            {
                return IsPad ? DeviceType.Pad : DeviceType.Phone;
            }
        }

        public DeviceOperatingSystem OperatingSystem
        {
            get
            {
                return DeviceOperatingSystem.Android;
            }
        }

        private static Device instance;
        private static readonly object lockObj = new object();
    }
}
