/*
 * Top-level result shape pairing PageInfo counts with a list of Item entries.
 */
using System.Collections.Generic;

namespace Bellalix.Models.Server.SocialMedia.Youtube
{
    public class Youtube
    {
        public PageInfo Info { get; set; }
        public List<Item> Items { get; set; }
    }
}
