/*
 * Starts the app through the launcher against a feed server, then checks the results. It checks
 * through loaders resolved from the Unity container, the `AppSettingsManager` singleton, and the
 * phone's rendered screen text. The tests cover fetching only while a list is empty, and which
 * empty answers overwrite saved data. They also cover how settings treat null and blank entries,
 * each video row's more button, and how `InitSessionComplete` reads a link session's dictionary.
 * `DroidApplication.idShare` is static, so the last test sets it back to null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalveVio.Droid;
using GalveVio.Droid.Views.Adapters;
using GalveVio.Logic;
using GalveVio.Logic.Managers;
using GalveVio.Logic.Managers.NoticiasLoaderManager;
using GalveVio.Logic.Managers.RankingLoaderManager;
using GalveVio.Models.Server.Rankings;
using GalveVio.Models.Server.Videos;
using GalveVio.Services.AppSettings;
using Launcher;
using Unity;
using Xunit;
using static GalveVio.Tests.AppTests;

namespace GalveVio.Tests
{
    /// <summary>
    /// The rules that the jobs rest on, in the app as the launcher starts it.
    /// </summary>
    public class RulesTests
    {
        [Fact]
        public async Task LoadersFetchOnlyWhileTheirListIsEmpty()
        {
            using var server = new FeedServer();
            Start(server);
            // Across start-up and this explicit Load, the server sees one request per feed. So
            // once a list holds items, it is not fetched again.
            Assert.Equal(2, (await Container.UnityContainer.Resolve<INoticiasLoader>().Load()).Noticias.Count);
            // The expected order puts the video `tipo` values in alphabetical order, with
            // duplicates kept.
            Assert.Equal(new[] { "completas", "entrenamiento", "entrenamiento", "highlights", "kos", "motivational", "semanal" },
                (await Container.UnityContainer.Resolve<IVideosLoader>().Load()).Videos.Select(v => v.tipo));
            Assert.Equal(1, server.Hits(FeedServer.Noticias));
            Assert.Equal(1, server.Hits(FeedServer.Videos));
        }

        [Fact]
        public void AnEmptyNewsAnswerIsNotSavedButAnEmptyVideosAnswerIs()
        {
            // Both starts share this data store, so the second start sees what the first one
            // saved.
            var data = FeedServer.TempData();
            using var server = new FeedServer();
            Start(server, data: data);
            // From here on, both feeds answer with empty lists.
            server.Set(FeedServer.Noticias, new { Noticias = new object[0] });
            server.Set(FeedServer.Videos, new { Videos = new object[0] });
            var phone = Start(server, data: data);
            // The saved news string still holds the first start's story. The empty news answer
            // left it unchanged, and the screen still shows it.
            Assert.Contains("Ramos retiene el título", AppSettingsManager.Instance.LoadString("Noticias"));
            Assert.Contains("Ramos retiene el título", phone.Screen());
            // The saved videos entry, by contrast, was replaced with the empty answer.
            Assert.Equal("{\"Videos\":[]}", AppSettingsManager.Instance.LoadString("Videos"));
        }

        [Fact]
        public void SettingsManagerNullClearsMemoryOnlyAndABlankEntryKeepsTheList()
        {
            using var server = new FeedServer();
            Start(server);
            var manager = AppSettingsManager.Instance;
            // Assigning null clears only the in-memory value; the stored "Ranking" string below
            // still holds the data.
            manager.Rankings = null;
            Assert.Null(manager.Rankings);
            Assert.Contains("Diego Ramos", manager.LoadString("Ranking"));

            manager.Rankings = new RankingsList();
            // A single space is saved as the ranking entry. Load then keeps the empty list already
            // assigned rather than replacing it.
            Container.UnityContainer.Resolve<IAppSettings>().Save("Ranking", " ");
            manager.Load();
            Assert.Empty(manager.Rankings.Ranking);
        }

        [Fact]
        public void EachRowsMoreButtonOpensItsCategory()
        {
            using var server = new FeedServer();
            var phone = Start(server);
            phone.Tab("Videos");
            // Each pair gives the title the category screen shows and the text of its first item,
            // in row order.
            var expected = new[] { ("Destacados", "Semana"), ("Entrenamientos", "Saco"), ("Hightlighs", "Resumen"), ("KOs", "Nocaut"), ("Motivacional", "Ánimo"), ("Peleas Completas", "Completa") };
            for (int i = 0; i < expected.Length; i++)
            {
                // Rows are tapped by index starting at 1.
                phone.Tap("btnMas", i + 1);
                Assert.StartsWith("== BTE > VideoList ==\n<- " + expected[i].Item1 + "\n-\n  <imgView>\n  " + expected[i].Item2 + "\n", phone.Screen());
                // Going back returns to the Videos tab, so the next row's button can be tapped.
                phone.Back();
            }
            // An adapter built over an empty `VideosList` reports zero items.
            Assert.Equal(0, new VideosListAdapter(new VideosList()).ItemCount);
        }

        [Fact]
        public void InitSessionCompleteActsOnlyOnAClickedLinkWithAnIdentifier()
        {
            using var server = new FeedServer();
            var phone = Start(server);
            var main = (MainActivity)phone.Activity;
            // The link flag is "0", so the identifier is ignored.
            main.InitSessionComplete(new Dictionary<string, object> { { "+clicked_branch_link", "0" }, { "$canonical_identifier", "noticia;7" } });
            // A clicked link without an identifier also leaves the shared id unset.
            main.InitSessionComplete(new Dictionary<string, object> { { "+clicked_branch_link", "1" } });
            Assert.Null(DroidApplication.idShare);

            // The "boxeador;" prefix gives share type 2, with the name as the id, and opens the
            // Ranking tab.
            main.InitSessionComplete(new Dictionary<string, object> { { "+clicked_branch_link", "1" }, { "$canonical_identifier", "boxeador;Iván Vega" } });
            Assert.Equal(("Iván Vega", 2), (DroidApplication.idShare, DroidApplication.typeShare));
            Assert.Contains("[Ranking]", phone.Screen());

            // The "noticia;" prefix gives share type 0 and opens the Noticias tab.
            main.InitSessionComplete(new Dictionary<string, object> { { "+clicked_branch_link", "1" }, { "$canonical_identifier", "noticia;7" } });
            Assert.Equal(("7", 0), (DroidApplication.idShare, DroidApplication.typeShare));
            Assert.Contains("[Noticias]", phone.Screen());
            // This resets the static so later tests start with no shared id.
            DroidApplication.idShare = null;
        }
    }
}
