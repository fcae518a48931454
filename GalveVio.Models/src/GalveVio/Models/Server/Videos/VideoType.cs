/*
 * Declared order sets the values: Destacados is 0 and Motivacional is 4.
 */
namespace GalveVio.Models.Server.Videos
{
    public enum VideoType { Destacados, Entrenamientos, Hightlighs, KOs, Motivacional }
}
