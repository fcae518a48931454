/*
 * Contract for fetching the rankings list asynchronously, implemented by RankingLoader.
 */
using System.Threading.Tasks;
using GalveVio.Models.Server.Rankings;

namespace GalveVio.Logic.Managers.RankingLoaderManager
{
	public interface IRankingLoader
	{
		Task<RankingsList> Load();
	}
}
