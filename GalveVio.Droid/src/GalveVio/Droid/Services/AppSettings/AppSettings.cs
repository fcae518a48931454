/*
 * Reads and writes int, bool and string values by key in the private preferences file named
 * "GalveVio"; each Save opens an editor, puts one value and applies it at once.
 */
using Android.App;
using Android.Content;
using GalveVio.Services.AppSettings;

namespace GalveVio.Services.Droid.AppSettings
{
    /// <summary>
    /// IAppSettings over the app's shared preferences; a missing key loads as 0, false or "".
    /// </summary>
    public class AppSettings : IAppSettings
    {
        /// <summary>
        /// Taken from Application.Context when the object is built, so the application must already
        /// exist; every method here shares this one preferences object.
        /// </summary>
        private readonly ISharedPreferences preferences = Application.Context.GetSharedPreferences("GalveVio", FileCreationMode.Private);

        public int LoadInt(string keyToLoad)
        {
            return preferences.GetInt(keyToLoad, 0);
        }

        public bool LoadBool(string keyToLoad)
        {
            return preferences.GetBoolean(keyToLoad, false);
        }

        public string LoadString(string keyToLoad)
        {
            return preferences.GetString(keyToLoad, string.Empty);
        }

        public void Save(string keyToSave, int value)
        {
            // Apply updates the in-memory values right away and writes to disk in the background,
            // so Save returns without a result for the write.
            preferences.Edit().PutInt(keyToSave, value).Apply();
        }

        public void Save(string keyToSave, string value)
        {
            preferences.Edit().PutString(keyToSave, value).Apply();
        }

        public void Save(string keyToSave, bool value)
        {
            preferences.Edit().PutBoolean(keyToSave, value).Apply();
        }
    }
}
