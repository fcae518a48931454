/*
 * Checks the connection and loader layer against a local feed server. A fetched feed turns into
 * its typed list. A failed status or a non-JSON body comes back as null. A ranking loader that
 * gets null returns an empty list and fetches again on the next call. It also checks worked
 * examples of the string and time helpers. Tests in the assembly run one at a time because one
 * test assigns the static `BoxeoOperations.Ranking` address.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using GalveVio.Logic;
using GalveVio.Logic.Managers.RankingLoaderManager;
using GalveVio.Models.Server;
using GalveVio.Models.Server.Noticias;
using GalveVio.ServerConnection.Managers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalveVio.Tests
{
    public class LogicTests
    {
        [Fact]
        public async Task AFeedComesBackAsItsList()
        {
            using var server = new FeedServer();
            var list = await new ConnectionManager().Get<NoticiasList>(server.Url + FeedServer.Noticias);
            Assert.Equal(new[] { "Ramos retiene el título", "Vega vuelve" }, list.Noticias.Select(n => n.titular));
            Assert.Equal(7, list.Noticias[0].noticia);
        }

        [Fact]
        public async Task AFailedStatusOrABodyThatIsNotJsonComesBackAsNull()
        {
            using var server = new FeedServer(false);
            // The body is valid JSON, so the null here comes from the 500 status alone.
            server.SetRaw(FeedServer.Noticias, 500, "{\"Noticias\":[]}");
            // A 200 status with an HTML body makes the null come from the failed parse instead.
            server.SetRaw(FeedServer.Ranking, 200, "<html>no</html>");
            var connection = new ConnectionManager();
            Assert.Null(await connection.Get<NoticiasList>(server.Url + FeedServer.Noticias));
            Assert.Null(await connection.Get<NoticiasList>(server.Url + FeedServer.Ranking));
        }

        [Fact]
        public async Task ALoaderGivenNullReturnsAnEmptyListAndAsksAgain()
        {
            using var server = new FeedServer(false);
            server.SetRaw(FeedServer.Ranking, 404, "");
            // This is a static address, so any test running alongside would see this value too.
            BoxeoOperations.Ranking = server.Url + FeedServer.Ranking;
            var loader = new RankingLoader(new ConnectionManager());
            Assert.Empty((await loader.Load()).Ranking);
            Assert.Empty((await loader.Load()).Ranking);
            // Two hits show that an empty result is not cached; each Load asks the server again.
            Assert.Equal(2, server.Hits(FeedServer.Ranking));
        }

        [Fact]
        public void GeneralOperationHelpers()
        {
            Assert.Equal("clip.mp4", "a/b/clip.mp4".GetLocalVideoName());
            Assert.Equal("clip", "clip".GetLocalVideoName());
            // Only the last path segment is kept, and ".png" is appended to it.
            Assert.Equal("42.png", "x/y/42".GetLocalImageName());
            Assert.Equal(string.Empty, ((string)null).GetLocalImageName());
            Assert.Equal("u?t[]=maxsize:width=320&heigth=240", "u".GetSpecificImageSize(320, 240));
            // 86400 seconds is one day after the Unix epoch, so the result is 2 January 1970.
            Assert.Equal(new DateTime(1970, 1, 2), GeneralOperation.UnixTimeStampToDateTime(86400));
        }
    }
}
