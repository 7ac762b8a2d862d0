/*
 * Event arguments that carry a single Android view, set once by the constructor and exposed as a
 * read-only property.
 */
using System;
using Android.Views;
namespace WordOfTheDay.Droid.Core.Mvvm.ViewComponents.EventArgs
{
	public class TextSizeChangedEventArgs : System.EventArgs
    {
        #region Properties
        public View View { get; }
        #endregion

        #region Constructor

        public TextSizeChangedEventArgs(View view)
        {
            View = view;
        }

        #endregion
    }
}
