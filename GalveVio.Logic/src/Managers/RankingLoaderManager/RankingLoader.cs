/*
 * Fetches the rankings list from the server, caches it in memory and persists it through
 * AppSettingsManager.
 */
using System.Linq;
using System.Threading.Tasks;
using GalveVio.Models.Server;
using GalveVio.Models.Server.Rankings;
using GalveVio.ServerConnection.Managers;
// ReSharper disable ConvertToAutoPropertyWhenPossible
// ReSharper disable ConvertToAutoProperty

namespace GalveVio.Logic.Managers.RankingLoaderManager
{
	public class RankingLoader : IRankingLoader
	{
		private readonly IConnectionManager connectionManager;
		private RankingsList rankingList;

		public RankingLoader (IConnectionManager connectionManager)
		{
			this.connectionManager = connectionManager;
			rankingList = new RankingsList();
		}

		public async Task<RankingsList> Load()
		{
			// A request is made only while the cached Ranking collection is empty.
			if (!rankingList.Ranking.Any())
			{
				rankingList = await connectionManager.Get<RankingsList> (BoxeoOperations.Ranking);
				
				// Only a null response is replaced; an empty non-null response is still saved, and
				// because it stays empty the next call fetches again.
				if (rankingList == null) {
					rankingList = new RankingsList();
				} else { 
					AppSettingsManager.Instance.Rankings = rankingList;
				}
			}

			return rankingList;
		}
	}
}
