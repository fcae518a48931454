/*
 * Holder for one thumbnail in a horizontal video strip. NewInstance finds the card's title, image
 * and author views in the inflated layout and builds the holder with a tap callback.
 */
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Views;
using System;
using Android.Graphics;
using Square.Picasso;

namespace GalveVio.Droid.Views.ViewHolders
{
	public class VideoListHorizontalViewHolder : RecyclerView.ViewHolder
	{
		private TextView titulo;
        public ImageView imageView { get; set; }
        private TextView autor;

		public VideoListHorizontalViewHolder(View parent, TextView titulo, ImageView imageView, TextView autor, Action<int> listener) : base(parent)
		{
			this.titulo = titulo;
			this.imageView = imageView;
			this.autor = autor;
			// The callback receives the holder's position at tap time, which indexes the strip's
			// own filtered list.
			parent.Click += (sender, e) => listener(base.Position);
		}

		public static VideoListHorizontalViewHolder NewInstance(View parent, Action<int> listener)
		{
            // These ids are looked up in the inflated card; FindViewById returns null for any id
            // that the layout lacks.
            var titulo = parent.FindViewById<TextView>(Resource.Id.lblTitulo);
            var imageView = parent.FindViewById<ImageView>(Resource.Id.imgView);
            var autor = parent.FindViewById<TextView>(Resource.Id.lblAutor);
            return new VideoListHorizontalViewHolder(parent, titulo, imageView, autor, listener);

		}

        public void SetTitulo(string text)
        {
            this.titulo.Text = text;
        }

        public void SetAutor(string text)
        {
            this.autor.Text = text;
        }

        public void SetUrlImage(string url)
        {
            // Picasso fetches the URL asynchronously into imageView, with the current activity as
            // context.
            Picasso.With(DroidApplication.currentActiviy).Load(url).Into(this.imageView);
        }
    }
}
