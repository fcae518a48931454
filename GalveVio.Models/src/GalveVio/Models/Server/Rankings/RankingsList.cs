/*
 * Holds Ranking entries in a list the constructor creates empty, not null.
 */
using System.Collections.Generic;

namespace GalveVio.Models.Server.Rankings
{
    public class RankingsList
    {
        public RankingsList()
        {
            Ranking = new List<Ranking>();
        }
        public List<Ranking> Ranking { get; set; }
    }
}
