namespace GalveVio.Models.Server.Videos
{
    /// <summary>
    /// One video entry; lowercase names match the feed's JSON keys. tipo is its category.
    /// </summary>
    public class Video
    {
        public string titular { get; set; }
        public string imagen { get; set; }
        public string enlace { get; set; }
        public string tipo { get; set; }
    }
}
