/*
 * Fragment that shows Video items in a vertical RecyclerView under a toolbar. The caller gives the
 * toolbar title, and its navigation click pops the back stack. SetInfo must be called before the
 * view is created, since OnCreateView reads the list and title at that point.
 */
using System;
using System.Collections.Generic;

using Android.OS;
using Android.Views;
using Android.Support.V7.Widget;
using GalveVio.Models.Server.Videos;
using GalveVio.Droid.Views.Adapters;
using Android.Graphics;
using Android.Runtime;
using Android.Support.V4.App;

namespace GalveVio.Droid.Views.Videos
{
	public class VideoList : Android.Support.V4.App.Fragment
    {
        #region Attribute
        private RecyclerView recyclerView;
        private View view;
        private List<Video> videosList;
        private string titulo;
        bool alreadyEntered;
        #endregion

		public override void OnCreate(Bundle savedInstanceState)
        {
			base.OnCreate(savedInstanceState);
		}

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            view = inflater.Inflate(Resource.Layout.Videos, container, false);

            recyclerView = (RecyclerView)view.FindViewById(Resource.Id.rv);
            var toolbar = (Android.Support.V7.Widget.Toolbar)view.FindViewById(Resource.Id.toolbar);
            toolbar.Title = titulo;
            toolbar.SetBackgroundColor(Color.Black);
            toolbar.NavigationClick += (sender, e) => 
            {
                this.FragmentManager.PopBackStack();
            };
            LinearLayoutManager layoutManager = new LinearLayoutManager(this.Activity);
			recyclerView.SetLayoutManager(layoutManager);
            // Scrolls of this list are not dispatched as nested scrolls to its parents.
            recyclerView.NestedScrollingEnabled = false;
            VideosListItemsAdapter mAdapter = new VideosListItemsAdapter(videosList);
            recyclerView.SetAdapter(mAdapter);

            return view;
        }

        /// <summary>
        /// Only stores the values; calling it after OnCreateView does not update the toolbar or the
        /// adapter.
        /// </summary>
        public void SetInfo(List<Video> videos, string titulo)
        {
            this.videosList = videos;
            this.titulo = titulo;
        }
    }
}
