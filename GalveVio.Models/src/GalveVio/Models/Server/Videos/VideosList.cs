/*
 * Holds Video entries in a list initialized empty by the constructor, not left null.
 */
using System.Collections.Generic;

namespace GalveVio.Models.Server.Videos
{
    public class VideosList
    {
        public VideosList()
        {
            Videos = new List<Video>();
        }
        public List<Video> Videos { get; set; }
    }
}
