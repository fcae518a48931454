/*
 * Names four settings categories and a plain holder pairing a text label with an integer type.
 */
namespace GalveVio.Services.AppSettings
{
    public enum AppSettingsType { Noticias, Videos, Ranking, Veladas }
    public class DownloadWhen
    {
        public string DownloadWhenString { get; set; }
        public int DownloadWhenType { get; set; }
        public DownloadWhen()
        { }
    }
}
