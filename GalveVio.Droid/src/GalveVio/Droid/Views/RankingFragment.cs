/*
 * Fills the ranking tab with a grid of fighters from the ranking loader, or from the rankings
 * stored in AppSettingsManager when the loader returns none, then opens the fighter a shared link
 * names.
 */
using System.Linq;
using Android.Support.V7.Widget;
using GalveVio.Droid.Views.Adapters;
using GalveVio.Logic;
using GalveVio.Logic.Managers;
using GalveVio.Logic.Managers.RankingLoaderManager;
using GalveVio.Models.Server.Rankings;
using Unity;

namespace GalveVio.Droid.Views
{
    /// <summary>
    /// Ranking tab: a grid of fighters. Opens the fighter of a shared link once the grid is shown.
    /// </summary>
    public class RankingFragment : ListaFragment
    {
        protected override RecyclerView.LayoutManager CrearLayoutManager()
        {
            // ChannelsPerLine sets the number of grid columns.
            return new GridLayoutManager(this.Activity, GeneralOperation.ChannelsPerLine);
        }

        protected override async void Cargar()
        {
            RankingsList ranking = await Container.UnityContainer.Resolve<IRankingLoader>().Load();
            if (!ranking.Ranking.Any())
                ranking = AppSettingsManager.Instance.Rankings;

            RankingGridAdapter adapter = new RankingGridAdapter(ranking);
            recyclerView.SetAdapter(adapter);

            if (DroidApplication.idShare != null && DroidApplication.typeShare == 2)
            {
                // typeShare 2 marks a ranking link; its idShare must equal the fighter's name
                // exactly, case included.
                int position = ranking.Ranking.FindIndex(p => p.boxeador == DroidApplication.idShare);
                // Cleared first, so the link opens at most once.
                DroidApplication.idShare = null;
                if (position >= 0)
                    adapter.OnClick(position);
            }
        }
    }
}
