/*
 * Holds an item's Kind plus a PlaylistId and a VideoId, all strings.
 */
namespace Bellalix.Models.Server.SocialMedia.Youtube
{
    public class Id
    {
        public string Kind { get; set; }
        public string PlaylistId { get; set; }
        public string VideoId { get; set; }
    }
}
