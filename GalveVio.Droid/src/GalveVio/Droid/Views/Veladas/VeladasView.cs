/*
 * Shows one fight night's title and its poster, loaded by Picasso into a TouchImageView.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using GalveVio.Droid.Views.Utils;
using GalveVio.Models.Server.Veladas;
using Square.Picasso;

namespace GalveVio.Droid.Views.Veladas
{
    /// <summary>
    /// A fight night's poster, zoomable. SetInfo must run before the view is created.
    /// </summary>
    public class VeladasView : Android.Support.V4.App.Fragment
    {
        private Velada velada;

        /// <summary>
        /// OnCreateView reads velada directly, so this has to be called before the fragment is
        /// shown or creating the view throws.
        /// </summary>
        public void SetInfo(Velada velada)
        {
            this.velada = velada;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.VeladasViewLayout, container, false);
            view.FindViewById<TextView>(Resource.Id.lblTitulo).Text = velada.titular;
            Picasso.With(this.Activity).Load(velada.imagen).Into(view.FindViewById<TouchImageView>(Resource.Id.imgView));
            return view;
        }
    }
}
