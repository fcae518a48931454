using System.Linq;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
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
    public class VideosFragment : Android.Support.V4.App.Fragment
    {
        private RecyclerView recyclerView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.ListaLayout, container, false);
            recyclerView = (RecyclerView)view.FindViewById(Resource.Id.rv);
            recyclerView.SetLayoutManager(new LinearLayoutManager(this.Activity));
            CargarVideos();
            return view;
        }

        private async void CargarVideos()
        {
            VideosList videos = await Container.UnityContainer.Resolve<IVideosLoader>().Load();
            if (!videos.Videos.Any())
                videos = AppSettingsManager.Instance.Videos;

            recyclerView.SetAdapter(new VideosListAdapter(videos));
        }
    }
}
