/*
 * Fills the videos tab from the videos loader, falling back to the videos stored in
 * AppSettingsManager when it returns none, and hands the whole list to VideosListAdapter.
 */
using System.Linq;
using GalveVio.Droid.Views.Adapters;
using GalveVio.Logic;
using GalveVio.Logic.Managers;
using GalveVio.Logic.Managers.RankingLoaderManager;
using GalveVio.Models.Server.Videos;
using Unity;

namespace GalveVio.Droid.Views.Videos
{
    /// <summary>
    /// Videos tab: one carousel row per category.
    /// </summary>
    public class VideosFragment : ListaFragment
    {
        protected override async void Cargar()
        {
            VideosList videos = await Container.UnityContainer.Resolve<IVideosLoader>().Load();
            if (!videos.Videos.Any())
                videos = AppSettingsManager.Instance.Videos;

            recyclerView.SetAdapter(new VideosListAdapter(videos));
        }
    }
}
