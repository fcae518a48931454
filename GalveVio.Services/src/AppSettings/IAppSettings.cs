/*
 * Persists and reads ints, bools and strings by string key, with one Load method per value type.
 */
namespace GalveVio.Services.AppSettings
{
    public interface IAppSettings
    {
        int LoadInt(string keyToLoad);
        bool LoadBool(string keyToLoad);
        string LoadString(string keyToLoad);

        void Save(string keyToSave, int value);
        void Save(string keyToSave, string value);
        void Save(string keyToSave, bool value);
    }
}
