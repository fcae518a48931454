/*
 * Exposes the current culture and locale, accepts a ResourceManager, and returns localized strings
 * by name.
 */
using System.Globalization;
using System.Resources;

namespace GalveVio.Services.Tools
{
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
        void SetLocale();
        void SetResourceManager(ResourceManager resourceManager);
        string GetString(string name);
        string GetLocale();
    }
}
