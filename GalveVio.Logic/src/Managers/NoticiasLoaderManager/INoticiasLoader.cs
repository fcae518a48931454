/*
 * Contract for fetching the news list asynchronously, implemented by NoticiasLoader.
 */
using System.Threading.Tasks;
using GalveVio.Models.Server.Noticias;

namespace GalveVio.Logic.Managers.NoticiasLoaderManager
{
	public interface INoticiasLoader
	{
		Task<NoticiasList> Load();
	}
}
