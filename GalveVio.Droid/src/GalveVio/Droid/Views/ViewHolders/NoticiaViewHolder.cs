/*
 * Holds one news card's views and sets their content. The adapter supplies the views found in the
 * layout and a click callback.
 */
using Android.Widget;
using Android.Views;
using System;
using Android.Graphics;
using Square.Picasso;
using Android.Support.V7.Widget;
using GalveVio.Models.Server.Videos;
using GalveVio.Droid.Views.Adapters;

namespace GalveVio.Droid.Views.ViewHolders
{
    public class NoticiaViewHolder : RecyclerView.ViewHolder
    {
        private TextView titulo;
        private TextView autor;
        public ImageView imageView { get; set; }
        public ImageView playButton;

        public NoticiaViewHolder(View parent, TextView titulo, ImageView imageView, TextView autor, ImageView playButton, Action<int> listener) : base(parent)
        {
            this.titulo = titulo;
            this.imageView = imageView;
            this.autor = autor;
            this.playButton = playButton;
            // base.Position is read when the card is tapped, not when the holder is built, so the
            // callback gets the position the holder shows at that moment.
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
            // Picasso loads the URL in the background into imageView, using the current activity
            // as its context.
            Picasso.With(DroidApplication.currentActiviy).Load(url).Into(this.imageView);
		}
	}
}
