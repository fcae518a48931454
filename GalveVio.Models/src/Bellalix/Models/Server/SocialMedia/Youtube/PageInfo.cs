/*
 * Two integer counts describing paging: TotalResults overall and ResultsPerPage.
 */
namespace Bellalix.Models.Server.SocialMedia.Youtube
{
    public class PageInfo
    {
        public int TotalResults { get; set; }
        public int ResultsPerPage { get; set; }
    }
}
