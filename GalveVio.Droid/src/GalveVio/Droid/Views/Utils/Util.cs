using System;
using Android.Content;
using Android.Support.Design.Widget;
using Android.Content.Res;
using Android.Util;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Java.Lang;

namespace GalveVio.Droid.Views.Utils
{
    /// <summary>
    /// App bar behavior that halves vertical flings coming from a RecyclerView. It gives each
    /// RecyclerView one scroll listener, which replays the fling when that list scrolls back to the
    /// top.
    /// </summary>
    public class FlingBehavior : AppBarLayout.Behavior
    {

        private Dictionary<RecyclerView, RecyclerViewScrollListener> scrollListenerMap;

        public FlingBehavior(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            scrollListenerMap = new Dictionary<RecyclerView, RecyclerViewScrollListener>();
        }

        /// <summary>
        /// OnNestedFling
        /// </summary>
        /// <param name="coordinatorLayout"></param>
        /// <param name="child"></param>
        /// <param name="target"></param>
        /// <param name="velocityX"></param>
        /// <param name="velocityY"></param>
        /// <param name="consumed"></param>
        /// <returns></returns>
        public override bool OnNestedFling(CoordinatorLayout coordinatorLayout, AppBarLayout child, View target, float velocityX, float velocityY, bool consumed)
        {
            // This is an exact type check. Subclasses such as HorizontalRecyclerView do not match
            // and pass through with unchanged velocity.
            if (target.GetType() == typeof(RecyclerView))
            {
                RecyclerView recycleViewRef = (RecyclerView)target;
                // The map keeps a single listener per RecyclerView, so repeated flings never stack
                // listeners on the same list.
                if (!scrollListenerMap.ContainsKey(recycleViewRef))
                {
                    RecyclerViewScrollListener scrollListener = new RecyclerViewScrollListener(coordinatorLayout, child, this);
                    // We add it to the map
                    scrollListenerMap.Add(recycleViewRef, scrollListener);
                    // and to the target
                    recycleViewRef.AddOnScrollListener(scrollListener);
                }

                // And we mute values a bit, because fling method is really strong
                // otherwise it feels overpowering considering 'appBarLayout' normal scrolling
                velocityY /= 2;

                // The stored velocity is the halved one. It is what the listener replays later.
                scrollListenerMap[recycleViewRef].setVelocity(velocityY);
                // This replaces the incoming consumed value. It is true whenever the list sits
                // below its start, e.g. after scrolling 240 px down.
                consumed = (scrollListenerMap[recycleViewRef].getScrolledY() > 0);
            }
            return base.OnNestedFling(coordinatorLayout, child, target, velocityX, velocityY, consumed);
        }
    }

    /// <summary>
    /// OnScrollListener
    /// </summary>
    public class RecyclerViewScrollListener : RecyclerView.OnScrollListener
    {

        /// <summary>
        /// Running sum of every dy seen. A value of 0 or less means the list is at or above its
        /// starting position.
        /// </summary>
        private int scrolledY;
        private bool dragging;
        private float velocity;

        private CoordinatorLayout coordinatorLayoutRef;
        private AppBarLayout childRef;
        private FlingBehavior behaviorRef;

        /// <summary>
        /// This leaves all references null, so OnScrolled never replays a fling.
        /// </summary>
        public RecyclerViewScrollListener()
        {
        }

        /// <summary>
        /// RecyclerViewScrollListener.
        /// </summary>
        /// <param name="coordinatorLayout"></param>
        /// <param name="child"></param>
        /// <param name="barBehavior"></param>
        public RecyclerViewScrollListener(CoordinatorLayout coordinatorLayout, AppBarLayout child, FlingBehavior barBehavior)
        {
            coordinatorLayoutRef = coordinatorLayout;
            childRef = child;
            behaviorRef = barBehavior;
        }

        /// <summary>
        /// OnScrollStateChanged.
        /// </summary>
        /// <param name="recyclerView"></param>
        /// <param name="newState"></param>
        public override void OnScrollStateChanged(RecyclerView recyclerView, int newState)
        {
            // Only dragging is tracked. Settling and idle both count as not dragging, so a fling
            // that coasts to the top still triggers the replay.
            dragging = (newState == RecyclerView.ScrollStateDragging);
        }

        /// <summary>
        /// SetVelocity.
        /// </summary>
        /// <param name="velocity"></param>
        public void setVelocity(float velocity)
        {
            this.velocity = velocity;
        }

        /// <summary>
        /// GetScrolledY.
        /// </summary>
        /// <returns></returns>
        public int getScrolledY()
        {
            return scrolledY;
        }

        /// <summary>
        /// Scroll.
        /// </summary>
        /// <param name="recyclerView"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        public override void OnScrolled(RecyclerView recyclerView, int dx, int dy)
        {
            // We keep count of the already scrolled items
            scrolledY += dy;
            // And if we are scrolled at the top (0) and we are not dragging, 
            // we can safely call 'Behavior.onNestedFling(…)' because it's not from a manual scrolling. 
            // Otherwise this method is being called every time y has a 0 value
            // and we don't want collapse the AppBar every time is shown at scrolled pos 0
            if (scrolledY <= 0 && !dragging && (childRef != null) && (coordinatorLayoutRef != null) && (behaviorRef != null))
            {
                // This goes back through FlingBehavior.OnNestedFling, which halves the velocity
                // again and stores it. Each replay therefore shrinks it, e.g. 800, then 400, then
                // 200.
                behaviorRef.OnNestedFling(coordinatorLayoutRef, childRef, recyclerView, 0, velocity, false);
            }
        }
    }

    /// <summary>
    /// HoriznatalRecycleView
    /// </summary>
    public class HorizontalRecyclerView : RecyclerView
    {
        public HorizontalRecyclerView(Context context) : base(context) { }

        /// <summary>
        /// HoriznatalRecycleView.
        /// </summary>
        /// <param name="context"></param>
        public HorizontalRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// Constructor Horizontal RecyclerView.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="attrs"></param>
        /// <param name="defStyle"></param>
        public HorizontalRecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        /// <summary>
        /// Fling
        /// </summary>
        /// <param name="velocityX"></param>
        /// <param name="velocityY"></param>
        /// <returns></returns>
        public override bool Fling(int velocityX, int velocityY)
        {
            // This needs a LinearLayoutManager, because the cast throws for any other manager. With
            // no visible child there is nothing to snap, and the fling is left unhandled.
            LinearLayoutManager lmanager = (LinearLayoutManager)GetLayoutManager();
            //Get screen width  
            int screenWidth = this.Resources.DisplayMetrics.WidthPixels;
            //Get right most item view  
            int lastItem = lmanager.FindLastVisibleItemPosition();
            View lastItemView = lmanager.FindViewByPosition(lastItem);
            //Get lefttmost item view  
            int firstItem = lmanager.FindFirstVisibleItemPosition();
            View firstItemView = lmanager.FindViewByPosition(firstItem);
            if (lastItemView == null || firstItemView == null)
                return false;
            //Calculate space needed to make most right item center   
            int targetScrollPos1 = (screenWidth - lastItemView.Width) / 2;
            //Calculate space needed to make most left item center   
            int targetScrollPos2 = (screenWidth - firstItemView.Width) / 2 + firstItemView.Width;
            //Calculate distance between scroll end postion and right most item center   
            int distanceToMoveX1 = lastItemView.Left - targetScrollPos1;
            //Calculate distance between scroll end postion and left most item center   
            int distanceToMoveX2 = targetScrollPos2 - firstItemView.Right;
            //Compare distance   
            //If user slide slowly, just make them center   
            if (System.Math.Abs(velocityX) < 1000)
            { //left to right
                if (lastItemView.Left > (screenWidth / 2))
                    SmoothScrollBy(-distanceToMoveX2, 0);
                else if (firstItemView.Right < (screenWidth / 2))
                    SmoothScrollBy(distanceToMoveX1, 0);
                else if (velocityX > 0)
                    SmoothScrollBy(-distanceToMoveX2, 0);
                else
                    SmoothScrollBy(distanceToMoveX1, 0);
                // The base fling is never called, so after any fling only this snap scroll moves
                // the list.
                return true;
            }
            //If fling fast, add more item   
            if (velocityX > 0)
            {
                SmoothScrollBy(distanceToMoveX1, 0);
            }
            else
            {
                SmoothScrollBy(-distanceToMoveX2, 0);
            }
            return true;
        }

        /// <summary>
        /// OnScrollStateChange
        /// </summary>
        /// <param name="state"></param>
        public override void OnScrollStateChanged(int state)
        {
            base.OnScrollStateChanged(state);
            //When scroll end   
            if (state == RecyclerView.ScrollStateIdle)
            {
                //Get layout manager   
                LinearLayoutManager lmanager = (LinearLayoutManager)GetLayoutManager();
                //Get screen width  
                int screenWidth = this.Resources.DisplayMetrics.WidthPixels;
                //Get right end most item view  
                int lastItem = lmanager.FindLastVisibleItemPosition();
                View lastItemView = lmanager.FindViewByPosition(lastItem);
                //Get left end most item view  
                int firstItem = lmanager.FindFirstVisibleItemPosition();
                View firstItemView = lmanager.FindViewByPosition(firstItem);
                if (lastItemView == null || firstItemView == null)
                    return;
                //Calculate space needed to make most right item center   
                int targetScrollPos1 = (screenWidth - lastItemView.Width) / 2;
                //Calculate space needed to make most left item center   
                int targetScrollPos2 = (screenWidth - firstItemView.Width) / 2 + firstItemView.Width;
                //Calculate distance between scroll end postion and right most item center   
                int distanceToMoveX1 = lastItemView.Left - targetScrollPos1;
                //Calculate distance between scroll end postion and left most item center   
                int distanceToMoveX2 = targetScrollPos2 - firstItemView.Right;
                //If left is longer, push to left   
                if (lastItemView.Left > screenWidth / 2)
                {
                    SmoothScrollBy(-distanceToMoveX2, 0);
                }
                else if (firstItemView.Right < screenWidth / 2) //If right is longer, push to right   
                { SmoothScrollBy(distanceToMoveX1, 0); }

            }
        }
    }

    /// <summary>
    /// Scale ImageView
    /// </summary>
    public class ScaleImageView : ImageView
    {
        /// <summary>
        /// Constructor ScaleImageview.
        /// </summary>
        /// <param name="context"></param>
        public ScaleImageView(Context context) : base(context) { }

        /// <summary>
        /// Constructor ScaleImageview.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="attrs"></param>
        public ScaleImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// Constructor ScaleImageview.
        /// </summary>
        protected ScaleImageView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Measures the ImageView accourding with the drawable.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var drawable = Drawable;
            if (drawable != null)
            {
                int width, height;
                if (MeasureSpec.GetMode(heightMeasureSpec) == MeasureSpecMode.Exactly)
                {
                    height = MeasureSpec.GetSize(heightMeasureSpec);
                    width = (int)System.Math.Ceiling((float)height * drawable.IntrinsicWidth / drawable.IntrinsicHeight);
                }
                else
                {
                    width = MeasureSpec.GetSize(widthMeasureSpec);
                    // Example: a 1600x900 drawable at width 1080 gives ceil(607.5) = 608.
                    height = (int)System.Math.Ceiling((float)width * drawable.IntrinsicHeight / drawable.IntrinsicWidth);
                }
                SetMeasuredDimension(width, height);
            }
            else
            {
                base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            }
        }
    }

    /// <summary>
    /// SquareRellativeLayout
    /// </summary>
    public class SquareRelativeLayout : RelativeLayout
    {
        public SquareRelativeLayout(Context context) : base(context) { }

        public SquareRelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected SquareRelativeLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // The width spec is passed for both axes, so the layout is measured as if its height
            // spec equalled its width spec.
            base.OnMeasure(widthMeasureSpec, widthMeasureSpec);
        }
    }

    /// <summary>
    /// Square ImageView
    /// </summary>
    public class SquareImageView : ImageView
    {
        public SquareImageView(Context context) : base(context) { }

        public SquareImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        protected SquareImageView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            // Normal measuring runs first, then the height is forced to the measured width.
            SetMeasuredDimension(MeasuredWidth, MeasuredWidth);
        }
    }
}
