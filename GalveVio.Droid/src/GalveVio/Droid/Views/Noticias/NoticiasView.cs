/*
 * Shows one story on a full page: title, author, text, photo credit and the picture loaded by
 * Picasso, with a button that opens the story's video in the full-screen player.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using GalveVio.Droid.Views.YoutubePlayer;
using GalveVio.Models.Server.Noticias;
using Square.Picasso;

namespace GalveVio.Droid.Views.Noticias
{
    /// <summary>
    /// A whole story. The video button shows only when the story has a video, as on its card.
    /// </summary>
    public class NoticiasView : Android.Support.V4.App.Fragment
    {
        private Noticia noticia;

        public NoticiasView(Noticia noticia)
        {
            this.noticia = noticia;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.NoticiasViewLayout, container, false);
            view.FindViewById<TextView>(Resource.Id.lblTitulo).Text = noticia.titular;
            view.FindViewById<TextView>(Resource.Id.lblAutor).Text = noticia.autor;
            view.FindViewById<TextView>(Resource.Id.lblInfo).Text = noticia.info_noticia;
            view.FindViewById<TextView>(Resource.Id.lblFotoDe).Text = noticia.fotode;
            // Picasso loads imagen asynchronously into imgView, so the picture may arrive after
            // the view is returned.
            Picasso.With(this.Activity).Load(noticia.imagen).Into(view.FindViewById<ImageView>(Resource.Id.imgView));

            var btnVideo = view.FindViewById<Button>(Resource.Id.btnVideo);
            // The value "none" marks a story without video; any other value is passed as the link
            // to play, under the story's title.
            if (noticia.video != "none")
                btnVideo.Click += (sender, e) => YoutubeFullScreen.Open(noticia.titular, noticia.video);
            else
                btnVideo.Visibility = ViewStates.Gone;

            return view;
        }
    }
}
