using System.IO;

namespace GalveVio.Services.Tools
{
    public interface IColors<T>
    {
        /// <summary>
        /// Load the colour table before GetColor; a missing name must give white.
        /// </summary>
        void SetUp(Stream xmlColor);
        /// <summary>
        /// Una implementación de este servicio siempre debe cargar el color, si no esta, debe enviar blanco.
        /// </summary>
        /// <returns>Color</returns>
        T GetColor(string colorName);
    }
}
