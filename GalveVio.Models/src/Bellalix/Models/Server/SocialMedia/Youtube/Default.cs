/*
 * Holds one address in Url and nothing else.
 */
namespace Bellalix.Models.Server.SocialMedia.Youtube
{
    public class Default
    {
        public string Url { get; set; }
    }
}
