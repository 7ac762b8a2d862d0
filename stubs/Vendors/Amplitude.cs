// Stand-in for the Amplitude analytics wrapper (Uniforms.Amplitude, Uniforms.Amplitude.Droid): calls go to the device log.
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Vendors;

namespace Uniforms.Amplitude
{
    public sealed class Amplitude
    {
        public static Amplitude Instance { get; } = new Amplitude();

        /// <summary>
        /// The API key is ignored, and nothing is sent to Amplitude; only the log line is written.
        /// </summary>
        public void Initialize(string apiKey, string userId)
        {
            Device.Log("Amplitude", "initialized" + (userId == null ? "" : ", user " + userId));
        }

        public void LogRevenue(string productId, int quantity, double price, IDictionary<string, object> eventProperties) =>
            Device.Log("Amplitude", $"revenue {productId} x{quantity} at {price}" +
                (eventProperties == null ? "" : " {" + string.Join(", ", eventProperties.Select(kv => kv.Key + "=" + kv.Value)) + "}"));
    }
}

namespace Uniforms.Amplitude.Droid
{
    public static class Amplitude
    {
        public static void Register(Activity activity) => Device.Log("Amplitude", "registered " + activity?.GetType().Name);
    }
}
