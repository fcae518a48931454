/*
 * Opens a video player over the current pages: Open adds this fragment to the back stack,
 * OnViewCreated adds the player and controls as child fragments, runs them at once, loads the
 * video and wires play and pause, and OnDestroyView stops the shared controller.
 */
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using FenlaFen.Droid.Views.YoutubePlayer;
using GalveVio.Droid.Views.Utils;
using GalveVio.Logic;

namespace GalveVio.Droid.Views.YoutubePlayer
{
    /// <summary>
    /// Plays one video: the player fragment hands its WebView to the controller, which loads the
    /// video whose id is the link's last segment. Leaving the screen stops the player.
    /// </summary>
    public class YoutubeFullScreen : Android.Support.V4.App.Fragment
    {
        private string title;
        private string link;
        /// <summary>
        /// Starts true, so the first tap pauses; each tap flips it without asking the controller
        /// for its state.
        /// </summary>
        private bool playing = true;

        public YoutubeFullScreen(string title, string link)
        {
            this.title = title;
            this.link = link;
        }

        /// <summary>
        /// Adds the player on top of the pages, as the video adapters do.
        /// </summary>
        public static void Open(string title, string link)
        {
            // Needs currentActiviy set to an AppCompatActivity; the cast throws for any other
            // activity.
            var transaction = ((AppCompatActivity)DroidApplication.currentActiviy).SupportFragmentManager.BeginTransaction();
            transaction.SetCustomAnimations(Resource.Animation.slide_in_from_left, Resource.Animation.slide_out_from_left, Resource.Animation.slide_in_from_right, Resource.Animation.slide_out_from_right);
            // Add keeps the pages beneath; Back pops the "Pop" entry, which destroys this view and
            // so stops the video.
            transaction.Add(Resource.Id.container_noticias, new YoutubeFullScreen(title, link));
            transaction.AddToBackStack("Pop");
            transaction.Commit();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return inflater.Inflate(Resource.Layout.YoutubeFullScreenLayout, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            var controls = new ControlsPlayerYoutubeFragment();
            ChildFragmentManager.BeginTransaction()
                .Add(Resource.Id.player_container, new PlayerYoutubeDraggableFragment())
                .Add(Resource.Id.controls_container, controls)
                .Commit();
            // Commit only schedules the transaction; running it now creates the children's views,
            // which controls.title and playPauseButton need just below.
            ChildFragmentManager.ExecutePendingTransactions();

            YoutubeVideoMoodsControler.Instance.LoadUrl(link.GetLocalVideoName());
            controls.title.Text = title;
            controls.playPauseButton.Click += (sender, e) =>
            {
                if (playing)
                    YoutubeVideoMoodsControler.Instance.Pause();
                else
                    YoutubeVideoMoodsControler.Instance.Play();
                playing = !playing;
            };
        }

        public override void OnDestroyView()
        {
            // Stops the shared controller's video as the player leaves the screen.
            YoutubeVideoMoodsControler.Instance.Stop();
            base.OnDestroyView();
        }
    }
}
