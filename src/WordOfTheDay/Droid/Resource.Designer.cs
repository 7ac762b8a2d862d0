#pragma warning disable 1591

namespace WordOfTheDay.Droid
{
	/// <summary>AUTO-GENERATED Resource class. Do not modify.</summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Android.Build.Tasks", "13.2.0.93")]
	public partial class Resource
	{
		static Resource ()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
	}
}
