// The launcher: the device's part. It starts the app's Application and launcher activity as
// Android does, points the feeds at the content server, and takes what a user does on the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using GalveVio.Models.Server;

namespace Launcher
{
    public class Phone
    {
        private static readonly TimeSpan Limit = TimeSpan.FromSeconds(60);
        private int shownRequests;

        public Activity Activity { get; private set; }

        /// <summary>
        /// server is the content server's address; link is the shared link's data that Branch hands
        /// the app; data is the folder that keeps the app's files between starts; landscape is how the
        /// device is held.
        /// </summary>
        public static Phone Start(string server, Dictionary<string, object> link = null, string data = null, bool landscape = false)
        {
            server = server.TrimEnd('/');
            BoxeoOperations.Noticias = server + "/s/feed01/noticias.json";
            BoxeoOperations.Videos = server + "/s/feed02/Videos-Todos.json";
            BoxeoOperations.Ranking = server + "/s/feed03/ranking.json";
            BoxeoOperations.Veladas = server + "/s/feed04/veladas.json";

            var app = Assembly.Load("GalveVio.Droid");
            Device.App = app;
            Device.LinkData = link ?? new Dictionary<string, object>();
            Device.Landscape = landscape;
            if (data != null)
                Device.DataDirectory = data;
            lock (Device.Requests) Device.Requests.Clear();
            Looper.Prepare();

            var application = app.GetTypes().Single(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
            var main = app.GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var phone = new Phone();
            phone.Do(() =>
            {
                ((Application)Activator.CreateInstance(application, IntPtr.Zero, JniHandleOwnership.DoNotTransfer)).OnCreate();
                phone.Activity = (Activity)Activator.CreateInstance(main);
                phone.Activity.Create();
                phone.Activity.Resume();
            });
            return phone;
        }

        /// <summary>
        /// Runs what the user did on the main thread, then until what it started has finished.
        /// </summary>
        private void Do(Action action)
        {
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(Looper.MainLooper);
            try
            {
                action();
                if (!Looper.MainLooper.RunUntilIdle(Limit))
                    throw new TimeoutException("the app was still busy after " + Limit);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>
        /// Taps the n-th shown view whose id is named so or that shows that text; the touch goes up
        /// to the first view that handles clicks.
        /// </summary>
        public void Tap(string target, int n = 1)
        {
            var shown = Shown(Top()).ToList();
            var matches = shown.Where(v => v.IdName == target || (v as TextView)?.Text == target).ToList();
            if (matches.Count == 0)
                matches = shown.Where(v => (v as TextView)?.Text?.IndexOf(target, StringComparison.OrdinalIgnoreCase) >= 0).ToList();
            if (matches.Count < n)
                throw new ArgumentException("nothing shown is called \"" + target + "\"" + (n > 1 ? " " + n + " times" : ""));
            Do(() =>
            {
                for (View view = matches[n - 1]; view != null && !view.PerformClick(); view = view.Parent as View) { }
            });
        }

        /// <summary>
        /// Swipes the n-th shown list whose id is named so.
        /// </summary>
        public void Swipe(string list, int n = 1)
        {
            var lists = Shown(Top()).OfType<Android.Support.V7.Widget.RecyclerView>().Where(v => v.IdName == list).ToList();
            if (lists.Count < n)
                throw new ArgumentException("no list " + list + (n > 1 ? " " + n : ""));
            Do(() => lists[n - 1].Swipe(-3000));
        }

        public void Tab(string tab)
        {
            var tabs = Shown(Activity.content).OfType<TabLayout>().Single();
            var index = Enumerable.Range(0, tabs.TabCount).FirstOrDefault(i => tabs.GetTabAt(i).Text.Equals(tab, StringComparison.OrdinalIgnoreCase) || (i + 1).ToString() == tab, -1);
            if (index < 0)
                throw new ArgumentException("no tab " + tab);
            Do(tabs.GetTabAt(index).Select);
        }

        public void Back()
        {
            Do(Activity.OnBackPressed);
        }

        /// <summary>
        /// Chooses the drawer menu's entry with that title.
        /// </summary>
        public void Menu(string title)
        {
            var item = MenuItems().FirstOrDefault(i => i.Title.Equals(title, StringComparison.OrdinalIgnoreCase))
                ?? throw new ArgumentException("no menu entry " + title);
            Do(() => item.listener?.OnMenuItemClick(item));
        }

        public void Quit()
        {
            Do(() =>
            {
                Activity.Pause();
                Activity.Destroy();
            });
        }

        public IEnumerable<string> MenuEntries()
        {
            return MenuItems().Select(i => i.Title);
        }

        private IEnumerable<Android.Views.Menu.Item> MenuItems()
        {
            return Items((Android.Views.Menu)All(Activity.content).OfType<NavigationView>().Single().Menu);
        }

        /// <summary>
        /// What the app asked of the outside services since the last call.
        /// </summary>
        public List<string> Requests()
        {
            lock (Device.Requests)
            {
                var list = Device.Requests.Skip(shownRequests).ToList();
                shownRequests = Device.Requests.Count;
                return list;
            }
        }

        /// <summary>
        /// The screen added on top of the pages, or else the toolbar, the tabs and the current page.
        /// </summary>
        public string Screen()
        {
            var top = TopFragment();
            var text = new StringBuilder("== " + Activity.GetType().GetCustomAttribute<ActivityAttribute>().Label + (top != null ? " > " + top.GetType().Name : "") + " ==\n");
            Render(Top(), 0, text);
            return text.ToString();
        }

        private Fragment TopFragment()
        {
            return (Activity as FragmentActivity)?.SupportFragmentManager.Fragments.LastOrDefault(f => !(f.View?.Parent is ViewPager));
        }

        private View Top()
        {
            return TopFragment()?.View ?? Activity.content;
        }

        private static void Render(View view, int depth, StringBuilder text)
        {
            if (view.Visibility != ViewStates.Visible)
                return;
            var line = view.ScreenText();
            if (line != null)
                text.Append(new string(' ', depth * 2)).Append(line).Append('\n');
            foreach (var child in view.ScreenChildren())
            {
                if (view is Android.Support.V7.Widget.RecyclerView)
                    text.Append(new string(' ', depth * 2)).Append("-\n");
                Render(child, view is Android.Support.V7.Widget.RecyclerView ? depth + 1 : depth, text);
            }
        }

        private static IEnumerable<View> Shown(View view)
        {
            if (view.Visibility != ViewStates.Visible)
                return Enumerable.Empty<View>();
            return new[] { view }.Concat(view.ScreenChildren().SelectMany(Shown));
        }

        private static IEnumerable<View> All(View view)
        {
            var group = view as ViewGroup;
            return new[] { view }.Concat(group == null ? Enumerable.Empty<View>() : Enumerable.Range(0, group.ChildCount).SelectMany(i => All(group.GetChildAt(i))));
        }

        private static IEnumerable<Android.Views.Menu.Item> Items(Android.Views.Menu menu)
        {
            return menu.items.SelectMany(i => new[] { i }.Concat(i.SubMenu == null ? Enumerable.Empty<Android.Views.Menu.Item>() : Items((Android.Views.Menu)i.SubMenu)));
        }
    }
}
