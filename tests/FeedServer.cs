/*
 * Plays the content server for the tests. An HttpListener on a free loopback port answers each
 * request from an in-memory table that maps a path to a status and a body, and counts hits per
 * path. The constructor picks the port, starts listening and runs Serve on the thread pool; by
 * default it also fills the four feeds and the two images they point to. Set and SetRaw may change
 * the table at any time, and later requests see the change. Dispose closes the listener, which
 * ends the Serve loop.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace GalveVio.Tests
{
    /// <summary>
    /// Serves feeds on 127.0.0.1 at the paths the app asks for, and counts the requests.
    /// </summary>
    public sealed class FeedServer : IDisposable
    {
        /// <summary>
        /// These must match the paths Phone.Start appends to the server address, or the app's feed
        /// requests get 404.
        /// </summary>
        public const string Noticias = "/s/feed01/noticias.json", Videos = "/s/feed02/Videos-Todos.json",
            Ranking = "/s/feed03/ranking.json", Veladas = "/s/feed04/veladas.json";

        private readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// A path missing from this table gets 404 with an empty body. The table is concurrent
        /// because tests write to it while Serve reads it.
        /// </summary>
        private readonly ConcurrentDictionary<string, (int status, string body)> files = new ConcurrentDictionary<string, (int, string)>();
        private readonly ConcurrentDictionary<string, int> hits = new ConcurrentDictionary<string, int>();

        public FeedServer(bool withFeeds = true)
        {
            // Port 0 makes the OS pick a free port. The probe is stopped again so that
            // HttpListener can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            Task.Run(Serve);
            if (withFeeds)
            {
                // Image URLs are built from Url, so the app downloads them from this server. An
                // empty imagen or the video "none" gives the no-image and no-video cases the tests
                // check.
                Set(Noticias, new { Noticias = new[] {
                    new { noticia = 7, titular = "Ramos retiene el título", autor = "Laura Gil", imagen = Url + "/img/7.png", info_noticia = "Decisión unánime en Valencia.", fotode = "Foto: BTE", video = "https://youtu.be/vid777" },
                    new { noticia = 8, titular = "Vega vuelve", autor = "Marcos Peña", imagen = "", info_noticia = "Dos años después.", fotode = "Foto: Vega", video = "none" } } });
                Set(Videos, new { Videos = new[] {
                    new { titular = "Semana", tipo = "semanal", enlace = "https://youtu.be/sem1", imagen = "" },
                    new { titular = "Saco", tipo = "entrenamiento", enlace = "https://youtu.be/ent1", imagen = "" },
                    new { titular = "Sparring", tipo = "entrenamiento", enlace = "https://youtu.be/ent2", imagen = "" },
                    new { titular = "Resumen", tipo = "highlights", enlace = "https://youtu.be/hig1", imagen = "" },
                    new { titular = "Nocaut", tipo = "kos", enlace = "https://youtu.be/kos1", imagen = "" },
                    new { titular = "Ánimo", tipo = "motivational", enlace = "https://youtu.be/mot1", imagen = "" },
                    new { titular = "Completa", tipo = "completas", enlace = "https://youtu.be/com1", imagen = "" } } });
                Set(Ranking, new { Ranking = new[] {
                    new { boxeador = "Diego Ramos", foto = "", record = "28-1-0", categorias = "Ligero", titulos = "Europeo", peleas = "29", edad = "29", altura = "1,75 m", estilo = "Ortodoxo", video = "https://youtu.be/ram1" },
                    new { boxeador = "Iván Vega", foto = "", record = "35-4-1", categorias = "Superpluma", titulos = "Nacional", peleas = "40", edad = "34", altura = "1,72 m", estilo = "Zurdo", video = "none" } } });
                Set(Veladas, new { Veladas = new[] { new { velada = 1, titular = "Noche en Bilbao", imagen = Url + "/img/v1.png" } } });
                // The tests check only the byte counts of these bodies, 4 and 5 in UTF-8.
                files["/img/7.png"] = (200, "PNG7");
                files["/img/v1.png"] = (200, "PNGV1");
            }
        }

        public string Url { get; }

        /// <summary>
        /// Json.NET turns the anonymous object's property names into the JSON keys. Set always
        /// answers 200, while SetRaw can give any status.
        /// </summary>
        public void Set(string path, object feed) { files[path] = (200, JsonConvert.SerializeObject(feed)); }
        public void SetRaw(string path, int status, string body) { files[path] = (status, body); }
        /// <summary>
        /// A path never requested gives 0.
        /// </summary>
        public int Hits(string path) { return hits.TryGetValue(path, out var n) ? n : 0; }

        private async Task Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                // GetContextAsync throws once Dispose has closed the listener, and returning here
                // is what ends the loop.
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                var path = context.Request.Url.AbsolutePath;
                // The hit is counted before the lookup, so a path that gets 404 is counted too.
                hits.AddOrUpdate(path, 1, (_, n) => n + 1);
                var (status, body) = files.TryGetValue(path, out var file) ? file : (404, "");
                context.Response.StatusCode = status;
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                // Requests are answered one at a time. Close sends the response before the loop
                // waits for the next one.
                context.Response.Close();
            }
        }

        public static string TempData()
        {
            // Each call creates a new uniquely named folder under the system temp directory, and
            // nothing here deletes it.
            return Directory.CreateTempSubdirectory("galvevio").FullName;
        }

        public void Dispose() { listener.Close(); }
    }
}
