// Stand-in for Android's views, widgets, graphics and WebView: the inflater builds them from the
// app's layout files; nothing is drawn, measured or animated.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Util;

namespace Android.Util
{
    /// <summary>
    /// LayoutInflater.Create makes each layout element into the class that Device.FindClass gives
    /// for its tag, passing the element as an XmlAttributes, and adds its child elements through
    /// ViewGroup.AddView. The View constructors read only id, visibility and layout_behavior from
    /// it. ScreenText and ScreenChildren then describe the resulting tree in place of drawing it.
    /// </summary>
    public interface IAttributeSet
    {
        string GetAttributeValue(string namespaceUri, string name);
    }

    internal class XmlAttributes : IAttributeSet
    {
        internal const string AndroidNs = "http://schemas.android.com/apk/res/android";
        internal const string AppNs = "http://schemas.android.com/apk/res-auto";
        private readonly XElement element;

        internal XmlAttributes(XElement element) { this.element = element; }

        public string GetAttributeValue(string namespaceUri, string name)
        {
            return (string)element.Attribute(XName.Get(name, namespaceUri));
        }
    }

    public class DisplayMetrics
    {
        /// <summary>
        /// Fixed values whatever the orientation; Display.GetSize turns to 1920 wide in landscape,
        /// but this width stays 1080.
        /// </summary>
        public float Density { get; } = 3f;
        public int WidthPixels { get; } = 1080;
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public int A, R, G, B;
        public static Color Black { get { return new Color { A = 255 }; } }
        public static Color Transparent { get { return new Color(); } }
    }

    public class Point
    {
        public int X, Y;
    }

    public class PointF
    {
        public float X, Y;
        public PointF() { }
        public PointF(float x, float y) { X = x; Y = y; }
        public void Set(PointF p) { Set(p.X, p.Y); }
        public void Set(float x, float y) { X = x; Y = y; }
    }

    public class Matrix
    {
        public const int MtransX = 2, MtransY = 5;
        public void SetScale(float sx, float sy) { }
        public bool PostScale(float sx, float sy, float px, float py) { return true; }
        public bool PostTranslate(float dx, float dy) { return true; }
        /// <summary>
        /// Leaves the array as given, so reading MtransX or MtransY gets whatever was already
        /// there; Android's Matrix writes all nine values.
        /// </summary>
        public void GetValues(float[] values) { }
    }

    /// <summary>
    /// An image as it came from its URL; nothing decodes it.
    /// </summary>
    public class Bitmap
    {
        internal Bitmap(string source, int length) { Source = source; Length = length; }
        internal string Source { get; }
        internal int Length { get; }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable
    {
        public int IntrinsicWidth { get; }
        public int IntrinsicHeight { get; }
    }
}

namespace Android.Views.Animations
{
    public static class AnimationUtils { }
}

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824, AtMost = -2147483648 }
    public enum MotionEventActions { Down = 0, Up = 1, Move = 2, PointerUp = 6 }

    public interface IViewParent
    {
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    public class Display
    {
        public void GetSize(Point outSize) { outSize.X = Device.Landscape ? 1920 : 1080; outSize.Y = Device.Landscape ? 1080 : 1920; }
    }

    public class MotionEvent
    {
        public MotionEventActions Action { get; set; }
        public float GetX() { return 0; }
        public float GetY() { return 0; }
    }

    public class ScaleGestureDetector
    {
        public ScaleGestureDetector(Context context, IOnScaleGestureListener listener) { }
        public float ScaleFactor { get { return 1f; } }
        public float FocusX { get { return 0; } }
        public float FocusY { get { return 0; } }
        /// <summary>
        /// The detector ignores every event and never calls its listener, and its scale stays at 1,
        /// so no pinch is ever seen.
        /// </summary>
        public bool OnTouchEvent(MotionEvent e) { return false; }

        public interface IOnScaleGestureListener { }

        public class SimpleOnScaleGestureListener : Java.Lang.Object, IOnScaleGestureListener
        {
            public virtual bool OnScaleBegin(ScaleGestureDetector detector) { return true; }
            public virtual bool OnScale(ScaleGestureDetector detector) { return false; }
        }
    }

    public interface IMenuItemOnMenuItemClickListener
    {
        bool OnMenuItemClick(IMenuItem item);
    }

    public interface IMenu
    {
        IMenuItem GetItem(int index);
    }

    public interface ISubMenu : IMenu { }

    public interface IMenuItem
    {
        ISubMenu SubMenu { get; }
        IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener);
    }

    /// <summary>
    /// A menu read from the app's menu file.
    /// </summary>
    internal class Menu : ISubMenu
    {
        internal readonly List<Item> items = new List<Item>();

        internal Menu(XElement menu, Android.Content.Res.Resources resources)
        {
            foreach (var e in menu.Elements("item"))
                items.Add(new Item
                {
                    Title = resources.Text(new XmlAttributes(e).GetAttributeValue(XmlAttributes.AndroidNs, "title")),
                    SubMenu = e.Element("menu") == null ? null : new Menu(e.Element("menu"), resources)
                });
        }

        public IMenuItem GetItem(int index) { return items[index]; }

        internal class Item : IMenuItem
        {
            internal string Title;
            internal IMenuItemOnMenuItemClickListener listener;
            public ISubMenu SubMenu { get; set; }

            public IMenuItem SetOnMenuItemClickListener(IMenuItemOnMenuItemClickListener menuItemClickListener)
            {
                listener = menuItemClickListener;
                return this;
            }
        }
    }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
            var id = attrs?.GetAttributeValue(XmlAttributes.AndroidNs, "id");
            if (id != null)
                Id = Resources.Reference(id);
            // Only "gone" is read; "invisible" leaves the view Visible, where Android makes it
            // Invisible.
            if (attrs?.GetAttributeValue(XmlAttributes.AndroidNs, "visibility") == "gone")
                Visibility = ViewStates.Gone;
            var behavior = attrs?.GetAttributeValue(XmlAttributes.AppNs, "layout_behavior");
            if (behavior != null)
                LayoutParameters = new CoordinatorLayout.LayoutParams(-1, -2) { Behavior = Activator.CreateInstance(Device.FindClass(behavior), context, attrs) };
        }

        public View(Context context, IAttributeSet attrs, int defStyle) : this(context, attrs) { }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) { }

        public int Id { get; set; }
        public Context Context { get; }
        public Android.Content.Res.Resources Resources { get { return Application.Context.Resources; } }
        public ViewStates Visibility { get; set; }
        public IViewParent Parent { get; internal set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.LayoutParams(-1, -2);
        public bool Focusable { get; set; }
        public bool Clickable { get; set; }
        public bool NestedScrollingEnabled { get; set; }
        /// <summary>
        /// Nothing is laid out, so these positions are always 0.
        /// </summary>
        public int Width { get { return 0; } }
        public int Left { get { return 0; } }
        public int Right { get { return 0; } }
        public int MeasuredWidth { get; private set; }

        public event EventHandler Click;

        public virtual bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public bool HasOnClickListeners { get { return Click != null; } }

        public bool Post(Action action)
        {
            Looper.MainLooper.Post(action);
            return true;
        }

        public virtual View FindViewById(int id) { return Id == id ? this : null; }
        public T FindViewById<T>(int id) where T : View { return (T)FindViewById(id); }

        public void SetY(float y) { }
        public void RequestLayout() { }
        public void Invalidate() { }
        public void SetBackgroundColor(Color color) { }
        /// <summary>
        /// The listener is dropped and never called; Android sends it the view's touch events.
        /// </summary>
        public void SetOnTouchListener(IOnTouchListener l) { }
        public virtual bool OnTouchEvent(MotionEvent e) { return false; }
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) { }
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { MeasuredWidth = measuredWidth; }

        /// <summary>
        /// What the screen shows of this view itself, and which of its children are shown.
        /// </summary>
        internal virtual string ScreenText() { return null; }
        internal virtual IEnumerable<View> ScreenChildren() { return Enumerable.Empty<View>(); }

        internal string IdName { get { return Id == 0 ? null : Resources.GetResourceEntryName(Id); } }

        public interface IOnTouchListener
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public static class MeasureSpec
        {
            public static MeasureSpecMode GetMode(int measureSpec) { return (MeasureSpecMode)(measureSpec & unchecked((int)0xC0000000)); }
            public static int GetSize(int measureSpec) { return measureSpec & 0x3FFFFFFF; }
        }
    }

    public class ViewGroup : View, IViewParent
    {
        private readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ChildCount { get { return children.Count; } }
        public View GetChildAt(int index) { return children[index]; }

        /// <summary>
        /// A child that already has a parent is added anyway and stays in its old parent's list
        /// too; Android throws in that case.
        /// </summary>
        public virtual void AddView(View child)
        {
            children.Add(child);
            child.Parent = this;
        }

        public void RemoveView(View child)
        {
            children.Remove(child);
            child.Parent = null;
        }

        public void RemoveAllViews()
        {
            foreach (var child in children.ToList())
                RemoveView(child);
        }

        public override View FindViewById(int id)
        {
            return base.FindViewById(id) ?? children.Select(c => c.FindViewById(id)).FirstOrDefault(v => v != null);
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) { return false; }
        public void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { }

        internal override IEnumerable<View> ScreenChildren() { return children; }

        public class LayoutParams
        {
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    public class LayoutInflater
    {
        private readonly Context context;

        private LayoutInflater(Context context) { this.context = context; }

        public static LayoutInflater From(Context context) { return new LayoutInflater(context); }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Create(Device.ReadResource("layout", Application.Context.Resources.GetResourceEntryName(resource)));
            if (root == null || !attachToRoot)
                return view;
            root.AddView(view);
            return root;
        }

        private View Create(XElement element)
        {
            var view = (View)Activator.CreateInstance(Device.FindClass(element.Name.LocalName), context, new XmlAttributes(element));
            foreach (var child in element.Elements())
                ((ViewGroup)view).AddView(Create(child));
            return view;
        }
    }
}

namespace Android.Widget
{
    using Android.Views;

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Text = Resources.Text(attrs.GetAttributeValue(XmlAttributes.AndroidNs, "text"));
        }

        public string Text { get; set; }

        internal override string ScreenText() { return string.IsNullOrEmpty(Text) ? null : Text; }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }

        internal override string ScreenText() { return "[" + Text + "]"; }
    }

    public class ImageView : View
    {
        private Bitmap bitmap;

        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Always null, even after SetImageBitmap, unlike ImageView, which gives the drawable it
        /// shows.
        /// </summary>
        public Drawable Drawable { get { return null; } }
        public Matrix ImageMatrix { get; set; }

        public void SetImageBitmap(Bitmap bm) { bitmap = bm; }
        public void SetScaleType(ScaleType scaleType) { }

        internal override string ScreenText()
        {
            return bitmap != null ? "<imagen " + bitmap.Source + ", " + bitmap.Length + " bytes>" : "<" + (IdName ?? "imagen") + ">";
        }

        public sealed class ScaleType
        {
            public static readonly ScaleType Matrix = new ScaleType();
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class SeekBar : View
    {
        public SeekBar(Context context) : base(context) { }
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Android.Webkit
{
    using Android.Views;

    public interface IValueCallback
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public class WebChromeClient : Java.Lang.Object { }

    public class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }
        public bool MediaPlaybackRequiresUserGesture { get; set; }
        public bool LoadWithOverviewMode { get; set; }
        public bool UseWideViewPort { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool DomStorageEnabled { get; set; }
    }

    /// <summary>
    /// Keeps the page that it was asked to load and the scripts that it was given; no page runs,
    /// so no script calls back.
    /// </summary>
    public class WebView : View
    {
        private readonly List<string> scripts = new List<string>();

        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public string Url { get; private set; }
        public WebSettings Settings { get; } = new WebSettings();

        public void LoadUrl(string url)
        {
            Url = url;
            scripts.Clear();
        }

        public void EvaluateJavascript(string script, IValueCallback resultCallback) { scripts.Add(script); }
        /// <summary>
        /// Does nothing here, so the URL and the kept scripts stay as they were.
        /// </summary>
        public void Reload() { }
        public void SetWebChromeClient(WebChromeClient client) { }

        internal override string ScreenText()
        {
            return "<web " + Url + (scripts.Count > 0 ? ", scripts: " + string.Join("; ", scripts) : "") + ">";
        }
    }
}
