// Stand-in for MvvmCross.Plugin.ResourceLoader, a namespace the app imports without using a member.
namespace MvvmCross.Plugin.ResourceLoader
{
    public interface IMvxResourceLoader
    {
        bool ResourceExists(string resourcePath);
    }
}
