/*
 * Base for the list tabs: OnCreateView inflates the shared list layout, gives its RecyclerView the
 * manager from CrearLayoutManager, then calls Cargar, which each tab implements to set an adapter.
 */
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;

namespace GalveVio.Droid.Views
{
    /// <summary>
    /// A tab's list: Cargar fills the RecyclerView once the view exists.
    /// </summary>
    public abstract class ListaFragment : Android.Support.V4.App.Fragment
    {
        protected RecyclerView recyclerView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.ListaLayout, container, false);
            recyclerView = (RecyclerView)view.FindViewById(Resource.Id.rv);
            recyclerView.SetLayoutManager(CrearLayoutManager());
            // Runs only after recyclerView is assigned, because Cargar sets its adapter.
            Cargar();
            return view;
        }

        protected virtual RecyclerView.LayoutManager CrearLayoutManager()
        {
            return new LinearLayoutManager(this.Activity);
        }

        protected abstract void Cargar();
    }
}
