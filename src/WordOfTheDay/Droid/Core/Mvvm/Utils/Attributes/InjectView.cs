/*
 * Lets view bindings name a resource id by its string, resolved through ResourceMap. An unknown
 * name throws KeyNotFoundException.
 */
using CheeseBind;

namespace WordOfTheDay.Droid.Core.Mvvm.Utils.Attributes
{
    public class InjectView : BindView
    {
        public InjectView(string resourceName) 
            : base(ResourceMap.Values[resourceName])
        {
        }
    }
}
