/*
 * Container exposing Noticia entries through one Noticias list property.
 */
using System.Collections.Generic;

namespace GalveVio.Models.Server.Noticias
{
    public class NoticiasList
    {
        public NoticiasList()
        {
            // Starts empty rather than null, unless a caller later assigns null.
            Noticias = new List<Noticia>();
        }
        public List<Noticia> Noticias { get; set; }
    }
}
