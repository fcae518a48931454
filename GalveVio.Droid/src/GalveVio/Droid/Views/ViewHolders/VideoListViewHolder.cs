/*
 * Holder for a whole category row: a title, a "more" button and a nested horizontal RecyclerView.
 * NewInstance attaches a VideosHorizontalAdapter over the given videos with a horizontal
 * LinearLayoutManager, so the strip's contents are fixed at creation and binding only sets the
 * title.
 */
using Android.Support.V7.Widget;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Square.Picasso;
using GalveVio.Models.Server.Videos;
using GalveVio.Droid.Views.Adapters;

namespace GalveVio.Droid.Views.ViewHolders
{
    public class VideoListViewHolder : RecyclerView.ViewHolder
    {
        private TextView titulo;
        public ImageView imageView { get; set; }
        private TextView autor;
        /// <summary>
        /// This is public so the outer adapter can attach its Click handler and check
        /// HasOnClickListeners to bind only once.
        /// </summary>
        public Button moreButton { get; set;}
        VideosHorizontalAdapter horizontalAdapter;
        RecyclerView horizontalList;

        public VideoListViewHolder(View parent, TextView titulo, ImageView imageView, TextView autor, Button moreButton) : base(parent)
        {
            this.titulo = titulo;
            this.imageView = imageView;
            this.autor = autor;
            this.moreButton = moreButton;
        }

		public static VideoListViewHolder NewInstance(View parent, VideosList videoList)
		{
            VideosHorizontalAdapter adapter = new VideosHorizontalAdapter(videoList);
			RecyclerView horizontalList = parent.FindViewById<RecyclerView>(Resource.Id.HorizontalScrollView);
			horizontalList.SetLayoutManager(new LinearLayoutManager(DroidApplication.currentActiviy, LinearLayoutManager.Horizontal, false));
			horizontalList.SetAdapter(adapter);
			// Turned off so the strip does not take part in nested scrolling with its scrolling
			// parent.
			horizontalList.NestedScrollingEnabled = false;
			var titulo = parent.FindViewById<TextView>(Resource.Id.lblTituloLista);
            var moreButton = parent.FindViewById<Button>(Resource.Id.btnMas);
			// Only the title and the button are passed; the row itself gets no tap listener.
			return new VideoListViewHolder(parent, titulo, null, null, moreButton);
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
            Picasso.With(DroidApplication.currentActiviy).Load(url).Into(this.imageView);
        }
    }
}
