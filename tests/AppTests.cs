/*
 * Drives the app end to end. Each test starts a FeedServer on loopback and hands its Url to
 * Phone.Start, which points the four feeds at it and runs the app's Application and launcher
 * activity. The test then taps, swipes, switches tabs or presses Back, and checks the text
 * Phone.Screen renders and the service calls Phone.Requests returns. In that text, each row of a
 * list is marked by a "-" line, and the row's own views are indented two spaces deeper; most
 * assertions match that layout. Every start through the helper below gets its own data folder
 * unless a test passes one in.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Webkit;
using GalveVio.Droid;
using GalveVio.Logic;
using GalveVio.Logic.Managers;
using Launcher;
using Xunit;

namespace GalveVio.Tests
{
    /// <summary>
    /// The jobs, through the app as the launcher starts it.
    /// </summary>
    public class AppTests
    {
        /// <summary>
        /// Fills in a new temporary data folder when none is given, so what an earlier start saved
        /// is not read back by this one.
        /// </summary>
        internal static Phone Start(FeedServer server, Dictionary<string, object> link = null, string data = null, bool landscape = false)
        {
            return Phone.Start(server.Url, link, data ?? FeedServer.TempData(), landscape);
        }

        [Fact]
        public void StartBuildsTheTabsAndCallsTheServices()
        {
            using var server = new FeedServer();
            var phone = Start(server);
            Assert.Contains("[Noticias]  Videos  Ranking  Veladas", phone.Screen());
            // Phone.Start clears the shared request log, so this is everything one launch asked of
            // the services. Assert.Equal on sequences also checks their order and that nothing
            // extra was logged.
            Assert.Equal(new[] { "branch: session started", "hockeyapp: crash manager registered", "hockeyapp: metrics registered",
                "onesignal: push registered", "analytics: screenview \"Noticias Android BETA\"", "ads: banner ad requested",
                "ads: interstitial unit INTERSTITIAL_AD_UNIT_PLACEHOLDER", "ads: banner resumed" }, phone.Requests());

            // A second start on the same server, held in landscape. Its Phone is not kept, because
            // only the static sizes in GeneralOperation are read after it.
            Start(server, landscape: true);
            Assert.Equal((1080, 1920, 603, 1080), (GeneralOperation.DeviceWidth, GeneralOperation.DeviceHeight,
                GeneralOperation.VideoFrameHeightPortrait, GeneralOperation.VideoFrameHeightLandScape));
        }

        [Fact]
        public void NewsShowAsCardsWithThePlayIconOnlyForAVideo()
        {
            using var server = new FeedServer();
            var screen = Start(server).Screen();
            // The first story has an image on this server and a video link, so its card shows the
            // downloaded image (4 bytes, the UTF-8 length of that body) and the play button. The
            // second story has an empty image and the video "none", so it gets only the plain
            // image view and no play button.
            Assert.Contains("-\n  <imagen " + server.Url + "/img/7.png, 4 bytes>\n  <btnPlay>\n  Ramos retiene el título\n  Laura Gil\n", screen);
            Assert.Contains("-\n  <imgView>\n  Vega vuelve\n  Marcos Peña\n", screen);
        }

        [Fact]
        public void AStoryOpensOnTopAndBackReturns()
        {
            using var server = new FeedServer();
            var phone = Start(server);
            // Tap matches exact text first, and the click climbs to the first ancestor that
            // handles clicks, so tapping the title opens its card.
            phone.Tap("Ramos retiene el título");
            Assert.Equal("== BTE > NoticiasView ==\nRamos retiene el título\nLaura Gil\n<imagen " + server.Url + "/img/7.png, 4 bytes>\nFoto: BTE\n[Ver video]\nDecisión unánime en Valencia.\n", phone.Screen());
            phone.Back();
            phone.Tap("Vega vuelve");
            // The second story's video is "none", so its detail screen has no video button.
            Assert.DoesNotContain("[Ver video]", phone.Screen());
            phone.Back();
            // The header has no fragment name again once Back has removed the story, because
            // Screen names only a fragment that is not inside the pager.
            Assert.StartsWith("== BTE ==\n[Noticias]", phone.Screen());
        }

        [Fact]
        public void VideosShowOneRowPerCategory()
        {
            using var server = new FeedServer();
            var phone = Start(server);
            phone.Tab("Videos");
            var screen = phone.Screen();
            // A category row shows its title, a [Más] button, and then its videos as rows one
            // level deeper. Both training videos of the feed end up in the same category.
            Assert.Contains("Entrenamientos\n  [Más]\n  -\n    <imgView>\n    Saco\n  -\n    <imgView>\n    Sparring\n", screen);
            // Keeping only lines indented exactly two spaces, minus the buttons and row markers,
            // leaves the six category titles in screen order.
            Assert.Equal(new[] { "Destacado", "Entrenamientos", "Highlights", "KO'S", "Motivacionales", "Peleas Completas" },
                screen.Split('\n').Where(l => l.StartsWith("  ") && !l.StartsWith("   ") && l != "  [Más]" && l != "  -").Select(l => l.Trim()));

            // Restarts with a single video in the feed, which leaves the second category row
            // empty. Swiping that empty horizontal list must not fail, and the row then ends right
            // after [Más] with the outer list's next "-".
            server.Set(FeedServer.Videos, new { Videos = new[] { new { titular = "Semana", tipo = "semanal", enlace = "https://youtu.be/sem1", imagen = "" } } });
            phone = Start(server);
            phone.Tab("Videos");
            phone.Swipe("HorizontalScrollView", 2);
            Assert.Contains("Entrenamientos\n  [Más]\n-\n", phone.Screen());
        }

        [Fact]
        public void ACategoryOpensWithAllItsVideosAndTheToolbarGoesBack()
        {
            using var server = new FeedServer();
            var phone = Start(server);
            phone.Tab("Videos");
            // There is one btnMas per category row, so N=2 picks the second row's button, whose
            // page is titled Entrenamientos.
            phone.Tap("btnMas", 2);
            Assert.Equal("== BTE > VideoList ==\n<- Entrenamientos\n-\n  <imgView>\n  Saco\n-\n  <imgView>\n  Sparring\n", phone.Screen());
            // The toolbar, shown with the back arrow, leads back to the pager with the Videos tab
            // still selected.
            phone.Tap("toolbar");
            Assert.StartsWith("== BTE ==\nNoticias  [Videos]", phone.Screen());

            // Repeats the round trip after scrolling the list whose id is rv, so going back also
            // works from a scrolled position.
            phone.Swipe("rv");
            phone.Tap("btnMas", 2);
            phone.Tap("toolbar");
            Assert.StartsWith("== BTE ==\nNoticias  [Videos]", phone.Screen());
        }

        [Fact]
        public void AVideoPlaysPausesAndStopsOnBack()
        {
            using var server = new FeedServer();
            var phone = Start(server);
            phone.Tab("Videos");
            phone.Tap("Sparring");
            // The player's web view is taken from the activity so it can be checked again after
            // Back. Its URL carries the id from the end of the feed's link, plus autoplay.
            var web = phone.Activity.FindViewById<WebView>(Resource.Id.bellalix_webview);
            Assert.Equal("http://videoplayer.example/Content/video.html?id=ent2&autoplay=1", web.Url);
            Assert.Contains("\nSparring\n", phone.Screen());
            phone.Tap("play_pause_imageView");
            phone.Tap("play_pause_imageView");
            // The two taps first pause and then play again. The screen lists the scripts the web
            // view ran, in that order.
            Assert.Contains("scripts: player.pauseVideo(); player.playVideo()>", phone.Screen());
            phone.Back();
            // After Back the player URL has an empty id, which is how the test sees that playback
            // stopped.
            Assert.Equal("http://videoplayer.example/Content/video.html?id=&autoplay=1", web.Url);
            Assert.StartsWith("== BTE ==\n", phone.Screen());
        }

        [Fact]
        public void AFighterOpensWithTheRecordAndTheVideoButton()
        {
            using var server = new FeedServer();
            var phone = Start(server);
            phone.Tab("Ranking");
            Assert.Contains("-\n  <imgView>\n  Diego Ramos\n-\n  <imgView>\n  Iván Vega\n", phone.Screen());
            phone.Tap("Diego Ramos");
            // The detail screen shows each feed field under its label. btnVideo then loads this
            // fighter's video id into the same player web view.
            Assert.Equal("== BTE > RankingView ==\nDiego Ramos\n<imgView>\nRécord: 28-1-0\nCategorías: Ligero\nTítulos: Europeo\nPeleas: 29\nEdad: 29\nAltura: 1,75 m\nEstilo: Ortodoxo\n[Ver video]\n", phone.Screen());
            phone.Tap("btnVideo");
            Assert.Equal("http://videoplayer.example/Content/video.html?id=ram1&autoplay=1", phone.Activity.FindViewById<WebView>(Resource.Id.bellalix_webview).Url);
        }

        [Fact]
        public void AFightNightShowsItsPoster()
        {
            using var server = new FeedServer();
            var phone = Start(server);
            phone.Tab("Veladas");
            phone.Tap("Noche en Bilbao");
            Assert.Equal("== BTE > VeladasView ==\nNoche en Bilbao\n<imagen " + server.Url + "/img/v1.png, 5 bytes>\n", phone.Screen());
            // The poster inside container_noticias must be the app's TouchImageView type, not just
            // any image view.
            Assert.IsType<GalveVio.Droid.Views.Utils.TouchImageView>(phone.Activity.FindViewById(Resource.Id.container_noticias).FindViewById(Resource.Id.imgView));
        }

        [Fact]
        public void OfflineEachTabShowsTheStoredList()
        {
            // The first start runs against the full server and quits, writing to the data folder
            // that the offline start then reuses.
            var data = FeedServer.TempData();
            using (var server = new FeedServer())
                Start(server, data: data).Quit();
            // Clearing the in-memory copies forces the second start to rely on what the first
            // start left in the data folder.
            AppSettingsManager.Instance.Noticias = null;
            AppSettingsManager.Instance.Videos = null;
            AppSettingsManager.Instance.Rankings = null;
            AppSettingsManager.Instance.Veladas = null;
            // A server built without feeds and closed at once gives a Url that no longer answers,
            // so every feed download fails.
            var offline = new FeedServer(false);
            offline.Dispose();
            var phone = Start(offline, data: data);
            Assert.Contains("Ramos retiene el título", phone.Screen());
            foreach (var (tab, shown) in new[] { ("Videos", "Sparring"), ("Ranking", "Iván Vega"), ("Veladas", "Noche en Bilbao") })
            {
                phone.Tab(tab);
                Assert.Contains(shown, phone.Screen());
            }
        }

        [Fact]
        public void ASharedStoryOpensOnTheNewsTab()
        {
            using var server = new FeedServer();
            // The link data marks a clicked shared link whose identifier names story 8, so that
            // story opens on top at start.
            var phone = Start(server, new Dictionary<string, object> { { "+clicked_branch_link", "1" }, { "$canonical_identifier", "noticia;8" } });
            Assert.StartsWith("== BTE > NoticiasView ==\nVega vuelve\n", phone.Screen());
            // The shared id is used up: DroidApplication.idShare is null once the story is open.
            Assert.Null(DroidApplication.idShare);
        }

        [Fact]
        public void ASharedFighterOpensOnTheRankingTab()
        {
            using var server = new FeedServer();
            var phone = Start(server, new Dictionary<string, object> { { "+clicked_branch_link", "1" }, { "$canonical_identifier", "boxeador;Iván Vega" } });
            Assert.StartsWith("== BTE > RankingView ==\nIván Vega\n", phone.Screen());
            phone.Back();
            // Back from a shared fighter returns to the pager with Ranking selected, not to the
            // first tab.
            Assert.StartsWith("== BTE ==\nNoticias  Videos  [Ranking]", phone.Screen());
        }

        [Fact]
        public void TheSupportEntrySendsMail()
        {
            using var server = new FeedServer();
            var phone = Start(server);
            // Calling Requests once drains what the launch logged, so the next call returns only
            // what the menu entry caused.
            phone.Requests();
            phone.Menu("Soporte");
            // Choosing Soporte logs exactly one send intent for a plain-text mail to the support
            // address.
            Assert.Equal(new[] { "intent: android.intent.action.SEND type=plain/text android.intent.extra.EMAIL=soporte@support.example" }, phone.Requests());
        }

        [Fact]
        public void EachTabSendsItsScreenHit()
        {
            using var server = new FeedServer();
            var phone = Start(server);
            phone.Requests();
            foreach (var tab in new[] { "Videos", "Ranking", "Veladas", "Noticias" })
                phone.Tab(tab);
            // Each switch logs one screen hit named after its tab, including the switch back to
            // Noticias, the tab shown at start.
            Assert.Equal(new[] { "Videos", "Ranking", "Veladas", "Noticias" }.Select(t => "analytics: screenview \"" + t + " Android BETA\""), phone.Requests());
        }

        [Fact]
        public void TheBannerFollowsTheActivity()
        {
            using var server = new FeedServer();
            var phone = Start(server);
            phone.Requests();
            phone.Quit();
            // Quit pauses and then destroys the activity, and the banner follows in the same
            // order.
            Assert.Equal(new[] { "ads: banner paused", "ads: banner destroyed" }, phone.Requests());
        }
    }
}
