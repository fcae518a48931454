/*
 * Shows a RankingsList as cards with the boxer's name and photo, and opens a RankingView fragment
 * for the tapped entry. The holder gets OnClick and reports the tapped position, which indexes the
 * same list used for binding.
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
using GalveVio.Models.Server.Rankings;
using GalveVio.Droid.Views.Ranking;

namespace GalveVio.Droid.Views.Adapters
{
	public class RankingGridAdapter : RecyclerView.Adapter
	{
        private RankingsList rankingList { get; set; }
		public RankingGridAdapter(RankingsList itemsList)
		{
            this.rankingList = itemsList;
		}

        public override int ItemCount
        {
            get { return this.rankingList.Ranking.Count(); }
        }

        /// <summary>
        /// The position doubles as the view type, so each row gets its own holder and holders are
        /// not recycled between positions.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            return position;
        }

        public override long GetItemId(int position)
        {
            return position;
        }


        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var view = holder as RankingViewHolder;
            var titulo = this.rankingList.Ranking[position].boxeador;
            view.SetTitulo(titulo);
			// Cleared before the Picasso load so the old photo does not linger while the new one
			// arrives.
			view.imageView.SetImageBitmap(null);
            view.SetUrlImage(this.rankingList.Ranking[position].foto);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cardView_Ranking, parent, false);
            var titulo = itemView.FindViewById<TextView>(Resource.Id.lblTitulo);
			var imageView = itemView.FindViewById<ImageView>(Resource.Id.imgView);
            // The author slot is passed as null, since the ranking card binds only a name and a
            // photo.
            return new RankingViewHolder(itemView, titulo, imageView, null, OnClick);

        }

		public void OnClick(int position)
		{
			RankingView rankingView = new RankingView(rankingList.Ranking[position]);
            // The fragment is added on top of container_noticias instead of replacing it, and it
            // is pushed on the back stack so Back returns to the grid.
            var tr = ((AppCompatActivity)DroidApplication.currentActiviy).SupportFragmentManager.BeginTransaction();
			tr.SetCustomAnimations(Resource.Animation.slide_in_from_left, Resource.Animation.slide_out_from_left, Resource.Animation.slide_in_from_right, Resource.Animation.slide_out_from_right);
			tr.Add(Resource.Id.container_noticias, rankingView);
			tr.AddToBackStack("Pop");
			tr.Commit();

        }
	}
}
