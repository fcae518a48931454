/*
 * Fetches the videos list from the server, sorts it by tipo, caches it and persists it through
 * AppSettingsManager.
 */
using System.Linq;
using System.Threading.Tasks;
using GalveVio.Logic.Managers.RankingLoaderManager;
using GalveVio.Models.Server;
using GalveVio.Models.Server.Videos;
using GalveVio.ServerConnection.Managers;
// ReSharper disable ConvertToAutoPropertyWhenPossible
// ReSharper disable ConvertToAutoProperty

namespace GalveVio.Logic.Managers.VideosLoaderManager
{
	public class VideosLoader : IVideosLoader
	{
		private readonly IConnectionManager connectionManager;
		private VideosList videosList;

		public VideosLoader (IConnectionManager connectionManager)
		{
			this.connectionManager = connectionManager;
			videosList = new VideosList();
		}

		public async Task<VideosList> Load ()
		{
			// A request is made only while the cached Videos collection is empty.
			if (!videosList.Videos.Any()) {
				videosList = await connectionManager.Get<VideosList> (BoxeoOperations.Videos);

				if (videosList == null) {
					videosList = new VideosList ();
				} else {
					// The sort runs before saving, so the cache and the stored JSON share the
					// ascending tipo order; OrderBy is stable, so videos with equal tipo keep the
					// server's order.
					videosList.Videos = videosList.Videos.OrderBy (p => p.tipo).ToList ();
					AppSettingsManager.Instance.Videos = videosList;
				}
			}

			return videosList;
		}
	}
}
