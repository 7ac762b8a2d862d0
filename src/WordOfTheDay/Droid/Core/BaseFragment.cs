/*
 * Common base for the app's fragments; each lifecycle override only forwards to the AndroidX
 * Fragment implementation, which leaves a single place to add shared fragment lifecycle code.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

namespace WordOfTheDay.Droid.Core
{
    public abstract class BaseFragment : Fragment
    {
        public override void OnLowMemory()
        {
            base.OnLowMemory();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        public override void OnResume()
        {
            base.OnResume();
        }

    }
}
