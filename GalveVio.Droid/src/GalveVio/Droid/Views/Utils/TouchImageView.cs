/*
 * Shows a drawable through an image matrix. OnMeasure fits and centres it and records the fitted
 * size in origWidth and origHeight. ScaleListener then pinch-zooms between minScale and maxScale
 * and OnTouch pans; both change the one shared matrix and saveScale and call fixTrans to keep the
 * edges in range. Each move also decides whether the parent may take over the touch stream.
 * HackDrawerLayout is a drawer layout whose interception turns Java exceptions into a plain no.
 */
using System;
using Android.Content;
using Android.Webkit;
using Android.Runtime;
using System.Linq;
using Android.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;

namespace GalveVio.Droid.Views.Utils
{
    public class TouchImageView : ImageView, View.IOnTouchListener
    {
        Matrix matrix;

        // Saves the state of the image
        static int NONE = 0;
        static int DRAG = 1;
        static int ZOOM = 2;
        /// <summary>
        /// Set to DRAG on Down, to ZOOM by ScaleListener.OnScaleBegin, and back to NONE on Up or
        /// PointerUp. Only DRAG lets Move pan.
        /// </summary>
        int mode = NONE;

        // Save for scrolling
        PointF last = new PointF();
        /// <summary>
        /// Position of the Down event, compared with the Up position for click detection; last
        /// instead tracks the previous Move so each move pans by its own delta.
        /// </summary>
        PointF start = new PointF();
        float minScale = 1f;
        float maxScale = 3f;
        /// <summary>
        /// Buffer for the nine matrix values, filled by fixTrans; OnTouch reads the translation
        /// from it right after fixTrans without refreshing it.
        /// </summary>
        float[] m;

        int viewWidth, viewHeight;
        /// <summary>
        /// Pixel threshold: an Up that is fewer than 3 pixels from the Down on both axes is
        /// reported as a click.
        /// </summary>
        static int CLICK = 3;
        float saveScale = 1f;
        protected float origWidth;
        protected float origHeight;
        /// <summary>
        /// Last size the fit ran for, so repeated measures at the same size keep the user's pan.
        /// </summary>
        int oldMeasuredWidth;
        int oldMeasuredHeight;

        ScaleGestureDetector mScaleDetector;

        Context context;

        public TouchImageView(Context context) : base(context)
        {
            sharedConstructing(context);
        }

        public TouchImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            sharedConstructing(context);
        }

        /// <summary>
        /// Keeps the parent from intercepting the rest of this gesture; needs the view to be
        /// attached to a parent.
        /// </summary>
        private void stopInterceptEvent()
        {
            Parent.RequestDisallowInterceptTouchEvent(true);
        }

        private void startInterceptEvent()
        {
            Parent.RequestDisallowInterceptTouchEvent(false);
        }

        private void sharedConstructing(Context context)
        {
            Clickable = true;
            this.context = context;
            matrix = new Matrix();
            // The listener works on this view's mode, scale, limits and sizes through parent, so a
            // pinch's scale is what drag, fixTrans and OnMeasure then use.
            mScaleDetector = new ScaleGestureDetector(context, new ScaleListener(TouchImageView.ZOOM, this, matrix));
            m = new float[9];
            ImageMatrix = matrix;
            SetScaleType(ScaleType.Matrix);

            SetOnTouchListener(this);
        }

        public void setMaxZoom(float x)
        {
            maxScale = x;
        }

        public class ScaleListener : ScaleGestureDetector.SimpleOnScaleGestureListener
        {
            private int ZOOM;
            private TouchImageView parent;
            private Matrix matrix;

            public ScaleListener(int ZOOM, TouchImageView parent, Matrix matrix)
            {
                this.ZOOM = ZOOM;
                this.parent = parent;
                this.matrix = matrix;
            }

            public override bool OnScaleBegin(ScaleGestureDetector detector)
            {
                parent.mode = ZOOM;
                return true;
            }

            public override bool OnScale(ScaleGestureDetector detector)
            {
                float mScaleFactor = detector.ScaleFactor;
                float origScale = parent.saveScale;
                // Clamps the cumulative scale and rewrites the step so the matrix lands exactly on
                // the limit. Example: saveScale 2.8 with factor 1.2 gives 3.36, so saveScale
                // becomes 3 and the step becomes 3 / 2.8, about 1.07.
                parent.saveScale *= mScaleFactor;
                if (parent.saveScale > parent.maxScale)
                {
                    parent.saveScale = parent.maxScale;
                    mScaleFactor = parent.maxScale / origScale;
                }
                else if (parent.saveScale < parent.minScale)
                {
                    parent.saveScale = parent.minScale;
                    mScaleFactor = parent.minScale / origScale;
                }

                // While the zoomed content is no larger than the view on either axis, it is scaled
                // about the view centre so it stays centred; otherwise it scales about the pinch
                // focus. Example: a view 1080 wide with origWidth 1080 at saveScale 1 gives 1080
                // <= 1080, so the centre is used.
                if (parent.origWidth * parent.saveScale <= parent.viewWidth || parent.origHeight * parent.saveScale <= parent.viewHeight)
                {
                    matrix.PostScale(mScaleFactor, mScaleFactor, parent.viewWidth / 2, parent.viewHeight / 2);
                }
                else
                {
                    matrix.PostScale(mScaleFactor, mScaleFactor, detector.FocusX, detector.FocusY);
                }

                parent.fixTrans();
                return true;
            }
        }


        public void fixTrans()
        {
            matrix.GetValues(m);
            float transX = m[Matrix.MtransX];
            float transY = m[Matrix.MtransY];

            float fixTransX = getFixTrans(transX, viewWidth, origWidth * saveScale);
            float fixTransY = getFixTrans(transY, viewHeight, origHeight * saveScale);

            if (fixTransX != 0 || fixTransY != 0)
                matrix.PostTranslate(fixTransX, fixTransY);
        }

        /// <summary>
        /// Returns the shift that moves trans into the allowed range, or 0 if it is already inside.
        /// Smaller content must stay within the view (range 0 to viewSize - contentSize); larger
        /// content must cover it (viewSize - contentSize to 0). Example: view 1080, content 2160,
        /// trans -1200: minTrans is -1080, so the result is 120.
        /// </summary>
        public float getFixTrans(float trans, float viewSize, float contentSize)
        {
            float minTrans, maxTrans;
            if (contentSize <= viewSize)
            {
                minTrans = 0;
                maxTrans = viewSize - contentSize;
            }
            else
            {
                minTrans = viewSize - contentSize;
                maxTrans = 0;
            }

            if (trans < minTrans)
                return -trans + minTrans;
            if (trans > maxTrans)
                return -trans + maxTrans;
            return 0;
        }

        /// <summary>
        /// Along an axis where the content fits inside the view the drag is dropped, so a small
        /// image cannot be pushed around.
        /// </summary>
        public float getFixDragTrans(float delta, float viewSize, float contentSize)
        {
            if (contentSize <= viewSize)
            {
                return 0;
            }
            return delta;
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
            viewWidth = MeasureSpec.GetSize(widthMeasureSpec);
            viewHeight = MeasureSpec.GetSize(heightMeasureSpec);

            if (
                    oldMeasuredWidth == viewWidth && oldMeasuredHeight == viewHeight ||
                    viewWidth == 0 || viewHeight == 0)
                return;
            oldMeasuredHeight = viewHeight;
            oldMeasuredWidth = viewWidth;

            // Refit only at fitted scale; when zoomed, the matrix is kept and just clamped by
            // fixTrans below.
            if (saveScale == 1)
            {
                //Fit to screen.
                float scale;

                Android.Graphics.Drawables.Drawable drawable = Drawable;
                // With no image yet, the size is forgotten so that a measure at the same size fits
                // the image once it is set.
                if (drawable == null || drawable.IntrinsicWidth == 0 || drawable.IntrinsicHeight == 0)
                {
                    oldMeasuredWidth = oldMeasuredHeight = 0;
                    return;
                }
                int bmWidth = drawable.IntrinsicWidth;
                int bmHeight = drawable.IntrinsicHeight;

                float scaleX = (float)viewWidth / bmWidth;
                float scaleY = (float)viewHeight / bmHeight;
                // Fit the whole image. Example: view 1080x1920, drawable 2000x1000: scaleX 0.54,
                // scaleY 1.92, scale 0.54, image 1080x540. redundantYSpace is (1920 - 540) / 2 =
                // 690 and redundantXSpace is 0, so origWidth becomes 1080 and origHeight 540.
                scale = System.Math.Min(scaleX, scaleY);
                matrix.SetScale(scale, scale);

                // Center the image
                float redundantYSpace = viewHeight - scale * bmHeight;
                float redundantXSpace = viewWidth - scale * bmWidth;
                redundantYSpace /= 2;
                redundantXSpace /= 2;

                matrix.PostTranslate(redundantXSpace, redundantYSpace);

                origWidth = viewWidth - 2 * redundantXSpace;
                origHeight = viewHeight - 2 * redundantYSpace;
                ImageMatrix = matrix;
            }
            fixTrans();
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            base.OnTouchEvent(e);
            // Every event goes to the scale detector, which may switch mode to ZOOM before the
            // switch below reads it.
            mScaleDetector.OnTouchEvent(e);

            PointF curr = new PointF(e.GetX(), e.GetY());

            MotionEventActions action = e.Action;

            switch (action)
            {
                case MotionEventActions.Down:
                    last.Set(curr);
                    start.Set(last);
                    mode = DRAG;
                    stopInterceptEvent();
                    break;

                case MotionEventActions.Move:
                    if (mode == DRAG)
                    {
                        float deltaX = curr.X - last.X;
                        float deltaY = curr.Y - last.Y;
                        // Pan by the movement since the previous event, dropping axes where the
                        // content fits, then clamp with fixTrans.
                        float fixTransX = getFixDragTrans(deltaX, viewWidth, origWidth * saveScale);
                        float fixTransY = getFixDragTrans(deltaY, viewHeight, origHeight * saveScale);
                        matrix.PostTranslate(fixTransX, fixTransY);
                        fixTrans();
                        last.Set(curr.X, curr.Y);

                        float transX = m[Matrix.MtransX];
                        // m holds values read by fixTrans before its correction, so the sum is 0
                        // when the clamp cancels the drag. At the left edge (trans 0), a 20 px
                        // drag right gives trans 20 and correction -20, so the sum is 0 and the
                        // parent may scroll. It is also 0 when the width fits. The int cast counts
                        // sums between -1 and 1 as 0.
                        int comparacion = (int)(getFixTrans(transX, viewWidth, origWidth * saveScale) + fixTransX);

                        if (comparacion == 0)
                        {
                            //Scroll the parent container
                            startInterceptEvent();
                        }
                        else
                        {
                            //Scroll the image
                            stopInterceptEvent();
                        }
                    }
                    break;

                case MotionEventActions.Up:
                    mode = NONE;
                    // Example: an Up 2 px right and 1 px down from the Down is under CLICK on both
                    // axes, so it counts as a click.
                    int xDiff = (int)System.Math.Abs(curr.X - start.X);
                    int yDiff = (int)System.Math.Abs(curr.Y - start.Y);
                    if (xDiff < CLICK && yDiff < CLICK)
                        PerformClick();
                    startInterceptEvent();
                    break;

                case MotionEventActions.PointerUp:
                    // A finger lifting during a pinch ends ZOOM; the remaining finger does not pan
                    // until a new Down.
                    mode = NONE;
                    break;
            }

            ImageMatrix = matrix;

            Invalidate();
            return true; // indicate event was handled
        }

    }

    /// <summary>
    /// Exceptions from the base interception are printed and treated as not intercepting, so the
    /// event continues to the children.
    /// </summary>
    public class HackDrawerLayout : Android.Support.V4.Widget.DrawerLayout
    {
        public HackDrawerLayout(Context context) : base(context) { }

        public HackDrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public HackDrawerLayout(Context context, IAttributeSet attrs, int defStay) : base(context, attrs, defStay) { }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            try
            {
                return base.OnInterceptTouchEvent(ev);
            }
            catch (Java.Lang.Throwable ex)
            {
                ex.PrintStackTrace();
                return false;
            }
        }
    }

}
