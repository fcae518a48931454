/*
 * Fills the news tab from the news loader, or from the news stored in AppSettingsManager when the
 * loader returns none, then opens the story a shared link points at.
 */
using System.Linq;
using GalveVio.Droid.Views.Adapters;
using GalveVio.Logic;
using GalveVio.Logic.Managers;
using GalveVio.Logic.Managers.NoticiasLoaderManager;
using GalveVio.Models.Server.Noticias;
using Unity;

namespace GalveVio.Droid.Views.Noticias
{
    /// <summary>
    /// News tab. Shows the stored news when the loader comes back empty, then opens a shared story.
    /// </summary>
    public class NoticiasFragment : ListaFragment
    {
        protected override async void Cargar()
        {
            NoticiasList noticias = await Container.UnityContainer.Resolve<INoticiasLoader>().Load();
            if (!noticias.Noticias.Any())
                noticias = AppSettingsManager.Instance.Noticias;

            NoticiasAdapter adapter = new NoticiasAdapter(noticias);
            recyclerView.SetAdapter(adapter);

            // typeShare 0 marks a news link; idShare is matched against each story's noticia as
            // text, so "42" opens the story whose noticia is 42.
            if (DroidApplication.idShare != null && DroidApplication.typeShare == 0)
            {
                int position = noticias.Noticias.FindIndex(p => p.noticia.ToString() == DroidApplication.idShare);
                // Cleared before opening, so the link is handled once even when no story matches.
                DroidApplication.idShare = null;
                if (position >= 0)
                    adapter.OnClick(position);
            }
        }
    }
}
