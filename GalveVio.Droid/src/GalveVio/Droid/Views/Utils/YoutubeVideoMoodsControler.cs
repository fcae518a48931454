/*
 * Controls a video player page hosted in a WebView by evaluating JavaScript calls on its player
 * object, with one shared Instance. SetWebView must run first: it loads the page and creates the
 * four result callbacks that every query uses. Commands go through RunOnUiThread. Queries Post an
 * evaluation and immediately read the callback's stored result, so each returns the value left by
 * an earlier completed evaluation, or the cached field before any has arrived. LoadPlayList cues
 * the ids and starts a 100 ms timer that polls until the player reports a video URL, then plays
 * the chosen position.
 */
using System;
using System.Threading.Tasks;
using System.Timers;
using System.Collections.Generic;
using Android.Content;
using Android.Webkit;
using Android.Views;
using Android.App;
using Android.Widget;
using Java.Lang;
using Android.Graphics;
using GalveVio.Logic;
using Bellalix.Models.Server.SocialMedia.Youtube;
using GalveVio.Services.Youtube;

namespace GalveVio.Droid.Views.Utils
{
    class YoutubeVideoMoodsControler
    {
        /// <summary>
        /// Built once when the type is first used, keeping whatever activity
        /// DroidApplication.currentActiviy held at that moment; only AddVideoPlayer uses it.
        /// </summary>
        private static readonly YoutubeVideoMoodsControler instance = new YoutubeVideoMoodsControler(DroidApplication.currentActiviy);
        /// <summary>
        /// Counts Unstarted reports since the last Playing one in CheckPlayerStatus, and goes back
        /// to 0 after passing 3.
        /// </summary>
        private int unestartedVideoCounter = 0;

        /// <summary>
        /// Receives the string result of one EvaluateJavascript call and keeps only the latest;
        /// result stays null until the first value arrives.
        /// </summary>
        private class StringCallback : Java.Lang.Object, IValueCallback
        {
            public string result;
            private Context context;

            public StringCallback()
            {
            }

            public StringCallback(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
            {
            }

            public void OnReceiveValue(Java.Lang.Object result)
            {
                this.result = ((Java.Lang.String)result).ToString();
            }
        }
        /// <summary>
        /// {0} receives the video id; an empty id loads the page with no video, as SetWebView and
        /// Stop do.
        /// </summary>
        private const string htmlUri = "http://videoplayer.example/Content/video.html?id={0}&autoplay=1";
        private WebView player;
        private float previousTime;
        private float totalSeconds;
        private bool IsFixedPlayerQuality;
        /// <summary>
        /// Last state parsed by CheckPlayerStatus; IsPlaying reads it without refreshing.
        /// </summary>
        private YoutubeVideoStatus status;
        /// <summary>
        /// Index in the cued playlist that the polling timer plays once the player is ready.
        /// </summary>
        private int currentPosition;
        private List<Item> playlist;
        private System.Timers.Timer timerLoadYoutubeVideo;
        private string cueArray;
        private bool isLoaded;

        private Activity activity;

        private StringCallback durationCallback;
        private StringCallback currentTimeCallback;
        private StringCallback statusCallback;
        private StringCallback videoUrlCallback;

        /// <summary>
        /// Set by Stop and cleared by LoadPlayList; the polling timer checks it on each tick.
        /// </summary>
        private bool isStoped;

        public static YoutubeVideoMoodsControler Instance { get { return instance; } }

        public YoutubeVideoMoodsControler(Activity activity)
        {
            this.activity = activity;
            isLoaded = false;
        }

        public WebView GetWebView()
        {
            return player;
        }

        public void SetWebView(WebView webView)
        {
            player = webView;
            // Fresh callbacks drop any results from a previous WebView.
            durationCallback = new StringCallback();
            currentTimeCallback = new StringCallback();
            statusCallback = new StringCallback();
            videoUrlCallback = new StringCallback();

            string url = string.Format(htmlUri, "");
            player.LoadUrl(url);

            //Web View Config
            player.SetBackgroundColor(Color.Transparent);
            // JavaScript is required for every EvaluateJavascript call here, and turning off the
            // user-gesture rule lets playVideoAt start playback without a tap.
            player.Settings.JavaScriptEnabled = true;
            player.Settings.MediaPlaybackRequiresUserGesture = false;
            player.Settings.LoadWithOverviewMode = true;
            player.Settings.UseWideViewPort = true;
            player.Settings.BuiltInZoomControls = false;
            player.Settings.DomStorageEnabled = true;
            player.SetWebChromeClient(new WebChromeClient());
            player.Focusable = true;
            player.Clickable = false;

            isLoaded = false;
        }

        public void LoadUrl(string urlID)
        {
            string url = string.Format(htmlUri, urlID);
            player.LoadUrl(url);
            IsFixedPlayerQuality = false;
        }

        public async Task LoadPlayList(List<Item> items, int currentPosition)
        {
            isStoped = false;
            playlist = new List<Item>();
            this.currentPosition = currentPosition;
            // Copies the list so later changes to the caller's list do not alter what was cued;
            // the items themselves are shared.
            for (int i = 0; i < items.Count; i++)
            {
                playlist.Add(items[i]);
            }
            string[] arr = new string[playlist.Count];
            for (int i = 0; i < playlist.Count; i++)
            {
                arr[i] = playlist[i].Id.VideoId;
            }

            cueArray = ConvertStringArrayToString(arr);

            await System.Threading.Tasks.Task.Delay(1000);

            DroidApplication.currentActiviy.RunOnUiThread(() =>
            {
                // Example: ids a and b become player.cuePlaylist(["a","b"]).
                player.EvaluateJavascript("player.cuePlaylist([" + cueArray + "])", null);
            });

            // The timer is created once and restarted for later playlists; removing the handler
            // before adding it keeps a single subscription.
            if (timerLoadYoutubeVideo == null)
            {
                timerLoadYoutubeVideo = new System.Timers.Timer(100);
                timerLoadYoutubeVideo.Enabled = true;
                timerLoadYoutubeVideo.Elapsed -= new ElapsedEventHandler(PlayerTimerHandleElapsed);
                timerLoadYoutubeVideo.Elapsed += new ElapsedEventHandler(PlayerTimerHandleElapsed);
                timerLoadYoutubeVideo.Start();
            }
            else
            {
                timerLoadYoutubeVideo.Start();
            }

            // Cleared so GetTotalSeconds falls back to 0, not the previous playlist's duration,
            // until a new value is parsed.
            totalSeconds = 0;
        }

        /// <summary>
        /// Runs on a timer thread every 100 ms. It posts a getVideoUrl evaluation to the WebView
        /// and checks the result stored by an earlier one. Once that result is non-blank,
        /// playVideoAt is sent on the UI thread after 100 ms and polling stops.
        /// </summary>
        private void PlayerTimerHandleElapsed(object sender, ElapsedEventArgs e)
        {
            // Stops further ticks, but this tick still runs the rest of the body.
            if (isStoped)
            {
                timerLoadYoutubeVideo.Stop();
            }
            player.Post(GetVideoUrl);
            string codigoVideo = videoUrlCallback.result;
            if (!string.IsNullOrWhiteSpace(codigoVideo) && codigoVideo != null)
            {
                DroidApplication.currentActiviy.RunOnUiThread(async () =>
                {
                    await System.Threading.Tasks.Task.Delay(100);
                    player.EvaluateJavascript("player.playVideoAt('" + currentPosition.ToString() + "')", null);
                   
                });
                timerLoadYoutubeVideo.Stop();
            }
        }

        /// <summary>
        /// Same readiness check as the timer handler. It returns false when polling should end
        /// (stopped, or a video URL is known and playback was requested) and true to try again.
        /// </summary>
        private bool EndTimerCallback()
        {
            if (isStoped)
                return false;
            else
            {
                player.Post(GetVideoUrl);

                string codigoVideo = videoUrlCallback.result;
                if (!string.IsNullOrWhiteSpace(codigoVideo) && codigoVideo != null)
                {
                    DroidApplication.currentActiviy.RunOnUiThread(() =>
                    {
                        player.EvaluateJavascript("player.playVideoAt('" + currentPosition.ToString() + "')", null);
                    });
                    return false;
                }
                else
                    return true;
            }
        }

        public void NextVideo()
        {
            DroidApplication.currentActiviy.RunOnUiThread(() =>
            {
                player.EvaluateJavascript("player.nextVideo()", null);
            });
        }

        public void PreviousVideo()
        {
            DroidApplication.currentActiviy.RunOnUiThread(() =>
            {
                player.EvaluateJavascript("player.previousVideo()", null);
            });
        }

        public void LoadVideoByPosition(int position)
        {
            DroidApplication.currentActiviy.RunOnUiThread(() =>
            {
                player.EvaluateJavascript("player.playVideoAt('" + position.ToString() + "')", null);
            });
        }

        /// <summary>
        /// Reloads the page when the status, refreshed just before, is Unstarted.
        /// </summary>
        public void CheckVideoStatus()
        {
            CheckPlayerStatus();
            if (status.Equals(YoutubeVideoStatus.Unstarted))
            {
                player.Reload();
            }
        }

        /// <summary>
        /// Quotes each id and joins them with commas, with no trailing comma. Example: ids a and b
        /// give "a","b"; an empty array gives an empty string.
        /// </summary>
        private static string ConvertStringArrayToString(string[] array)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            for (int i = 0; i < array.Length; i++)
            {
                builder.Append("\"" + array[i] + "\"");
                if (i + 1 != array.Length)
                {
                    builder.Append(',');
                }
            }
            return builder.ToString();
        }

        public bool IsPlaying()
        {
            return status == YoutubeVideoStatus.Playing;
        }

        /// <summary>
        /// Unlike IsPlaying, refreshes the status first.
        /// </summary>
        public bool IsPaused()
        {
            CheckPlayerStatus();
            return status == YoutubeVideoStatus.Paused;
        }

        public void Play()
        {
            DroidApplication.currentActiviy.RunOnUiThread(() =>
            {
                player.EvaluateJavascript("player.playVideo()", null);
            });
        }

        public void Pause()
        {
            DroidApplication.currentActiviy.RunOnUiThread(() => 
            {
                player.EvaluateJavascript("player.pauseVideo()", null);
            });
        }

        /// <summary>
        /// Loads the page with no id and marks the controller stopped so the playlist polling ends;
        /// CheckPlayerStatus calls this when the player reports Ended.
        /// </summary>
        public void Stop()
        {
            string url = string.Format(htmlUri, "");
            player.LoadUrl(url);
            isStoped = true;
        }

        public void Seek(uint seconds)
        {
            string adaptedMethod = string.Format("player.seekTo({0})", seconds);
            DroidApplication.currentActiviy.RunOnUiThread(() =>
            {
                player.EvaluateJavascript(adaptedMethod, null);
            });
        }

        /// <summary>
        /// Docks the WebView on the activity content: full width (-1 is match parent) and a third
        /// of DeviceWidth high, placed at Y = DeviceWidth - DeviceWidth / 3. Example: DeviceWidth
        /// 1080 gives height 360 at Y 720, so the strip ends at 1080.
        /// </summary>
        public void AddVideoPlayer(View view)
        {
            player.SetY(GeneralOperation.DeviceWidth- GeneralOperation.DeviceWidth/3);
            player.LayoutParameters.Width = GeneralOperation.DeviceHeight;
            player.RequestLayout();
            activity.AddContentView(player, new LinearLayout.LayoutParams(-1, GeneralOperation.DeviceWidth/3));
        }

        /// <summary>
        /// Keeps the last known duration; the invariant culture makes "212.5" parse with '.' as the
        /// decimal point whatever the device locale.
        /// </summary>
        public float GetTotalSeconds()
        {
            player.Post(GetTotalSecondsJavascript);
            string duration = durationCallback.result;
            if (!string.IsNullOrWhiteSpace(duration) && duration != null)
            {
                totalSeconds = float.Parse(duration, System.Globalization.CultureInfo.InvariantCulture);
            }
            return totalSeconds;
        }

        /// <summary>
        /// Returns previousTime unchanged when no time has arrived yet, so it starts at 0.
        /// </summary>
        public float GetCurrentTime()
        {
            player.Post(GetCurrentTimeJavascript);
            string currentTime = currentTimeCallback.result;
            if (!string.IsNullOrEmpty(currentTime))
            {
                previousTime = LimitCurrentTime(currentTime);
            }
            return previousTime;
        }

        public float GetPreviousTime()
        {
            return previousTime;
        }

        public void SetFullScreen()
        {
        }

        public void MinimizeVideo()
        {
        }

        private void GetCurrentTimeJavascript()
        {
            player.EvaluateJavascript("player.getCurrentTime()", currentTimeCallback);
        }

        private void GetTotalSecondsJavascript()
        {
            player.EvaluateJavascript("player.getDuration()", durationCallback);
        }

        private void GetVideoUrl()
        {
            player.EvaluateJavascript("player.getVideoUrl()", videoUrlCallback);
        }

        private void GetStatusJavascript()
        {
            player.EvaluateJavascript("player.getPlayerState()", statusCallback);
        }

        /// <summary>
        /// Strings longer than 5 characters are cut at the last '.', dropping the fraction; shorter
        /// ones are parsed as they are. Examples: "12.3456" gives 12, "12.5" gives 12.5, and
        /// anything unparsable gives 0.
        /// </summary>
        private float LimitCurrentTime(string currentTime)
        {
            string limitedMilliseconds;
            if (currentTime.Length > 5)
            {
                int position = currentTime.LastIndexOf(".");
                limitedMilliseconds = currentTime.Substring(0, position);
            }
            else
                limitedMilliseconds = currentTime;

            float adaptedMilliseconds = 0;
            if (float.TryParse(limitedMilliseconds, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out adaptedMilliseconds))
                return adaptedMilliseconds;
            else
                return 0;
        }

        /// <summary>
        /// Refreshes status from the number stored by the last getPlayerState result, cast straight
        /// to YoutubeVideoStatus.
        /// </summary>
        private void CheckPlayerStatus()
        {
            player.Post(GetStatusJavascript);
            string playerStatus = statusCallback.result;
            if (!string.IsNullOrWhiteSpace(playerStatus))
            {
                status = (YoutubeVideoStatus)int.Parse(playerStatus);

                // PLAYING
                if (status == YoutubeVideoStatus.Playing)
                {
                    unestartedVideoCounter = 0;
                }
                // UNESTARTED
                else if (status == YoutubeVideoStatus.Unstarted)
                {
                    unestartedVideoCounter++;
                    if (unestartedVideoCounter > 3)
                    {
                        unestartedVideoCounter = 0;
                    }
                }
                // ENDED
                else if (status == YoutubeVideoStatus.Ended)
                {
                    // An ended video stops the controller, loading the empty page.
                    this.Stop();
                }

            }
        }

        /// <summary>
        /// After this, player is null and every other member of this instance that touches it
        /// throws. The playlist polling stops first.
        /// </summary>
        public void Dispose()
        {
            if (timerLoadYoutubeVideo != null)
                timerLoadYoutubeVideo.Stop();
            player.LoadUrl(string.Empty);
            player.Dispose();
            player = null;
        }
    }
}
