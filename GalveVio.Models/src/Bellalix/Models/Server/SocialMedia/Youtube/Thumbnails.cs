/*
 * Groups three thumbnail entries, typed Default, Medium and High, in one object.
 */
namespace Bellalix.Models.Server.SocialMedia.Youtube
{
    public class Thumbnails
    {
        public Default Default { get; set; }
        public Medium Medium { get; set; }
        public High High { get; set; }
    }
}
