// Stand-in for the Java stream and view classes of com.melvarel.valteto (in the JAR): RTSPClient,
// AudioPlayer, ChannelView and ChannelViewWithTitle. They decode nothing: they keep what they are
// set, and raise their listeners when told what happened (the first frame shown, a click, a long
// click, a scale gesture, a new time).
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace com.melvarel.valteto
{
    public class AudioPlayer
    {
        public AudioPlayer()
        {
        }
    }

    public class RTSPClient
    {
        static int lastUid;

        public bool RTSP_Connected;
        readonly int uid;
        RTSPConnectionRequest request;
        bool reconnect;
        bool paused;
        bool previewing;
        Surface surface;
        ChannelViewWithTitle view;
        AudioPlayer player;
        int index;

        public RTSPClient()
        {
            uid = Interlocked.Increment(ref lastUid);
        }

        public int getUID() { return uid; }
        public bool getinitstatus() { return request != null; }
        public void initWithInfo(RTSPConnectionRequest request) { this.request = request; }
        public bool needReconnect() { return reconnect && !RTSP_Connected; }
        public void setReconnectState(bool state) { reconnect = state; }
        public void pause() { paused = true; }
        public void resume() { paused = false; }
        public void setSurface(Surface surface) { this.surface = surface; }
        protected void nativeSetPreviewSurface(Surface surface) { this.surface = surface; }

        // The session opens only for an initialized client.
        public void run()
        {
            // No stream is opened here: connected only means initWithInfo ran before.
            RTSP_Connected = request != null;
        }

        public void setView(ChannelViewWithTitle view, AudioPlayer player, int index)
        {
            this.view = view;
            this.player = player;
            this.index = index;
            if (view != null && view.getChannelView() != null)
                view.getChannelView().setRTSPClient(this);
        }

        public void startPreview(bool decodeAll) { nativeStartPreview(decodeAll); }
        public void stopPreview() { nativaStopPreview(); }

        protected void nativeStartPreview(bool decodeAll)
        {
            previewing = true;
            if (view != null && view.getChannelView() != null)
                view.getChannelView().setPlaying(true);
        }

        protected void nativaStopPreview()
        {
            previewing = false;
            if (view != null && view.getChannelView() != null)
                view.getChannelView().setPlaying(false);
        }

        public void stop(bool isPBcp)
        {
            nativaStopPreview();
            RTSP_Connected = false;
        }
    }

    public class ChannelView
    {
        public const int CODEC_MJPEG = 0;
        public const int CODEC_H264 = 1;
        public const float MAX_SCALE = 5;
        public const float MIN_SCALE = 1;
        public const int SNAPSHOT_FAIL = -1;
        public const int SNAPSHOT_NO_IMAGE = 0;
        public const int SNAPSHOT_SUCCESS = 1;

        public interface ITimeChangedCallback
        {
            void updateTime(int index, long time);
        }

        static bool libraryLoaded;

        public bool GetFirstImage;
        public ViewInfo _viewInfo;
        public int index;

        readonly Context context;
        IChannelViewListener firstFrameCallback;
        IClickViewListener clickCallback;
        IScaleViewListener scaleListener;
        ITimeChangedCallback timeChangedCallback;
        RTSPClient client;
        Bitmap curImg;
        Surface surface;
        SurfaceTexture surfaceTexture;
        int decodedWidth;
        int decodedHeight;
        int codec;
        int viewWidth;
        int viewHeight;
        float scale = MIN_SCALE;
        float imgX;
        float imgY;
        bool pause;
        bool playing;
        bool hideTime;
        bool motionImage;
        bool iFrameOnly;
        bool autoScaleListener;
        long time;

        public ChannelView(Context context)
        {
            this.context = context;
        }

        public ChannelView(Context context, object attrs) : this(context)
        {
        }

        public static void initLibraryAndNativeClass() { libraryLoaded = true; }

        public Bitmap getCurImg() { return curImg; }
        public int getDecodedWidth() { return decodedWidth; }
        public int getDecodedHeight() { return decodedHeight; }
        public bool hasVideo() { return GetFirstImage; }
        public float getImgX() { return imgX; }
        public float getImgY() { return imgY; }
        public bool isLoading() { return playing && !GetFirstImage; }
        public bool isScaled() { return scale > MIN_SCALE; }
        public bool isPause() { return pause; }
        public void setPause(bool pause) { this.pause = pause; }
        public float getScale() { return scale; }
        public Surface getSurface() { return surface; }
        public int getViewWidth() { return viewWidth; }
        public int getViewHeight() { return viewHeight; }
        public void setPlaying(bool b) { playing = b; }
        public void setHideTime(bool bHide) { hideTime = bHide; }
        public void setMotionImage() { motionImage = true; }
        public void setDisplayIFrameOnly(bool b) { iFrameOnly = b; }
        public void setAutoSetScaleListener(bool b) { autoScaleListener = b; }
        public void setRTSPClient(RTSPClient client) { this.client = client; }
        public void setFirstFrameCallback(IChannelViewListener callback) { firstFrameCallback = callback; }
        public void setOnClickCallback(IClickViewListener cb) { clickCallback = cb; }
        public void setOnScaleListener(IScaleViewListener cb) { scaleListener = cb; }
        public void setTimeChangedCallback(ITimeChangedCallback callback) { timeChangedCallback = callback; }
        public void startPreview() { playing = true; }
        protected void stopPreview() { playing = false; }
        public void releasePixel() { curImg = null; }
        protected void setSurfaceForRTSP(Surface surface) { this.surface = surface; }
        public void updateSurface(SurfaceTexture newOne) { surfaceTexture = newOne; }
        public void setNewSurface() { surface = null; }
        public void destorySurface() { surface = null; surfaceTexture = null; }

        public void initSize(int videoWidth, int videoHeight, int codecType)
        {
            decodedWidth = videoWidth;
            decodedHeight = videoHeight;
            codec = codecType;
        }

        public void reset()
        {
            GetFirstImage = false;
            curImg = null;
            scale = MIN_SCALE;
            imgX = imgY = 0;
        }

        public void setScale(float x, float y)
        {
            imgX = x;
            imgY = y;
        }

        public void setScale(float scale, float x, float y)
        {
            this.scale = System.Math.Clamp(scale, MIN_SCALE, MAX_SCALE);
            setScale(x, y);
        }

        // A new time of the shown video.
        public void setTimeText(long time)
        {
            this.time = time;
            if (timeChangedCallback != null)
                timeChangedCallback.updateTime(index, time);
        }

        public int saveSnapShot(string fileName)
        {
            // This stub never keeps a frame, so snapshots always give SNAPSHOT_NO_IMAGE.
            if (curImg == null)
                return SNAPSHOT_NO_IMAGE;
            return new SnapshotIO().saveExternal(curImg, fileName) ? SNAPSHOT_SUCCESS : SNAPSHOT_FAIL;
        }

        public void onClick()
        {
            if (clickCallback != null)
                clickCallback.onClick(this);
        }

        public void onLongClick()
        {
            if (clickCallback != null)
                clickCallback.onLongClick(this);
        }

        public void onScaleStart()
        {
            if (scaleListener != null)
                scaleListener.onScaleStart();
        }

        public void onScaleEnd()
        {
            if (scaleListener != null)
                scaleListener.onScaleEnd();
        }

        public void onSurfaceTextureAvailable(SurfaceTexture surfaceTexture, int width, int height)
        {
            this.surfaceTexture = surfaceTexture;
            onSurfaceTextureSizeChanged(surfaceTexture, width, height);
        }

        public void onSurfaceTextureSizeChanged(SurfaceTexture surfaceTexture, int width, int height)
        {
            viewWidth = width;
            viewHeight = height;
        }

        public bool onSurfaceTextureDestroyed(SurfaceTexture newSurfaceTexture)
        {
            surfaceTexture = null;
            return true;
        }

        // A frame was drawn: the first one after a reset is reported once.
        public void onSurfaceTextureUpdated(SurfaceTexture surface)
        {
            if (GetFirstImage)
                return;
            GetFirstImage = true;
            // curImg is never set in this stub, so listeners get a null bitmap.
            if (firstFrameCallback != null)
                firstFrameCallback.onGetFirstImage(index, curImg);
        }
    }

    // A channel view under a title, with a default image until the first frame.
    public class ChannelViewWithTitle : IChannelViewListener, IClickViewListener
    {
        readonly Context context;
        readonly ImageView imageView;
        ChannelView channelView;
        IChannelViewListener firstFrameCallback;
        Bitmap defaultImage;
        string title;
        bool titleShown;
        bool loading;
        bool drawViewShown;

        public ChannelViewWithTitle(Context context)
        {
            this.context = context;
            imageView = new ImageView(context);
        }

        public void createChannelView(int id)
        {
            channelView = new ChannelView(context);
            channelView.index = id;
            channelView.setFirstFrameCallback(this);
            channelView.setOnClickCallback(this);
        }

        public ChannelView getChannelView() { return channelView; }
        public int getChannelViewIndex() { return channelView == null ? -1 : channelView.index; }
        public void setChannelViewIndex(int index) { channelView.index = index; }
        public Bitmap getCurImag() { return channelView != null && channelView.getCurImg() != null ? channelView.getCurImg() : defaultImage; }
        public ImageView getImageView() { return imageView; }
        public void getImageView2() { }
        public void getTextHeight() { }
        public bool isPlaying() { return channelView != null && channelView.hasVideo(); }
        public void hideTime(bool b) { channelView.setHideTime(b); }
        public void setTitleText(string text) { title = text; titleShown = true; }
        public void hideTitleText() { titleShown = false; }
        public void setLoading(bool b) { loading = b; }
        public void setDefaultImage(Bitmap image) { defaultImage = image; }
        public void releaseDefaultImage() { defaultImage = null; }
        public void showDrawView() { drawViewShown = true; }
        public void reset() { channelView.reset(); loading = false; }
        public void releasePixel() { channelView.releasePixel(); }
        public void setDisplayIFrameOnly(bool b) { channelView.setDisplayIFrameOnly(b); }
        public void setAutoSetScaleListener(bool b) { channelView.setAutoSetScaleListener(b); }
        public void setFirstFrameCallback(IChannelViewListener callback) { firstFrameCallback = callback; }
        public void setOnScaleListener(IScaleViewListener cb) { channelView.setOnScaleListener(cb); }

        // The first frame ends loading and is passed on.
        public void onGetFirstImage(int position, Bitmap bitmap)
        {
            loading = false;
            if (firstFrameCallback != null)
                firstFrameCallback.onGetFirstImage(position, bitmap);
        }

        // The tile does nothing more on a click of its channel view; its owner listens there.
        public void onClick(object view)
        {
        }

        public void onLongClick(object view)
        {
        }
    }
}
