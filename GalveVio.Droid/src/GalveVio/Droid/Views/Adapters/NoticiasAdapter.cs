/*
 * Feeds a RecyclerView of news cards from a NoticiasList and opens a detail fragment for the
 * tapped card. OnCreateViewHolder hands OnClick to each NoticiaViewHolder, which calls it back
 * with the tapped position. OnBindViewHolder fills that holder from the item at the same index.
 */
using Android.Support.V7.Widget;
using GalveVio.Models.Server.Noticias;
using Android.Widget;
using Android.Views;
using System;
using System.Linq;
using GalveVio.Droid.Views.ViewHolders;
using Android.Graphics;
using Android.Support.V4.App;
using GalveVio.Droid.Views.Noticias;
using Android.Support.V7.App;
using GalveVio.Droid.Views.YoutubePlayer;
using GalveVio.Models.Server.Videos;


namespace GalveVio.Droid.Views.Adapters
{
	public class NoticiasAdapter : RecyclerView.Adapter
	{
        /// <summary>
        /// Backing list, indexed on every bind and every tap; ItemCount counts its Noticias
        /// directly, so that collection is expected to be set.
        /// </summary>
        private NoticiasList noticiasList { get; set; }
        public event EventHandler<int> ItemClick;

        public NoticiasAdapter(NoticiasList itemsList)
		{
            this.noticiasList = itemsList;
		}

		public override long GetItemId(int position)
		{
			return position;
		}

        public override int ItemCount
        {
            get { return this.noticiasList.Noticias.Count(); }
        }

		/// <summary>
		/// Returning the position makes each row its own view type, so RecyclerView never reuses
		/// one row's holder at another position.
		/// </summary>
		public override int GetItemViewType(int position)
		{
			return position;
		}


        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var view = holder as NoticiaViewHolder;
            var titulo = noticiasList.Noticias[position].titular;
            view.SetTitulo(titulo);
            view.SetAutor(noticiasList.Noticias[position].autor);
            // Clearing first keeps the previous bitmap from showing while Picasso loads the new
            // URL.
            view.imageView.SetImageBitmap(null);
            view.SetUrlImage(noticiasList.Noticias[position].imagen);
            // The literal "none" marks an item without a video; any other value shows the play
            // icon.
            if (noticiasList.Noticias[position].video != "none")
			{
                view.playButton.Visibility = ViewStates.Visible;
			}
			else
			{
                view.playButton.Visibility = ViewStates.Gone;
			}
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cardview_titulo, parent, false);
            var titulo = itemView.FindViewById<TextView>(Resource.Id.lblTitulo);
            var imageView = itemView.FindViewById<ImageView>(Resource.Id.imgView);
            var autor = itemView.FindViewById<TextView>(Resource.Id.lblAutor);
            var playButton = itemView.FindViewById<ImageView>(Resource.Id.btnPlay);
            return new NoticiaViewHolder(itemView, titulo, imageView, autor, playButton, OnClick);

        }

		public void OnClick(int position)
		{
            NoticiasView noticiasView = new NoticiasView(noticiasList.Noticias[position]);
			// The detail is added over container_noticias rather than replacing the list. The back
			// stack entry lets Back pop it and run the slide_*_from_right pop animations. The cast
			// requires the current activity to be an AppCompatActivity.
			var tr = ((AppCompatActivity)DroidApplication.currentActiviy).SupportFragmentManager.BeginTransaction();
			tr.SetCustomAnimations(Resource.Animation.slide_in_from_left, Resource.Animation.slide_out_from_left, Resource.Animation.slide_in_from_right, Resource.Animation.slide_out_from_right);
			tr.Add(Resource.Id.container_noticias, noticiasView);
			tr.AddToBackStack("Pop");
			tr.Commit();
        }
	}
}
