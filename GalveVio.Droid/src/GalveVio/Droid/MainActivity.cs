/*
 * Launch activity that starts the crash, metrics, push and deep-link SDKs, stores screen sizes in
 * GeneralOperation, builds the navigation drawer and a four-tab ViewPager, and sends an analytics
 * screen view for each tab shown. Branch calls back into InitSessionComplete with link data, which
 * stores the shared item's id and type in DroidApplication and jumps to the matching tab. The
 * banner ad is paused, resumed and destroyed with the activity. PagerAdapter keeps fragments and
 * titles in parallel lists, and MyDragCallBack refuses AppBarLayout drags.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Support.Design.Widget;
using Android.Support.V4.Widget;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using GalveVio.Droid.Views;
using GalveVio.Droid.Views.Noticias;
using GalveVio.Droid.Views.Utils;

using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Gms.Analytics;
using Android.Gms.Ads;
using BranchXamarinSDK;
using HockeyApp.Android;
using GalveVio.Logic;
using GalveVio.Droid.Views.Videos;
using HockeyApp;
using HockeyApp.Android.Metrics;
using Com.OneSignal;

namespace GalveVio.Droid
{
    [Activity(Label = "BTE", MainLauncher = true, Icon = "@drawable/icon",
        LaunchMode = Android.Content.PM.LaunchMode.SingleTask,
        ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize,
        Theme= "@style/AppTheme")]
    [IntentFilter(new string[] { "android.intent.action.VIEW" }, Categories = new string[] { "android.intent.category.DEFAULT", "android.intent.category.BROWSABLE"  }, DataScheme = "bte", DataHost="open")]
    public class MainActivity : Android.Support.V7.App.AppCompatActivity, IBranchSessionInterface, IMenuItemOnMenuItemClickListener, ViewPager.IOnPageChangeListener
    {
        private Android.Support.V7.Widget.Toolbar mToolbar;
        private ImageViews.KenBurns.KenBurnsView kenBurnsView;

        private Android.Support.Design.Widget.NavigationView navigationView;
        private Android.Gms.Analytics.Tracker mTracker;

        private ViewPager viewPager;
        private bool isLandScape = false;

        private AdView mAdView;
        private InterstitialAd mInterstitialAd;
        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.MainActivityLayout);

            // Stores this activity in a static field so other code can reach it.
            DroidApplication.currentActiviy = this;

            Branch.Debug = true;
            // Passing this as the session callback makes Branch report back through
            // InitSessionComplete or SessionRequestError.
            BranchAndroid.Init(this, "BRANCH_KEY_PLACEHOLDER", this);
            CrashManager.Register(this, "HOCKEYAPP_APP_ID_PLACEHOLDER");
            MetricsManager.Register(this, Application, "HOCKEYAPP_APP_ID_PLACEHOLDER");
            OneSignal.StartInit("ONESIGNAL_APP_ID_PLACEHOLDER", "GOOGLE_PROJECT_NUMBER_PLACEHOLDER").EndInit();

            // The launch orientation is read before portrait is forced.
            if (Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
                isLandScape = true;

            // The request may not have taken effect when SetSizes measures; SetWidthWiderThanHight
            // handles a display still measured in landscape.
            RequestedOrientation = ScreenOrientation.Portrait;
            SetSizes();

            InitToolbar();
            SetupDrawer();
            InitViewPagerAndTabs();

            DroidApplication application = (DroidApplication)Application;
            this.mTracker = application.DefaultTracker;
            this.mTracker.SetScreenName("Noticias Android BETA");
            this.mTracker.Send(new HitBuilders.ScreenViewBuilder().Build());

            if (isLandScape)
                RequestedOrientation = ScreenOrientation.Landscape;

            // Set last, SensorPortrait is the orientation left in effect: portrait or reverse
            // portrait, following the sensor.
            RequestedOrientation = ScreenOrientation.SensorPortrait;

            //ADS BANNER-----------------
            mAdView = FindViewById<AdView>(Resource.Id.adView);
            AdRequest request = new AdRequest.Builder().Build();
            mAdView.LoadAd(request);

            this.mInterstitialAd = new InterstitialAd(this);
            this.mInterstitialAd.AdUnitId = GetString(Resource.String.banner_ad_interstitial); 
        }



        // GetIdentifier returns 0 when the platform has no such dimen, in which case the height
        // stays 0.
        public int getStatusBarHeight()
        {
            int result = 0;
            int resourceId = this.Resources.GetIdentifier("status_bar_height", "dimen", "android");
            if (resourceId > 0)
            {
                result = this.Resources.GetDimensionPixelSize(resourceId);
            }
            return result;
        }

        protected override void OnPause()
        {
            if (mAdView != null)
            {
                mAdView.Pause();
            }
            base.OnPause();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (mAdView != null)
            {
                mAdView.Resume();
            }
        }

        protected override void OnDestroy()
        {
            if (mAdView != null)
            {
                mAdView.Destroy();
            }
            base.OnDestroy();
        }

        private void SetSizes()
        {
            Android.Views.Display display = WindowManager.DefaultDisplay;
            var size = new Android.Graphics.Point();
            display.GetSize(size);

            GeneralOperation.StatusBarHeight = getStatusBarHeight();
            GeneralOperation.DeviceWidth = size.X;
            GeneralOperation.DeviceHeight = size.Y;
            // Dividing before multiplying truncates: for a width of 1080, 1080/16 is 67, times 9
            // gives 603 rather than 607.5.
            GeneralOperation.VideoFrameHeightPortrait = size.X/16*9;
            GeneralOperation.VideoFrameHeightLandScape = size.X;

            GeneralOperation.Density = Resources.DisplayMetrics.Density;

            SetWidthWiderThanHight();
        }

        // Normalises the stored sizes so DeviceWidth is the shorter side. The two video frame
        // heights are then taken from it, as in portrait.
        private void SetWidthWiderThanHight()
        {
            // Example: a display measured as 1920x1080 ends with DeviceWidth 1080, DeviceHeight
            // 1920, portrait frame 603 and landscape frame 1080.
            if (GeneralOperation.DeviceWidth > GeneralOperation.DeviceHeight)
            {
                int shorterSide = GeneralOperation.DeviceHeight;
                GeneralOperation.DeviceHeight = GeneralOperation.DeviceWidth;
                GeneralOperation.DeviceWidth = shorterSide;

                GeneralOperation.VideoFrameHeightPortrait = shorterSide/16*9;
                GeneralOperation.VideoFrameHeightLandScape = shorterSide;
            }
        }

        private void SetupDrawer()
        {
            var drawer = (HackDrawerLayout)FindViewById(Resource.Id.drawer_layout);
            var drawerToggle = new Android.Support.V7.App.ActionBarDrawerToggle(
                this,
                drawer,
                mToolbar,
                Resource.String.open_drawer,
                Resource.String.open_drawer);

            drawer.AddDrawerListener(drawerToggle);
            // SyncState after attaching the listener makes the toolbar's drawer icon match the
            // drawer's current open or closed state.
            drawerToggle.SyncState();

            navigationView = (Android.Support.Design.Widget.NavigationView)FindViewById(Resource.Id.nav_view);
            // Only the first item of the first group's submenu gets a listener; tapping it runs
            // OnMenuItemClick.
            navigationView.Menu.GetItem(0).SubMenu.GetItem(0).SetOnMenuItemClickListener(this);
        }

        private void InitToolbar()
        {
            mToolbar = FindViewById<Android.Support.V7.Widget.Toolbar>(Resource.Id.toolbar);
        }

        private void InitViewPagerAndTabs()
        {
            viewPager = (ViewPager)FindViewById(Resource.Id.viewpager);

            // The order of AddFragment calls fixes the tab positions 0 to 3 that OnPageSelected
            // and InitSessionComplete rely on.
            PagerAdapter adapter = new PagerAdapter(SupportFragmentManager);

            adapter.AddFragment(new NoticiasFragment(), GetString(Resource.String.tab_noticias));
            adapter.AddFragment(new VideosFragment(), GetString(Resource.String.tab_videos));
            adapter.AddFragment(new RankingFragment(), GetString(Resource.String.tab_ranking));
            adapter.AddFragment(new VeladasFragment(), GetString(Resource.String.tab_veladas));

            // The limit counts pages on each side, so with four tabs every fragment stays alive
            // while the others are shown.
            viewPager.OffscreenPageLimit = 4;
            viewPager.AddOnPageChangeListener(this);
            viewPager.Adapter = adapter;

            var tabLayout = (TabLayout)FindViewById(Resource.Id.tabs);
            // Tab labels come from PagerAdapter.GetPageTitleFormatted.
            tabLayout.SetupWithViewPager(viewPager);
        }
         
        // A "+clicked_branch_link" value of "0" means no link was clicked, so nothing changes.
        // With "$canonical_identifier" "noticia;123", idShare becomes "123", typeShare 0 and tab 0
        // opens; any other first part, such as "other;45", gives typeShare 2 and opens tab 2. The
        // identifier needs at least one ';', since type[1] is read in both branches.
        public void InitSessionComplete(Dictionary<string, object> data)
        {
            if (data != null && data.ContainsKey("+clicked_branch_link") && data["+clicked_branch_link"].ToString() != "0")
            {
                if (data.ContainsKey("$canonical_identifier"))
                {
                    string[] type = data["$canonical_identifier"].ToString().Split(';');
                    int goToPage = 0;
                    if (type[0] == "noticia")
                    {
                        DroidApplication.idShare = type[1];
                        DroidApplication.typeShare = 0;
                        goToPage = 0;
                    }
                    else
                    {
                        DroidApplication.idShare = type[1];
                        goToPage = 2;
                        DroidApplication.typeShare = 2;
                    }
                    // If this arrives before the pager exists, only the static share values are
                    // set.
                    if (viewPager != null)
                        viewPager.SetCurrentItem(goToPage, false); 
                }
            }
        }

        // Session errors leave the share values and the current tab unchanged.
        public void SessionRequestError(BranchError error)
        {
            
        }

        // Returning true marks the click as handled; the send intent is started directly, without
        // a chooser.
        public bool OnMenuItemClick(IMenuItem item)
        {
            Intent emailIntent = new Intent(Intent.ActionSend);
            emailIntent.PutExtra(Intent.ExtraEmail, new String[] { "soporte@support.example" });
            emailIntent.SetType("plain/text");
            StartActivity(emailIntent);
            
            return true;
        }

        public void OnPageScrollStateChanged(int state)
        {
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
        }

        // Positions follow the tab order from InitViewPagerAndTabs; any position above 3 sends no
        // hit.
        public void OnPageSelected(int position)
        {
            //Selecciona el ítem del página. 
            if (position == 0)
            {
                this.mTracker.SetScreenName("Noticias Android BETA");
                this.mTracker.Send(new HitBuilders.ScreenViewBuilder().Build());
            }
            else if (position == 1)
            {
                this.mTracker.SetScreenName("Videos Android BETA");
                this.mTracker.Send(new HitBuilders.ScreenViewBuilder().Build());
            }
            else if (position == 2)
            {
                this.mTracker.SetScreenName("Ranking Android BETA");
                this.mTracker.Send(new HitBuilders.ScreenViewBuilder().Build());
            }else if (position == 3)
            {
                this.mTracker.SetScreenName("Veladas Android BETA");
                this.mTracker.Send(new HitBuilders.ScreenViewBuilder().Build());
            }
        }
    }

    /// <summary>
    /// Fragments and titles sit at the same index in two lists, so AddFragment must add to both.
    /// GetItem returns the stored instance instead of creating one, and an out-of-range position
    /// throws.
    /// </summary>
    public class PagerAdapter : Android.Support.V4.App.FragmentPagerAdapter
    {
        private readonly List<Android.Support.V4.App.Fragment> fragmentList = new List<Android.Support.V4.App.Fragment>();
        private readonly List<string> fragmentTitleList = new List<string>();

        public PagerAdapter(Android.Support.V4.App.FragmentManager fragmentManager) : base(fragmentManager)
        {
        }

        public void AddFragment(Android.Support.V4.App.Fragment fragment, string title)
        {
            this.fragmentList.Add(fragment);
            this.fragmentTitleList.Add(title);
        }

        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            return this.fragmentList[position];
        }

        public override int Count
        {
            get { return this.fragmentList.Count; }
        }

        /// <summary>
        /// The title is wrapped as a Java string because the pager reads titles as ICharSequence.
        /// </summary>
        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position)
        {
            return new Java.Lang.String(this.fragmentTitleList[position]);
        }
    }

    /// <summary>
    /// Returning false from CanDrag stops the AppBarLayout from being dragged by touching it
    /// directly.
    /// </summary>
    public class MyDragCallBack : AppBarLayout.Behavior.DragCallback
    {
        public override bool CanDrag(AppBarLayout p0)
        {
            return false;
        }

    }

}
