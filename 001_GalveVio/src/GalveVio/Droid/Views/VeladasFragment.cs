using System.Linq;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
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
    public class VeladasFragment : Android.Support.V4.App.Fragment
    {
        private RecyclerView recyclerView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.ListaLayout, container, false);
            recyclerView = (RecyclerView)view.FindViewById(Resource.Id.rv);
            recyclerView.SetLayoutManager(new LinearLayoutManager(this.Activity));
            CargarVeladas();
            return view;
        }

        private async void CargarVeladas()
        {
            VeladasList veladas = await Container.UnityContainer.Resolve<IVeladasLoader>().Load();
            if (!veladas.Veladas.Any())
                veladas = AppSettingsManager.Instance.Veladas;

            recyclerView.SetAdapter(new VeladasAdapter(veladas));
        }
    }
}
