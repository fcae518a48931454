/*
 * Fetches the veladas list from the server, caches it in memory and persists it through
 * AppSettingsManager.
 */
using System.Linq;
using System.Threading.Tasks;
using GalveVio.Models.Server;
using GalveVio.Models.Server.Veladas;
using GalveVio.ServerConnection.Managers;
// ReSharper disable ConvertToAutoPropertyWhenPossible
// ReSharper disable ConvertToAutoProperty

namespace GalveVio.Logic.Managers.VeladasLoaderManager
{
	public class VeladasLoader : IVeladasLoader
	{
		private readonly IConnectionManager connectionManager;
		private VeladasList veladasList;

		public VeladasLoader (IConnectionManager connectionManager)
		{
			this.connectionManager = connectionManager;
			veladasList = new VeladasList();
		}

		public async Task<VeladasList> Load ()
		{
			// A request is made only while the cached Veladas collection is empty.
			if (!veladasList.Veladas.Any())
			{
				veladasList = await connectionManager.Get<VeladasList> (BoxeoOperations.Veladas);
				
				// Only a null response is replaced; an empty non-null response is still saved, and
				// because it stays empty the next call fetches again.
				if (veladasList == null) {
					veladasList = new VeladasList();
				} else { 
					AppSettingsManager.Instance.Veladas = veladasList;
				}
			}

			return veladasList;
		}
	}
}
