/*
 * Contract for fetching the veladas list asynchronously, implemented by VeladasLoader.
 */
using System.Threading.Tasks;
using GalveVio.Models.Server.Veladas;

namespace GalveVio.Logic.Managers.VeladasLoaderManager
{
	public interface IVeladasLoader
	{
		Task<VeladasList> Load();
	}
}
