/*
 * Inflates a layout holding a WebView for YouTube playback, hides the layout's seek bar and timer,
 * and hands the WebView to YoutubeVideoMoodsControler.Instance so that shared controller drives
 * playback. The overlay LinearLayout, the seek bar, the timer and the WebView stay reachable by
 * other code. OnTouch always returns false, so any touch it receives is left unconsumed.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using GalveVio.Droid;
using GalveVio.Droid.Views.Utils;
using SeekBar = Android.Widget.SeekBar;

namespace FenlaFen.Droid.Views.YoutubePlayer
{
    public class PlayerYoutubeDraggableFragment : Android.Support.V4.App.Fragment, View.IOnTouchListener
    {
        private WebView webView;
        private View view;
        public SeekBar slider { get; set; }
        public TextView timer { get; set; }
        public LinearLayout viewOverWebView{ get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            view = inflater.Inflate(Resource.Layout.PlayerYoutubeDraggableLayout, container, false);
            webView = (WebView)view.FindViewById(Resource.Id.bellalix_webview);
            slider = (SeekBar)view.FindViewById(Resource.Id.slider);
            timer = (TextView)view.FindViewById(Resource.Id.minutesTimeView);


            // Both start gone but remain in the layout; through the public properties other code
            // can make them visible again.
            slider.Visibility = ViewStates.Gone;
            timer.Visibility = ViewStates.Gone;
            
            viewOverWebView = (LinearLayout)view.FindViewById(Resource.Id.viewinweb);

            // This runs on every view creation, so after the fragment's view is rebuilt the
            // controller is given the new WebView.
            YoutubeVideoMoodsControler.Instance.SetWebView(webView);

            return view;
        }


        public WebView GetWebView()
        {
            return webView;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            return false;
        } 

    }
}
