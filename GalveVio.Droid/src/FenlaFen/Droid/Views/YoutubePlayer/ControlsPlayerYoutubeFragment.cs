/*
 * Inflates the player controls layout and exposes its time label, seek bar, title, play/pause
 * image and next/previous buttons as public properties so other code can wire them up. The
 * properties stay null until OnCreateView has run, and are replaced each time the view is
 * recreated.
 */
using Android.Graphics;

using Android.OS;

using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using GalveVio.Droid;
using GalveVio.Droid.Views.Utils;
using Android.Runtime;
using SeekBar = Android.Widget.SeekBar;
using Android.Content;

namespace FenlaFen.Droid.Views.YoutubePlayer
{
    public class ControlsPlayerYoutubeFragment : Android.Support.V4.App.Fragment
    {
        public TextView minutesTime { get; set; }
        public SeekBar slider { get; set; }
        public TextView title { get; set; }
        public ImageView playPauseButton { get; set; }
        public ImageButton nextButton { get; set; }
        public ImageButton prevButton { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // attachToRoot is false because the fragment manager adds the returned view to the
            // container itself.
            View view = inflater.Inflate(Resource.Layout.ControlsPlayerLayout, container, false);

            minutesTime = (TextView)view.FindViewById(Resource.Id.minutesTimeView);
            title = (TextView)view.FindViewById(Resource.Id.title);
            slider = (SeekBar)view.FindViewById(Resource.Id.slider);
            // The play/pause control is cast to ImageView, while next and previous are
            // ImageButton, so the layout element must be at least an ImageView.
            playPauseButton = (ImageView)view.FindViewById(Resource.Id.play_pause_imageView);
            nextButton = (ImageButton)view.FindViewById(Resource.Id.next_imageView);
            prevButton = (ImageButton)view.FindViewById(Resource.Id.prev_imageView);

            return view;
        }

    }
}
