// Stand-ins for the outside services that the app calls (analytics, ads, Branch links, HockeyApp,
// OneSignal) and for the Picasso and KenBurnsView libraries. The services keep what the app
// asked of them in the device's log; nothing leaves the machine but Picasso's image downloads.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Android.Gms.Analytics
{
    /// <summary>
    /// GetInstance and NewTracker give a new object on every call, so no tracker or screen name is
    /// shared between callers; the library's GetInstance gives one shared instance instead.
    /// </summary>
    public class GoogleAnalytics
    {
        public static GoogleAnalytics GetInstance(Context context) { return new GoogleAnalytics(); }

        public Tracker NewTracker(string trackingId) { return new Tracker(); }
    }

    public class Tracker
    {
        private string screenName;

        public void SetScreenName(string screenName) { this.screenName = screenName; }

        public void Send(IDictionary<string, string> hit) { Device.Log("analytics: " + hit["&t"] + " \"" + screenName + "\""); }
    }

    public static class HitBuilders
    {
        public class ScreenViewBuilder
        {
            public IDictionary<string, string> Build() { return new Dictionary<string, string> { { "&t", "screenview" } }; }
        }
    }
}

namespace Android.Gms.Ads
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdView : Android.Views.View
    {
        public AdView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public void LoadAd(AdRequest request) { Device.Log("ads: banner ad requested"); }
        public void Pause() { Device.Log("ads: banner paused"); }
        public void Resume() { Device.Log("ads: banner resumed"); }
        public void Destroy() { Device.Log("ads: banner destroyed"); }

        internal override string ScreenText() { return "<anuncio>"; }
    }

    public class InterstitialAd
    {
        public InterstitialAd(Context context) { }

        public string AdUnitId { set { Device.Log("ads: interstitial unit " + value); } }
    }
}

namespace BranchXamarinSDK
{
    public interface IBranchSessionInterface
    {
        void InitSessionComplete(Dictionary<string, object> data);
        void SessionRequestError(BranchError error);
    }

    public class BranchError { }

    public static class Branch
    {
        public static bool Debug { get; set; }
    }

    public static class BranchAndroid
    {
        /// <summary>
        /// The session completes after the activity's start, with the link that the device was opened
        /// with (none by default).
        /// </summary>
        public static void Init(Context context, string branchKey, IBranchSessionInterface callback)
        {
            Device.Log("branch: session started");
            var data = new Dictionary<string, object>(Device.LinkData);
            Looper.MainLooper.Post(() => callback.InitSessionComplete(data));
        }
    }
}

namespace HockeyApp.Android
{
    public static class CrashManager
    {
        public static void Register(Context context, string appIdentifier) { Device.Log("hockeyapp: crash manager registered"); }
    }
}

namespace HockeyApp.Android.Metrics
{
    public static class MetricsManager
    {
        public static void Register(Context context, Application application, string appIdentifier) { Device.Log("hockeyapp: metrics registered"); }
    }
}

namespace Com.OneSignal
{
    public static class OneSignal
    {
        public static Builder StartInit(string appId, string googleProjectNumber) { return new Builder(); }

        public class Builder
        {
            public void EndInit() { Device.Log("onesignal: push registered"); }
        }
    }
}

namespace Square.Picasso
{
    /// <summary>
    /// Downloads the image and puts it in the view on the main thread; a failed download leaves
    /// the view as it was.
    /// </summary>
    public class Picasso
    {
        private static readonly HttpClient client = new HttpClient();

        public static Picasso With(Context context) { return new Picasso(); }

        public RequestCreator Load(string path) { return new RequestCreator(path); }
        /// <summary>
        /// A resource id gives a request with no path, so Into returns at once and the view is left
        /// unchanged, unlike Picasso, which loads that drawable resource.
        /// </summary>
        public RequestCreator Load(int resourceId) { return new RequestCreator(null); }

        public class RequestCreator
        {
            private readonly string path;

            internal RequestCreator(string path) { this.path = path; }

            public void Into(ImageView target)
            {
                if (string.IsNullOrEmpty(path))
                    return;
                var looper = Looper.MainLooper;
                // OperationStarted here and OperationCompleted in the posted callback bracket the
                // download, whether or not it succeeded.
                looper.OperationStarted();
                Task.Run(async () =>
                {
                    byte[] data = null;
                    try { data = await client.GetByteArrayAsync(path); } catch (Exception) { }
                    looper.Post(() =>
                    {
                        if (data != null)
                            target.SetImageBitmap(new Bitmap(path, data.Length));
                        looper.OperationCompleted();
                    });
                });
            }
        }
    }
}

namespace ImageViews.KenBurns
{
    public class KenBurnsView : ImageView
    {
        public KenBurnsView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
