/*
 * Maps player states to fixed integer codes; no member uses 4.
 */
namespace GalveVio.Services.Youtube
{
    public enum YoutubeVideoStatus { Unstarted = -1, Ended = 0, Playing = 1, Paused = 2, Buffering = 3, Queded = 5 }
}
