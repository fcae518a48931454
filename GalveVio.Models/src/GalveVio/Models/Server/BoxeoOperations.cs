/*
 * Gathers the JSON feed URLs for noticias, videos, ranking and veladas as static strings, so each
 * address is changed in one place.
 */
namespace GalveVio.Models.Server
{
    public static class BoxeoOperations
    {
        public static string Noticias = "https://content.example/s/feed01/noticias.json";
        public static string Videos = "https://content.example/s/feed02/Videos-Todos.json";
        public static string Ranking = "https://content.example/s/feed03/ranking.json";
        public static string Veladas = "https://content.example/s/feed04/veladas.json";
    }
}
