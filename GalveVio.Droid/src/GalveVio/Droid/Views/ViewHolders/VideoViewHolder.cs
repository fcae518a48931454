/*
 * Card holder with a title and an image; taps on the card call the listener with the holder's
 * position at tap time.
 */
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Views;
using System;
using Android.Graphics;
using Square.Picasso;

namespace GalveVio.Droid.Views.ViewHolders
{
    public class VideoViewHolder : RecyclerView.ViewHolder
    {
        private TextView titulo;
        public ImageView imageView { get; set; }
        private TextView autor;

		public VideoViewHolder(View parent, TextView titulo, ImageView imageView, Action<int> listener) : base(parent)
		{
			this.titulo = titulo;
			this.imageView = imageView;
            parent.Click += (sender, e) => listener(base.Position);
		}

        public void SetTitulo(string text)
        {
            this.titulo.Text = text;
        }

		/// <summary>
		/// This takes an int, so Picasso loads it as an Android resource id rather than as a URL.
		/// </summary>
		public void SetUrlImage(int url){
            Picasso.With(DroidApplication.currentActiviy).Load(url).Into(this.imageView);
		}
	}
}
