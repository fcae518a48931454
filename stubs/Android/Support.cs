// Stand-in for the Android support libraries (v4, v7, design): fragments and their back stack,
// the pager and its tabs, the drawer, the toolbar and RecyclerView.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    /// <summary>
    /// FragmentManager.Attach sets each fragment's Activity, FragmentManager and View and is the
    /// one path by which fragments get on screen, used both by FragmentTransaction.Commit and by
    /// FragmentPagerAdapter.InstantiateItem. It calls only OnCreate, OnCreateView and
    /// OnViewCreated, in that order, with a null bundle, where the support library would also call
    /// OnAttach, OnStart and OnResume. PopBackStack calls only OnDestroyView and OnDestroy.
    /// </summary>
    public class Fragment : Java.Lang.Object
    {
        private FragmentManager childFragmentManager;

        public FragmentActivity Activity { get; internal set; }
        public FragmentManager FragmentManager { get; internal set; }
        public View View { get; internal set; }
        public FragmentManager ChildFragmentManager { get { return childFragmentManager ?? (childFragmentManager = new FragmentManager(Activity, this)); } }

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) { return null; }
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
    }

    /// <summary>
    /// Adds fragments into containers of its activity (or of its parent fragment) and keeps the
    /// back stack. A transaction runs when it is committed.
    /// </summary>
    public class FragmentManager
    {
        private readonly FragmentActivity activity;
        private readonly Fragment parent;
        private readonly List<Fragment> fragments = new List<Fragment>();
        private readonly Stack<List<Fragment>> backStack = new Stack<List<Fragment>>();

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            this.activity = activity;
            this.parent = parent;
        }

        public IList<Fragment> Fragments { get { return fragments.AsReadOnly(); } }
        public int BackStackEntryCount { get { return backStack.Count; } }

        public FragmentTransaction BeginTransaction() { return new FragmentTransaction(this); }
        /// <summary>
        /// Commit has already run everything, so nothing is ever pending and this always gives
        /// false; in the support library it runs the queued transactions and gives true when any
        /// ran.
        /// </summary>
        public bool ExecutePendingTransactions() { return false; }

        /// <summary>
        /// Removal happens at once and only undoes adds, last added first; the support library pops
        /// asynchronously and also reverses removes and replaces.
        /// </summary>
        public void PopBackStack()
        {
            if (backStack.Count > 0)
                foreach (var fragment in Enumerable.Reverse(backStack.Pop()))
                    Remove(fragment);
        }

        internal void Commit(List<(int container, Fragment fragment)> added, bool addToBackStack)
        {
            foreach (var (container, fragment) in added)
                Attach(fragment, (ViewGroup)(parent != null ? parent.View.FindViewById(container) : activity.FindViewById(container)));
            if (addToBackStack)
                backStack.Push(added.Select(a => a.fragment).ToList());
        }

        internal void Attach(Fragment fragment, ViewGroup container)
        {
            fragment.Activity = activity;
            fragment.FragmentManager = this;
            fragment.OnCreate(null);
            fragment.View = fragment.OnCreateView(LayoutInflater.From(activity), container, null);
            if (fragment.View != null)
                container.AddView(fragment.View);
            fragments.Add(fragment);
            fragment.OnViewCreated(fragment.View, null);
        }

        private void Remove(Fragment fragment)
        {
            fragment.OnDestroyView();
            (fragment.View?.Parent as ViewGroup)?.RemoveView(fragment.View);
            fragment.OnDestroy();
            fragments.Remove(fragment);
        }
    }

    public class FragmentTransaction
    {
        private readonly FragmentManager manager;
        private readonly List<(int, Fragment)> added = new List<(int, Fragment)>();
        private bool addToBackStack;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        /// <summary>
        /// The animations are ignored, since nothing is drawn.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) { return this; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment)
        {
            added.Add((containerViewId, fragment));
            return this;
        }

        public FragmentTransaction AddToBackStack(string name)
        {
            addToBackStack = true;
            return this;
        }

        /// <summary>
        /// Nothing stops a second Commit, which would attach the same fragments again; the support
        /// library throws when a transaction is committed twice.
        /// </summary>
        public int Commit()
        {
            manager.Commit(added, addToBackStack);
            // Always 0 here; the support library gives the back stack entry's identifier, or a
            // negative number when the transaction is not added to the back stack.
            return 0;
        }
    }

    public abstract class FragmentPagerAdapter : PagerAdapter
    {
        private readonly FragmentManager manager;

        public FragmentPagerAdapter(FragmentManager fm) { manager = fm; }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var fragment = GetItem(position);
            manager.Attach(fragment, container);
            return fragment;
        }
    }

    public class FragmentActivity : Activity
    {
        private FragmentManager supportFragmentManager;

        public FragmentManager SupportFragmentManager { get { return supportFragmentManager ?? (supportFragmentManager = new FragmentManager(this, null)); } }

        public override void OnBackPressed()
        {
            if (SupportFragmentManager.BackStackEntryCount > 0)
                SupportFragmentManager.PopBackStack();
            else
                base.OnBackPressed();
        }
    }
}

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) { return null; }
        public abstract Java.Lang.Object InstantiateItem(ViewGroup container, int position);
    }

    /// <summary>
    /// Makes every page when its adapter is set, and shows the current one.
    /// </summary>
    public class ViewPager : ViewGroup
    {
        private readonly List<IOnPageChangeListener> listeners = new List<IOnPageChangeListener>();
        private PagerAdapter adapter;

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// Only stored; every page is still made when the adapter is set, where ViewPager keeps
        /// just this many pages on each side of the current one.
        /// </summary>
        public int OffscreenPageLimit { get; set; }
        public int CurrentItem { get; private set; }

        public PagerAdapter Adapter
        {
            get { return adapter; }
            set
            {
                adapter = value;
                for (int i = 0; i < adapter.Count; i++)
                    adapter.InstantiateItem(this, i);
            }
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) { listeners.Add(listener); }

        /// <summary>
        /// Only OnPageSelected is sent, and the item is not clamped to the adapter's range.
        /// ViewPager clamps the item and also reports scrolling to its listeners.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (item == CurrentItem)
                return;
            CurrentItem = item;
            foreach (var listener in listeners)
                listener.OnPageSelected(item);
        }

        internal override IEnumerable<Android.Views.View> ScreenChildren() { return base.ScreenChildren().Skip(CurrentItem).Take(1); }

        public interface IOnPageChangeListener
        {
            void OnPageScrollStateChanged(int state);
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageSelected(int position);
        }
    }
}

namespace Android.Support.V4.Widget
{
    using View = Android.Views.View;

    public class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public DrawerLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        /// <summary>
        /// The listener is dropped and never called, since the drawer never opens here.
        /// </summary>
        public void AddDrawerListener(IDrawerListener listener) { }

        /// <summary>
        /// The drawer stays closed: the content is what shows.
        /// </summary>
        internal override IEnumerable<View> ScreenChildren() { return base.ScreenChildren().Take(1); }

        public interface IDrawerListener { }
    }
}

namespace Android.Support.V7.App
{
    public class AppCompatActivity : FragmentActivity { }

    public class ActionBarDrawerToggle : Java.Lang.Object, Android.Support.V4.Widget.DrawerLayout.IDrawerListener
    {
        public ActionBarDrawerToggle(Activity activity, Android.Support.V4.Widget.DrawerLayout drawerLayout, Android.Support.V7.Widget.Toolbar toolbar, int openDrawerContentDescRes, int closeDrawerContentDescRes) { }
        /// <summary>
        /// Does nothing here; the library updates the toolbar's drawer indicator.
        /// </summary>
        public void SyncState() { }
    }
}

namespace Android.Support.V7.Widget
{
    using View = Android.Views.View;

    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public string Title { get; set; }

        public event EventHandler<NavigationClickEventArgs> NavigationClick;

        /// <summary>
        /// Tapping the toolbar taps its navigation button.
        /// </summary>
        public override bool PerformClick()
        {
            NavigationClick?.Invoke(this, new NavigationClickEventArgs());
            return NavigationClick != null;
        }

        internal override string ScreenText()
        {
            var text = (NavigationClick != null ? "<- " : "") + Title;
            return text == "" ? null : text;
        }

        public class NavigationClickEventArgs : EventArgs { }
    }

    /// <summary>
    /// Makes and binds a holder for every item of its adapter when the adapter is set.
    /// </summary>
    public class RecyclerView : ViewGroup
    {
        public const int ScrollStateIdle = 0;
        public const int ScrollStateDragging = 1;
        private LayoutManager layoutManager;
        private Adapter adapter;
        private readonly List<ViewHolder> holders = new List<ViewHolder>();

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        public void SetLayoutManager(LayoutManager layout) { layoutManager = layout; layout.recyclerView = this; }
        public LayoutManager GetLayoutManager() { return layoutManager; }

        public void SetAdapter(Adapter adapter)
        {
            RemoveAllViews();
            this.adapter = adapter;
            holders.Clear();
            for (int i = 0; i < adapter.ItemCount; i++)
            {
                var holder = adapter.OnCreateViewHolder(this, adapter.GetItemViewType(i));
                holder.Position = i;
                adapter.OnBindViewHolder(holder, i);
                AddView(holder.ItemView);
                holders.Add(holder);
            }
        }

        /// <summary>
        /// A swipe along the list: its items go off the screen and come back bound again, then it
        /// is flung and comes to rest.
        /// </summary>
        internal void Swipe(int velocity)
        {
            OnScrollStateChanged(ScrollStateDragging);
            foreach (var holder in holders)
                adapter.OnBindViewHolder(holder, holder.Position);
            bool horizontal = (layoutManager as LinearLayoutManager)?.orientation == LinearLayoutManager.Horizontal;
            Fling(horizontal ? velocity : 0, horizontal ? 0 : velocity);
            OnScrollStateChanged(ScrollStateIdle);
        }

        /// <summary>
        /// The listener is dropped, so it is never called, even by Swipe; RecyclerView calls its
        /// scroll listeners as it scrolls. SmoothScrollBy below likewise moves nothing.
        /// </summary>
        public void AddOnScrollListener(OnScrollListener listener) { }
        public void SmoothScrollBy(int dx, int dy) { }
        public virtual bool Fling(int velocityX, int velocityY) { return false; }
        public virtual void OnScrollStateChanged(int state) { }

        public abstract class Adapter : Java.Lang.Object
        {
            public abstract int ItemCount { get; }
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public virtual int GetItemViewType(int position) { return 0; }
            public virtual long GetItemId(int position) { return -1; }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView; }
            public View ItemView { get; }
            public int Position { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView recyclerView;
        }

        public abstract class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }
            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        internal readonly int orientation = Vertical;

        public LinearLayoutManager(Context context) { }
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { this.orientation = orientation; }

        // Every item counts as shown; an empty list has none (-1).
        public int FindFirstVisibleItemPosition() { return recyclerView.ChildCount > 0 ? 0 : -1; }
        public int FindLastVisibleItemPosition() { return recyclerView.ChildCount - 1; }
        public View FindViewByPosition(int position) { return position >= 0 && position < recyclerView.ChildCount ? recyclerView.GetChildAt(position) : null; }
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        /// <summary>
        /// The span count is dropped, so the grid acts as a single vertical list here.
        /// </summary>
        public GridLayoutManager(Context context, int spanCount) : base(context) { }
    }
}

namespace Android.Support.Design.Widget
{
    using View = Android.Views.View;

    using Android.Support.V4.View;

    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public object Behavior { get; set; }
        }
    }

    public class AppBarLayout : LinearLayout
    {
        public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public class Behavior : Java.Lang.Object
        {
            public Behavior(Context context, IAttributeSet attrs) { }

            public virtual bool OnNestedFling(CoordinatorLayout coordinatorLayout, AppBarLayout child, View target, float velocityX, float velocityY, bool consumed) { return false; }

            public abstract class DragCallback : Java.Lang.Object
            {
                public abstract bool CanDrag(AppBarLayout appBarLayout);
            }
        }
    }

    public class TabLayout : ViewGroup
    {
        private ViewPager viewPager;

        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public int TabCount { get { return viewPager?.Adapter.Count ?? 0; } }

        public void SetupWithViewPager(ViewPager viewPager) { this.viewPager = viewPager; }

        /// <summary>
        /// A new Tab is made on each call, and any index is accepted; TabLayout gives its own Tab
        /// objects, or null for an index out of range.
        /// </summary>
        public Tab GetTabAt(int index) { return new Tab(viewPager, index); }

        internal override string ScreenText()
        {
            return string.Join("  ", Enumerable.Range(0, TabCount).Select(i => i == viewPager.CurrentItem ? "[" + GetTabAt(i).Text + "]" : GetTabAt(i).Text));
        }

        public class Tab
        {
            private readonly ViewPager viewPager;
            private readonly int position;

            internal Tab(ViewPager viewPager, int position)
            {
                this.viewPager = viewPager;
                this.position = position;
            }

            public string Text { get { return viewPager.Adapter.GetPageTitleFormatted(position).ToString(); } }

            public void Select() { viewPager.SetCurrentItem(position, true); }
        }
    }

    /// <summary>
    /// The drawer's menu, read from the file that app:menu names.
    /// </summary>
    public class NavigationView : FrameLayout
    {
        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var menu = attrs.GetAttributeValue(XmlAttributes.AppNs, "menu");
            Menu = new Menu(Device.ReadResource("menu", Resources.GetResourceEntryName(Resources.Reference(menu))), Resources);
        }

        public IMenu Menu { get; }
    }
}
