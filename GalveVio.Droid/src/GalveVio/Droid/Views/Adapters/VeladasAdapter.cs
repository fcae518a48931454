/*
 * Binds a VeladasList to event cards showing a title and an image. On a tap it shows a VeladasView
 * filled with that event over the list. View types are not overridden, so holders are recycled
 * across positions and each bind must reset what it shows.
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
using GalveVio.Droid.Views.Noticias;
using GalveVio.Models.Server.Veladas;
using GalveVio.Droid.Views.Veladas;

namespace GalveVio.Droid.Views.Adapters
{
	public class VeladasAdapter : RecyclerView.Adapter
	{
		private VeladasList veladasList { get; set; }
		public VeladasAdapter(VeladasList itemsList)
		{
			this.veladasList = itemsList;
		}

		public override int ItemCount
		{
			get { return this.veladasList.Veladas.Count(); }
		}


		public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
		{
			var view = holder as VeladaViewHolder;
			var titulo = this.veladasList.Veladas[position].titular;
			view.SetTitulo(titulo);
			// This reset is needed because a recycled holder keeps its last bitmap until Picasso
			// finishes loading.
			view.imageView.SetImageBitmap(null);
			view.SetUrlImage(this.veladasList.Veladas[position].imagen);
		}

		public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
		{
			View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cardview_veladas, parent, false);
			var titulo = itemView.FindViewById<TextView>(Resource.Id.lblTitulo);
			var imageView = itemView.FindViewById<ImageView>(Resource.Id.imgView);
			// The author label is looked up and stored in the holder, but bind sets only the title
			// and the image.
			var autor = itemView.FindViewById<TextView>(Resource.Id.lblAutor);
			return new VeladaViewHolder(itemView, titulo, imageView, autor, OnClick);
		}

		private void OnClick(int position)
		{
            // The fragment is built empty and gets its item through SetInfo before the transaction
            // adds it to container_noticias and the back stack.
            VeladasView veladasView = new VeladasView();
            veladasView.SetInfo(veladasList.Veladas[position]);
			var tr = ((AppCompatActivity)DroidApplication.currentActiviy).SupportFragmentManager.BeginTransaction();
			tr.SetCustomAnimations(Resource.Animation.slide_in_from_left, Resource.Animation.slide_out_from_left, Resource.Animation.slide_in_from_right, Resource.Animation.slide_out_from_right);
			tr.Add(Resource.Id.container_noticias, veladasView);
			tr.AddToBackStack("Pop");
			tr.Commit();
		}
	}
}
