/*
 * Drives a horizontal strip of video thumbnails for one category and opens the tapped video full
 * screen. VideoListHorizontalViewHolder.NewInstance looks up the card's views and wires the holder
 * to OnClick, which receives the tapped position. No view type is set, so holders are recycled
 * normally.
 */
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Views;
using System;
using System.Linq;
using GalveVio.Droid.Views.ViewHolders;
using Android.Graphics;
using Android.Support.V7.App;
using Android.Support.V4.App;
using GalveVio.Droid.Views.YoutubePlayer;
using GalveVio.Models.Server.Videos;

namespace GalveVio.Droid.Views.Adapters
{
	public class VideosHorizontalAdapter : RecyclerView.Adapter
	{
        private VideosList videosList { get; set; }
		public VideosHorizontalAdapter(VideosList itemsList)
		{
            this.videosList = itemsList;
		}

        public override int ItemCount
        {
            get { return this.videosList.Videos.Count(); }
        }


        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var view = holder as VideoListHorizontalViewHolder;
            var titulo = this.videosList.Videos[position].titular;
            view.SetTitulo(titulo);
			// Clears the recycled holder's image so the previous thumbnail is not shown while
			// Picasso loads.
			view.imageView.SetImageBitmap(null);
            view.SetUrlImage(this.videosList.Videos[position].imagen);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cardView_Videos_Horizontal, parent, false);
            return VideoListHorizontalViewHolder.NewInstance(itemView, OnClick);

        }



		private void OnClick(int position)
		{
            // The player fragment gets the video's titular and enlace values. It is added over
            // container_noticias with slide animations and a back stack entry, so Back closes it.
            YoutubeFullScreen youtubeFullScreen = new YoutubeFullScreen(videosList.Videos[position].titular, videosList.Videos[position].enlace);
            FragmentTransaction transaction = ((AppCompatActivity)DroidApplication.currentActiviy).SupportFragmentManager.BeginTransaction();
            transaction.SetCustomAnimations(Resource.Animation.slide_in_from_left, Resource.Animation.slide_out_from_left, Resource.Animation.slide_in_from_right, Resource.Animation.slide_out_from_right);
            transaction.Add(Resource.Id.container_noticias, youtubeFullScreen);
            transaction.AddToBackStack("Pop");
            transaction.Commit();
        }
	}
}
