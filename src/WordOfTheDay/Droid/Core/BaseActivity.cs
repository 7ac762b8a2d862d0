/*
 * Common activity base: each subclass names its layout through LayoutResource, which OnCreate
 * inflates right after the base call. It also offers helpers to hide or show the soft keyboard and
 * to request a runtime permission. The other lifecycle overrides only forward to the base class.
 */
using Android.OS;
using Android.Widget;
using Android.App;
using Android.Runtime;
using Android.Content;
using Android.Content.PM;
using Android.Util;
using Android.Views.InputMethods;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.Core.Content;
using AndroidX.Core.App;

namespace WordOfTheDay.Droid.Core
{
    public abstract class BaseActivity : FragmentActivity
    {
        protected abstract int LayoutResource { get; }
        bool _keyboardListenersAttached;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(LayoutResource);
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        protected override void OnRestart()
        {
            base.OnRestart();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }

        protected void OnShowKeyboard(int keyboardHeight) { }
        protected void OnHideKeyboard() { }

        protected void AttachKeyboardListeners()
        {
            if (_keyboardListenersAttached)
            {
                return;
            }
        }

        public void HideKeyboard()
        {
            var imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            // The window token comes from the focused view, so with nothing focused there is no
            // token and the call is skipped.
            if (imm != null && CurrentFocus != null)
            {
                imm.HideSoftInputFromWindow(CurrentFocus.WindowToken, 0);
            }
        }

        public void ShowKeyboard(EditText target)
        {
            var imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            // The Forced flag opens the keyboard even when the system would not show it on its
            // own, and it stays open until it is hidden explicitly.
            imm.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
        }

        void RequestPermission(string permission, int permissionCode)
        {
            // Asks only when the permission is not yet granted; the user's answer arrives in the
            // activity's permission-result callback, tagged with permissionCode.
            if (ContextCompat.CheckSelfPermission(this, permission) != Permission.Granted)
            {
                ActivityCompat.RequestPermissions(this, new string[] { permission }, permissionCode);
            }
        }
    }
}
