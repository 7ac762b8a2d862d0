using System.IO;
using System.Linq;

namespace WOTD.Shared.Mvvm.Utils
{
    public static class ResourceHelper
    {
        /// <summary>
        /// Opens a resource embedded in this assembly by its file name, with or without the extension
        /// (e.g. "playbtn" finds "WOTD.Shared.Mvvm.Resources.Lottie.playbtn.json"); null when there is none.
        /// </summary>
        public static Stream GetEmbeddedResourceStream(string name)
        {
            var assembly = typeof(ResourceHelper).Assembly;
            var resource = assembly.GetManifestResourceNames()
                .FirstOrDefault(n => n.EndsWith("." + name) || Path.GetFileNameWithoutExtension(n).EndsWith("." + name));
            return resource == null ? null : assembly.GetManifestResourceStream(resource);
        }
    }
}
