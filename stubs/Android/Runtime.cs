// Stand-in for the Xamarin.Android runtime: Java objects, the main thread's looper, the app's
// resources read from its Resources folder and its generated Resource class, and the device's log
// of what the app asked of the outside services.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;

namespace Java.Lang
{
    public interface ICharSequence { }

    public class Object : IDisposable
    {
        public Object() { }
        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { }
        public void Dispose() { }
    }

    public class String : Object, ICharSequence
    {
        private readonly string value;
        public String(string value) { this.value = value; }
        public override string ToString() { return value; }
    }

    public class Throwable : Exception
    {
        public void PrintStackTrace() { Console.Error.WriteLine(this); }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer, TransferLocalRef, TransferGlobalRef }

    [AttributeUsage(AttributeTargets.Assembly)]
    public class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
        public string FullName { get; }
        public bool IsApplication { get; set; }
    }

    /// <summary>
    /// The device's side: the app's files, its resources, and what it asked of outside services.
    /// </summary>
    internal static class Device
    {
        internal static string DataDirectory = Path.Combine(AppContext.BaseDirectory, "data");
        internal static string ResourcesDirectory = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static Dictionary<string, object> LinkData = new Dictionary<string, object>();
        internal static readonly List<string> Requests = new List<string>();
        internal static Assembly App;
        internal static bool Landscape;

        internal static void Log(string request) { lock (Requests) Requests.Add(request); }

        private static Dictionary<string, Type> views;

        /// <summary>
        /// A layout's class name as Java spells it: framework tags, support library and app classes.
        /// </summary>
        internal static Type FindClass(string name)
        {
            if (views == null)
                views = new[] { typeof(Device).Assembly, App }.SelectMany(a => a.GetTypes())
                    .GroupBy(t => t.FullName.ToLowerInvariant()).ToDictionary(g => g.Key, g => g.First());
            name = name.Replace("com.google.android.gms.", "android.gms.").ToLowerInvariant();
            foreach (var prefix in new[] { "", "android.widget.", "android.webkit.", "android.views." })
                if (views.TryGetValue(prefix + name, out var type))
                    return type;
            throw new InvalidOperationException("No class for " + name);
        }

        internal static XElement ReadResource(string folder, string name)
        {
            return XElement.Load(Path.Combine(ResourcesDirectory, folder, name + ".xml"));
        }
    }
}

namespace Android.OS
{
    public class Bundle { }

    /// <summary>
    /// The main thread's queue. The app's awaits and posts come back to it; the device runs it
    /// until the queue is empty and no async method that the app started on it is still running.
    /// </summary>
    public sealed class Looper : SynchronizationContext
    {
        public static Looper MainLooper { get; private set; }
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        private readonly Thread thread = Thread.CurrentThread;
        private int running;

        internal static void Prepare()
        {
            MainLooper = new Looper();
        }

        internal bool IsCurrentThread { get { return Thread.CurrentThread == thread; } }

        public override void Post(SendOrPostCallback d, object state) { queue.Add(() => d(state)); }
        public override void Send(SendOrPostCallback d, object state) { Post(d, state); }
        public override void OperationStarted() { Interlocked.Increment(ref running); }
        public override void OperationCompleted() { Interlocked.Decrement(ref running); queue.Add(() => { }); }

        internal void Post(Action action) { queue.Add(action); }

        /// <summary>
        /// Returns false if the work is still going after the limit.
        /// </summary>
        internal bool RunUntilIdle(TimeSpan limit)
        {
            var end = DateTime.UtcNow + limit;
            while (true)
            {
                while (queue.TryTake(out var action))
                    action();
                if (Volatile.Read(ref running) == 0)
                    return true;
                var left = end - DateTime.UtcNow;
                if (left <= TimeSpan.Zero || !queue.TryTake(out var next, left))
                    return false;
                next();
            }
        }
    }
}
