/*
 * Fills the fight nights tab from the loader, or from the nights stored in AppSettingsManager when
 * the loader returns none; unlike the news and ranking tabs it handles no shared link.
 */
using System.Linq;
using GalveVio.Droid.Views.Adapters;
using GalveVio.Logic;
using GalveVio.Logic.Managers;
using GalveVio.Logic.Managers.VeladasLoaderManager;
using GalveVio.Models.Server.Veladas;
using Unity;

namespace GalveVio.Droid.Views
{
    /// <summary>
    /// Fight nights tab.
    /// </summary>
    public class VeladasFragment : ListaFragment
    {
        protected override async void Cargar()
        {
            VeladasList veladas = await Container.UnityContainer.Resolve<IVeladasLoader>().Load();
            if (!veladas.Veladas.Any())
                veladas = AppSettingsManager.Instance.Veladas;

            recyclerView.SetAdapter(new VeladasAdapter(veladas));
        }
    }
}
