#pragma warning disable 1591

[assembly: global::Android.Runtime.ResourceDesignerAttribute("WordOfTheDay.Droid.Resource", IsApplication=true)]

namespace WordOfTheDay.Droid
{
	/// <summary>AUTO-GENERATED Resource class. Do not modify.</summary>
	public partial class Resource
	{
		static Resource ()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
	}
}
