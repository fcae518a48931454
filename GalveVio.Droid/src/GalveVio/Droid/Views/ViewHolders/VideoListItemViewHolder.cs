/*
 * Card holder with title, image and author views; tapping the card passes the holder's position to
 * the listener.
 */
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Views;
using System;
using Android.Graphics;
using Square.Picasso;

namespace GalveVio.Droid.Views.ViewHolders
{
    public class VideoListItemViewHolder : RecyclerView.ViewHolder
    {
        private TextView titulo;
        public ImageView imageView { get; set; }
        private TextView autor;

        public VideoListItemViewHolder(View parent, TextView titulo, ImageView imageView, TextView autor, Action<int> listener) : base(parent)
        {
            this.titulo = titulo;
            this.imageView = imageView;
            this.autor = autor;
            // The position is read when the click happens, not when the holder is constructed.
            parent.Click += (sender, e) => listener(base.Position);
        }

        public void SetTitulo(string text)
        {
            this.titulo.Text = text;
        }

		public void SetAutor(string text)
		{
			this.autor.Text = text;
		}

		public void SetUrlImage(string url){
            // Picasso fetches the URL asynchronously and sets it into imageView, with the current
            // activity as context.
            Picasso.With(DroidApplication.currentActiviy).Load(url).Into(this.imageView);
		}
	}
}
