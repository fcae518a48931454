/*
 * Shows one ranked fighter: name, record, categories, titles, fights, age, height, style and
 * photo, each text prefixed by its Spanish caption, plus a button that plays the fighter's video.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using GalveVio.Droid.Views.YoutubePlayer;
using Square.Picasso;

namespace GalveVio.Droid.Views.Ranking
{
    /// <summary>
    /// A fighter's card; the video button shows only when the fighter has a video.
    /// </summary>
    public class RankingView : Android.Support.V4.App.Fragment
    {
        /// <summary>
        /// Qualified because inside the GalveVio.Droid.Views.Ranking namespace the bare name
        /// Ranking means that namespace, not the model.
        /// </summary>
        private Models.Server.Rankings.Ranking ranking;

        public RankingView(Models.Server.Rankings.Ranking ranking)
        {
            this.ranking = ranking;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.RankingViewLayout, container, false);
            view.FindViewById<TextView>(Resource.Id.lblTitulo).Text = ranking.boxeador;
            // Each field is appended as given, so a record of "20-1" shows as "Récord: 20-1", and
            // a null field leaves just the caption.
            view.FindViewById<TextView>(Resource.Id.lblRecord).Text = "Récord: " + ranking.record;
            view.FindViewById<TextView>(Resource.Id.lblCategorias).Text = "Categorías: " + ranking.categorias;
            view.FindViewById<TextView>(Resource.Id.lblTitulos).Text = "Títulos: " + ranking.titulos;
            view.FindViewById<TextView>(Resource.Id.lblPeleas).Text = "Peleas: " + ranking.peleas;
            view.FindViewById<TextView>(Resource.Id.lblEdad).Text = "Edad: " + ranking.edad;
            view.FindViewById<TextView>(Resource.Id.lblAltura).Text = "Altura: " + ranking.altura;
            view.FindViewById<TextView>(Resource.Id.lblEstilo).Text = "Estilo: " + ranking.estilo;
            Picasso.With(this.Activity).Load(ranking.foto).Into(view.FindViewById<ImageView>(Resource.Id.imgView));

            var btnVideo = view.FindViewById<Button>(Resource.Id.btnVideo);
            // A missing or empty video and the value "none" both hide the button; otherwise
            // tapping plays it with the fighter's name as title.
            if (!string.IsNullOrEmpty(ranking.video) && ranking.video != "none")
                btnVideo.Click += (sender, e) => YoutubeFullScreen.Open(ranking.boxeador, ranking.video);
            else
                btnVideo.Visibility = ViewStates.Gone;

            return view;
        }
    }
}
