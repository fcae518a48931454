using System;
using Android.App;
using Android.Gms.Analytics;
using Android.Runtime;
using FenlaFen.Droid;
using GalveVio.Logic.Managers;

namespace GalveVio.Droid
{
    /// <summary>
    /// Registers the container and loads the stored lists before any activity starts. idShare and
    /// typeShare carry a shared link from MainActivity to the tab that opens it.
    /// </summary>
    [Application]
    public class DroidApplication : Application
    {
        public static Activity currentActiviy;
        public static string idShare;
        public static int typeShare;

        private Tracker mTracker;

        public DroidApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            DroidRegistrationManager.Register();
            AppSettingsManager.Instance.SetUpAppSettingsLogicManager();
            AppSettingsManager.Instance.Load();
        }

        public Tracker DefaultTracker
        {
            get
            {
                if (mTracker == null)
                {
                    mTracker = GoogleAnalytics.GetInstance(this).NewTracker("GA_TRACKING_ID_PLACEHOLDER");
                }
                return mTracker;
            }
        }
    }
}
