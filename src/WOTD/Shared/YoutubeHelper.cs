/*
 * Builds an HTML page that embeds a YouTube video in an iframe and connects it to the YouTube
 * IFrame Player API, and pulls an 11-character video ID out of a URL. Hidden play and stop divs
 * call player.playVideo and player.stopVideo. The host page triggers them by running PlayKeyScript
 * or StopKeyScript, which click those divs. These scripts work only after the page script has run
 * and the API has created the player.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace WOTD.Shared;

public static class YoutubeHelper
{
    /// <summary>
    /// playObj and stopObj are globals defined only in the page built by ToEmbeddedVideoHTML.
    /// </summary>
    public static string PlayKeyScript =>
        @"playObj.click();";

    public static string StopKeyScript =>
        @"stopObj.click();";

    public static string ToEmbeddedVideoHTML(this string videoUrl)
    {
        var videoId = YoutubeHelper.GetVideoID(videoUrl);

        StringBuilder html = new StringBuilder();
        html.Append($"<div id='play' onclick='onPlayAction()'></div>");
        html.Append($"<div id='stop' onclick='onStopAction()'></div>");
        html.Append($"<style>* {{ margin:0; padding:0; }}</style>");
        // enablejsapi=1 lets the IFrame API control this iframe, and playsinline=1 asks mobile
        // browsers to play inline rather than fullscreen.
        html.Append($"<iframe id='video' width='100%' height='100%' src='{$"https://www.youtube.com/embed/{videoId}"}?rel=0&showinfo&controls=1&playsinline=1&enablejsapi=1' frameborder=0 marginheight=0 marginwidth=0 scrolling='no'>");
        html.Append($"</iframe>");
        html.Append("<script type='text/javascript'>");
        html.Append("var playObj = document.getElementById('play');");
        html.Append("var stopObj = document.getElementById('stop');");
        // Loads the API script by inserting a tag before the first script; the API then calls the
        // global onYouTubeIframeAPIReady, which creates the player on the iframe with id video.
        html.Append("var tag = document.createElement('script');");
        html.Append("tag.id = 'iframe-demo';");
        html.Append("tag.src = 'https://www.youtube.com/iframe_api';");
        html.Append("var firstScriptTag = document.getElementsByTagName('script')[0];");
        html.Append("firstScriptTag.parentNode.insertBefore(tag, firstScriptTag);");
        html.Append("var player;");
        html.Append("function onYouTubeIframeAPIReady() {");
        html.Append("player = new YT.Player('video', {");
        html.Append("events: {");
        html.Append("'onReady': onPlayerReady,");
        html.Append("'onStateChange': onPlayerStateChange");
        html.Append("}});}");
        html.Append("function onPlayerReady(event) {}");
        html.Append("function onPlayerStateChange(event) {}");

        html.Append("function onPlayAction() {");
        html.Append("player.playVideo();");
        html.Append("}");

        html.Append("function onStopAction() {");
        html.Append("player.stopVideo();");
        html.Append("}");

        html.Append("</script>");

        return html.ToString();
    }

    public static string GetVideoID(string videoUrl)
    {
        const string pattern = @"([a-zA-Z0-9_-]{11})";
        Match match = Regex.Match(videoUrl, pattern);
        // With no such run the method returns null, and the caller's embed URL then has no ID.
        if (!match.Success)
            return null;
        return match.Groups[1].Value;
    }
}
