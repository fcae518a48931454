/*
 * Maps video player states to fixed integer codes for comparison.
 */
namespace FenlaFen.iOS.ChannelWindow.VideoOperations
{
    public enum YoutubeVideoStatus
    {
        Unstarted = -1,
        Ended,
        Playing,
        Paused,
        Buffering,
        /// <summary>
        /// Set to 5, so no member takes 4; Ended through Buffering follow Unstarted as 0 to 3.
        /// </summary>
        Queded = 5
    }
}
