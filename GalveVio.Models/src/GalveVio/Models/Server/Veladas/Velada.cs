/*
 * A velada entry: an integer velada id plus titular and imagen strings.
 */
namespace GalveVio.Models.Server.Veladas
{
    public class Velada
    {
        public int velada { get; set; }
        public string titular { get; set; }
        public string imagen { get; set; }
    }
}
