namespace Bellalix.Models.Server.SocialMedia.Youtube
{
    /// <summary>
    /// One search result.
    /// </summary>
    public class Item
    {
        public Id Id { get; set; }
    }
}
