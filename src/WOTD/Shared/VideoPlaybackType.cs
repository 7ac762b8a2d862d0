namespace Wotd.Shared
{
    /// <summary>
    /// Values of the int Word.VideoPlaybackType (API field "vpt"). Any other value is a video that
    /// opens on YouTube.
    /// </summary>
    public static class VideoPlaybackType
    {
        public const int None = 0;
        public const int NoVideo = None;
        public const int Internal = 1;
    }
}
