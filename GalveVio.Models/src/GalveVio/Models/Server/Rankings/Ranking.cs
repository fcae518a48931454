/*
 * One boxer's ranking profile; every field, record, edad and altura included, is a plain string,
 * so any numeric use needs parsing first.
 */
namespace GalveVio.Models.Server.Rankings
{
    public class Ranking
    {
        public string boxeador { get; set; }
        public string foto { get; set; }
        public string record { get; set; }
        public string categorias { get; set; }
        public string titulos { get; set; }
        public string peleas { get; set; }
        public string edad { get; set; }
        public string altura { get; set; }
        public string estilo { get; set; }
        public string video { get; set; }
    }
}
