/*
 * Contract for fetching the videos list asynchronously, implemented by VideosLoader.
 */
using System.Threading.Tasks;
using GalveVio.Models.Server.Videos;

namespace GalveVio.Logic.Managers.RankingLoaderManager
{
	public interface IVideosLoader
	{
		Task<VideosList> Load();
	}
}
