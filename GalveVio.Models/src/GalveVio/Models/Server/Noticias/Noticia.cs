/*
 * One news entry whose lowercase property names match feed keys; noticia is an integer and
 * everything else is a string.
 */
namespace GalveVio.Models.Server.Noticias
{
    public class Noticia
    {
        /// <summary>
        /// The only non-string field, so a non-numeric value for it cannot be stored here.
        /// </summary>
        public int noticia { get; set; }
        public string titular { get; set; }
        public string info_noticia { get; set; }
        public string imagen { get; set; }
        public string autor { get; set; }
        public string link_noticia { get; set; }
        public string fotode { get; set; }
        public string video { get; set; }
    }
}
