/*
 * Shows a list of videos as rows with title and picture, and opens the full-screen player for the
 * tapped row; the list given to the constructor is the one read for the count, for binding and for
 * clicks.
 */
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using GalveVio.Droid.Views.ViewHolders;
using GalveVio.Droid.Views.YoutubePlayer;
using GalveVio.Models.Server.Videos;

namespace GalveVio.Droid.Views.Adapters
{
    /// <summary>
    /// Rows of one category's full list; tapping one plays it.
    /// </summary>
    public class VideosListItemsAdapter : RecyclerView.Adapter
    {
        private List<Video> videos;

        public VideosListItemsAdapter(List<Video> videos)
        {
            this.videos = videos;
        }

        public override int ItemCount
        {
            get { return this.videos.Count; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Holders come only from OnCreateViewHolder, so this cast finds a
            // VideoListItemViewHolder.
            var view = holder as VideoListItemViewHolder;
            view.SetTitulo(videos[position].titular);
            // Clears the recycled row's picture first, so the previous video's image is not shown
            // while this one's is set.
            view.imageView.SetImageBitmap(null);
            view.SetUrlImage(videos[position].imagen);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cardView_Videos_Horizontal, parent, false);
            var titulo = itemView.FindViewById<TextView>(Resource.Id.lblTitulo);
            var imageView = itemView.FindViewById<ImageView>(Resource.Id.imgView);
            var autor = itemView.FindViewById<TextView>(Resource.Id.lblAutor);
            // OnClick goes to the holder as a callback that receives the tapped row's position.
            return new VideoListItemViewHolder(itemView, titulo, imageView, autor, OnClick);
        }

        private void OnClick(int position)
        {
            // enlace is the video's link; the player takes its last segment as the video id.
            YoutubeFullScreen.Open(videos[position].titular, videos[position].enlace);
        }
    }
}
