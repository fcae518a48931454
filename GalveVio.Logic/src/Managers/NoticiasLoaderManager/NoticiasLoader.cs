/*
 * Fetches the Noticias list from the server and caches it in memory, persisting a non-empty result
 * through AppSettingsManager.
 */
using System.Linq;
using System.Threading.Tasks;
using GalveVio.Models.Server;
using GalveVio.Models.Server.Noticias;
using GalveVio.ServerConnection.Managers;
// ReSharper disable ConvertToAutoPropertyWhenPossible
// ReSharper disable ConvertToAutoProperty

namespace GalveVio.Logic.Managers.NoticiasLoaderManager
{
	public class NoticiasLoader : INoticiasLoader
	{
		private readonly IConnectionManager connectionManager;
		private NoticiasList noticiasList;

		public NoticiasLoader (IConnectionManager connectionManager)
		{
			this.connectionManager = connectionManager;
			noticiasList = new NoticiasList();
		}

		public async Task<NoticiasList> Load ()
		{
			// A request is made only while the cache is empty; after a successful fetch, later
			// calls return the same list without a request.
			if (!noticiasList.Noticias.Any())
			{
				noticiasList = await connectionManager.Get<NoticiasList> (BoxeoOperations.Noticias);
				
				// A null or empty response becomes a fresh empty list and is not saved, so the
				// next call asks the server again.
				if (noticiasList == null || !noticiasList.Noticias.Any()) {
					noticiasList = new NoticiasList();
				} else { 
					AppSettingsManager.Instance.Noticias = noticiasList;
				}
			}

			return noticiasList;
		}
	}
}
