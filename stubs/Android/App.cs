// Stand-in for Android's application, activity, context, intents, resources and shared preferences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Content.PM
{
    public enum LaunchMode { Multiple, SingleTop, SingleTask, SingleInstance }
    [Flags] public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, SensorPortrait = 7 }
}

namespace Android.Content.Res
{
    public enum Orientation { Undefined, Portrait, Landscape }

    public class Configuration
    {
        public Orientation Orientation { get { return Device.Landscape ? Orientation.Landscape : Orientation.Portrait; } }
    }

    /// <summary>
    /// The app's resources: ids from its Resource class, strings from its values files.
    /// </summary>
    public class Resources
    {
        private readonly Dictionary<int, (string type, string name)> names = new Dictionary<int, (string, string)>();
        private readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        internal Resources(Assembly app)
        {
            var designer = app.GetCustomAttribute<ResourceDesignerAttribute>();
            var resource = designer == null ? null : app.GetType(designer.FullName);
            foreach (var kind in resource?.GetNestedTypes() ?? new Type[0])
                foreach (var field in kind.GetFields())
                    names[(int)field.GetValue(null)] = (kind.Name, field.Name);
            var values = Path.Combine(Device.ResourcesDirectory, "values");
            foreach (var file in Directory.Exists(values) ? Directory.GetFiles(values, "*.xml") : new string[0])
                foreach (var s in XElement.Load(file).Elements("string"))
                    strings[(string)s.Attribute("name")] = s.Value;
        }

        public Configuration Configuration { get; } = new Configuration();
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();

        /// <summary>
        /// type is the resource folder's name ("id", "layout", "string"...); 0 when there is none.
        /// </summary>
        public int GetIdentifier(string name, string type, string package)
        {
            // Ignores package and matches only the app's Resource class names, unlike Android,
            // which looks the name up in the given package.
            foreach (var entry in names)
                if (entry.Value.name == name && Kind(entry.Value.type) == type)
                    return entry.Key;
            return 0;
        }

        public string GetResourceEntryName(int id)
        {
            return names.TryGetValue(id, out var n) ? n.name : throw new NotFoundException();
        }

        /// <summary>
        /// Always 0 in this stub, whereas Android returns the dimension's size in pixels for the
        /// display.
        /// </summary>
        public int GetDimensionPixelSize(int id) { return 0; }

        public string GetString(int id)
        {
            // A name missing from the values files throws KeyNotFoundException here, while Android
            // throws Resources.NotFoundException.
            return strings[GetResourceEntryName(id)];
        }

        /// <summary>
        /// Resolves "@string/name" and "@menu/name" style references in layouts.
        /// </summary>
        internal string Text(string value)
        {
            return value != null && value.StartsWith("@string/") ? strings[value.Substring(8)] : value;
        }

        internal int Reference(string value)
        {
            var parts = value.TrimStart('@').Replace("+", "").Split('/');
            return GetIdentifier(parts[1], parts[0], null);
        }

        private static string Kind(string type)
        {
            return type == "Animation" ? "anim" : type == "Attribute" ? "attr" : type == "Dimension" ? "dimen" : type.ToLowerInvariant();
        }

        public class NotFoundException : Exception { }
    }
}

namespace Android.Content
{
    public enum FileCreationMode { Private = 0 }

    public class Context
    {
        public virtual Resources Resources { get { return Android.App.Application.Context.resources; } }

        public string GetString(int resId) { return Resources.GetString(resId); }

        public virtual void StartActivity(Intent intent)
        {
            // Only records the intent in the device log; Android starts the matching activity.
            Device.Log("intent: " + intent);
        }

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            // Ignores mode and builds a new object on each call, reading the file then; Android
            // hands back one shared instance per name.
            return new SharedPreferences(Path.Combine(Device.DataDirectory, "shared_prefs", name + ".xml"));
        }
    }

    public class Intent
    {
        public const string ActionSend = "android.intent.action.SEND";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        private readonly string action;
        private readonly Dictionary<string, string> extras = new Dictionary<string, string>();
        private string type;

        public Intent(string action) { this.action = action; }

        public Intent PutExtra(string name, string[] value) { extras[name] = string.Join(",", value); return this; }

        public Intent SetType(string type) { this.type = type; return this; }

        public override string ToString()
        {
            return action + " type=" + type + string.Concat(extras.Select(e => " " + e.Key + "=" + e.Value));
        }
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        bool GetBoolean(string key, bool defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        void Apply();
        bool Commit();
    }

    /// <summary>
    /// Kept in an XML file as Android keeps it, so the next start reads what this one saved.
    /// </summary>
    internal class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        private readonly string file;
        private readonly XElement map;

        internal SharedPreferences(string file)
        {
            this.file = file;
            map = File.Exists(file) ? XElement.Load(file) : new XElement("map");
        }

        private XElement Entry(string key) { return map.Elements().FirstOrDefault(e => (string)e.Attribute("name") == key); }

        public string GetString(string key, string defValue) { return Entry(key)?.Value ?? defValue; }
        public int GetInt(string key, int defValue) { return (int?)Entry(key)?.Attribute("value") ?? defValue; }
        public bool GetBoolean(string key, bool defValue) { return (bool?)Entry(key)?.Attribute("value") ?? defValue; }
        /// <summary>
        /// Edit returns the preferences themselves, so puts show in reads at once, before Apply or
        /// Commit; on Android they wait in the editor until applied.
        /// </summary>
        public ISharedPreferencesEditor Edit() { return this; }

        private ISharedPreferencesEditor Put(string kind, string key, object value, bool asText)
        {
            Entry(key)?.Remove();
            var entry = new XElement(kind, new XAttribute("name", key));
            if (asText) entry.Value = (string)value ?? ""; else entry.SetAttributeValue("value", value);
            map.Add(entry);
            return this;
        }

        public ISharedPreferencesEditor PutString(string key, string value) { return Put("string", key, value, true); }
        public ISharedPreferencesEditor PutInt(string key, int value) { return Put("int", key, value, false); }
        public ISharedPreferencesEditor PutBoolean(string key, bool value) { return Put("boolean", key, value ? "true" : "false", false); }
        /// <summary>
        /// Writes the file before returning, whereas Android's Apply writes to disk in the
        /// background.
        /// </summary>
        public void Apply() { Commit(); }

        public bool Commit()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            map.Save(file);
            return true;
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ApplicationAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public string Icon { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public string Theme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
    }

    public class Application : Context
    {
        internal Resources resources;

        public Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
            resources = new Resources(Device.App);
            Context = this;
        }

        public static Application Context { get; private set; }

        public virtual void OnCreate() { }
    }

    public class Activity : Context
    {
        internal View content;

        public Application Application { get { return Application.Context; } }
        public IWindowManager WindowManager { get; } = new WindowManagerImpl();
        public ScreenOrientation RequestedOrientation { get; set; }
        public bool IsFinishing { get; private set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnDestroy() { }

        /// <summary>
        /// The lifecycle as the device drives it.
        /// </summary>
        internal void Create() { OnCreate(null); }
        internal void Resume() { OnResume(); }
        internal void Pause() { OnPause(); }
        internal void Destroy() { OnDestroy(); }

        public virtual void OnBackPressed() { Finish(); }

        public void Finish() { IsFinishing = true; }

        public void SetContentView(int layoutResID)
        {
            content = LayoutInflater.From(this).Inflate(layoutResID, null, false);
        }

        public void AddContentView(View view, ViewGroup.LayoutParams @params)
        {
            ((ViewGroup)content).AddView(view);
        }

        public View FindViewById(int id) { return content?.FindViewById(id); }

        public T FindViewById<T>(int id) where T : View { return (T)FindViewById(id); }

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
                action();
            else
                Looper.MainLooper.Post(action);
        }

        private class WindowManagerImpl : IWindowManager
        {
            public Display DefaultDisplay { get; } = new Display();
        }
    }
}
