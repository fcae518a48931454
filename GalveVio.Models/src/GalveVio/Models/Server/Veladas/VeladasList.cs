/*
 * Holds Velada entries; the constructor sets an empty list, so it starts non-null.
 */
using System.Collections.Generic;

namespace GalveVio.Models.Server.Veladas
{
    public class VeladasList
    {
        public VeladasList()
        {
            Veladas = new List<Velada>();
        }
        public List<Velada> Veladas { get; set; }
    }

}
