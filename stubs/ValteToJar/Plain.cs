// Stand-in for the plain Java classes of com.melvarel.valteto (in the JAR): RTSPConnectionRequest,
// ViewInfo, MathUtils, DebugMessage and SnapshotIO, with bodies worked out from their bindings.
using System;
using System.IO;
using Android.Graphics;
using Android.Views;
using Java.Lang;

namespace com.melvarel.valteto
{
    // What a client needs to open one RTSP stream.
    public class RTSPConnectionRequest
    {
        readonly string uri;
        readonly string account;
        readonly string password;
        readonly int channel;
        readonly bool mainStream;
        readonly bool live;
        readonly int rtspPort;
        readonly bool cloud;
        readonly string cloudCookie;
        string pbKey;

        public RTSPConnectionRequest(string uri, string acc, string pass, int ch, bool main, bool live, int rtsp_port, bool cloud, string cookie)
            : this(uri, acc, pass, ch, main, live, rtsp_port, null, cloud, cookie)
        {
        }

        public RTSPConnectionRequest(string uri, string acc, string pass, int ch, bool main, bool live, int rtsp_port, string pbKey, bool cloud, string cookie)
        {
            this.uri = uri;
            account = acc;
            password = pass;
            channel = ch;
            mainStream = main;
            this.live = live;
            rtspPort = rtsp_port;
            this.pbKey = pbKey;
            this.cloud = cloud;
            cloudCookie = cookie;
        }

        public string getURI() { return uri; }
        public string getAccount() { return account; }
        public string getPassword() { return password; }
        public int getChannel() { return channel; }
        public bool isMainStream() { return mainStream; }
        public bool isLive() { return live; }
        public int getmRTSP_port() { return rtspPort; }
        public bool getisCloud() { return cloud; }
        public string getCloudCookie() { return cloudCookie; }
        public string getPbKey() { return pbKey; }
        public void setPbKey(string key) { pbKey = key; }
    }

    // One channel shown in a view: recorder id, channel, stream type, name and address.
    public class ViewInfo
    {
        public int RTSP_port;
        public string RealIP;
        public int ch;
        public Long id;
        public string name;
        public int type;

        public ViewInfo()
        {
        }

        public ViewInfo(Long rid, int chIdx, int streamType, string chName, string rip, int rtsp_port)
        {
            id = rid;
            ch = chIdx;
            type = streamType;
            name = chName;
            RealIP = rip;
            RTSP_port = rtsp_port;
        }

        // The same channel and stream of the same recorder.
        public bool Equal(ViewInfo v1, ViewInfo v2)
        {
            if (v1 == null || v2 == null)
                return v1 == v2;
            bool sameId = v1.id == null ? v2.id == null : v2.id != null && v1.id.LongValue() == v2.id.LongValue();
            return sameId && v1.ch == v2.ch && v1.type == v2.type;
        }
    }

    // Geometry of touches: angles in degrees, distances and midpoints.
    public class MathUtils
    {
        public static float angle(PointF p1, PointF p2)
        {
            return angle(p1.X, p1.Y, p2.X, p2.Y);
        }

        public static float angle(float x1, float y1, float x2, float y2)
        {
            return (float)(System.Math.Atan2(y2 - y1, x2 - x1) * 180 / System.Math.PI);
        }

        public static float distance(PointF p1, PointF p2)
        {
            return distance(p1.X, p1.Y, p2.X, p2.Y);
        }

        // Between the first two fingers.
        public static float distance(MotionEvent e)
        {
            return distance(e.GetX(0), e.GetY(0), e.GetX(1), e.GetY(1));
        }

        public static float distance(float x1, float y1, float x2, float y2)
        {
            float dx = x2 - x1;
            float dy = y2 - y1;
            return (float)System.Math.Sqrt(dx * dx + dy * dy);
        }

        public static void midpoint(MotionEvent e, PointF point)
        {
            midpoint(e.GetX(0), e.GetY(0), e.GetX(1), e.GetY(1), point);
        }

        public static void midpoint(float x1, float y1, float x2, float y2, PointF point)
        {
            point.Set((x1 + x2) / 2, (y1 + y2) / 2);
        }

        // Turns point about center by degrees.
        public void rotate(PointF point, PointF center, float degrees)
        {
            double r = degrees * System.Math.PI / 180;
            double dx = point.X - center.X;
            double dy = point.Y - center.Y;
            point.Set((float)(center.X + dx * System.Math.Cos(r) - dy * System.Math.Sin(r)),
                (float)(center.Y + dx * System.Math.Sin(r) + dy * System.Math.Cos(r)));
        }
    }

    // The log: each message has a category, printed when the current mode lets it through
    // (DEBUG_ALL lets all through, DEBUG_NONE none, otherwise the categories whose bits are set).
    public sealed class DebugMessage
    {
        public const int DEBUG_ALL = 0;
        public const int DEBUG_NORMAL = 1;
        public const int DEBUG_HTTP_CMD = 2;
        public const int DEBUG_IO = 4;
        public const int DEBUG_ACTIVITY = 8;
        public const int DEBUG_EXCEPTION = 16;
        public const int DEBUG_VIEW_RECT = 32;
        public const int DEBUG_STREMER = 64;
        public const int DEBUG_PAGER = 128;
        public const int DEBUG_NOTIFICATION = 256;
        public const int DEBUG_ONVIF = 1024;
        public const int DEBUG_NONE = 2048;

        static DebugMessage instance;
        int currentMode = DEBUG_ALL;

        DebugMessage()
        {
        }

        public static DebugMessage getInstance()
        {
            return instance ?? (instance = new DebugMessage());
        }

        public static void d(string message) { getInstance().debug(message); }
        public static void d(string message, int mode) { getInstance().debug(message, mode); }
        public static void http(string message) { getInstance().debug(message, DEBUG_HTTP_CMD); }
        public static void rtsp(string message) { getInstance().debug(message, DEBUG_STREMER); }

        public void debug(string message) { debug(message, DEBUG_NORMAL); }
        public void debug_ACTIVITY(string message) { debug(message, DEBUG_ACTIVITY); }
        public void debug_EXCEPTION(string message) { debug(message, DEBUG_EXCEPTION); }
        public void debug_HTTP(string message) { debug(message, DEBUG_HTTP_CMD); }
        public void debug_IO(string message) { debug(message, DEBUG_IO); }
        public void debug_NOTIFICATION(string message) { debug(message, DEBUG_NOTIFICATION); }
        public void debug_ONVIF(string message) { debug(message, DEBUG_ONVIF); }
        public void debug_PAGER(string message) { debug(message, DEBUG_PAGER); }
        public void debug_STREMER(string message) { debug(message, DEBUG_STREMER); }
        public void debug_VIEW_RECT(string message) { debug(message, DEBUG_VIEW_RECT); }

        public void debug(string message, int mode)
        {
            if (Shows(mode))
                Console.Out.WriteLine("D/" + Tag(mode) + ": " + message);
        }

        public void error(string message, int mode, Throwable error)
        {
            if (Shows(mode))
                Console.Out.WriteLine("E/" + Tag(mode) + ": " + message + (error == null ? "" : " " + error));
        }

        public void setCurrentDebugMode(int mode)
        {
            currentMode = mode;
        }

        bool Shows(int mode)
        {
            return currentMode != DEBUG_NONE && (currentMode == DEBUG_ALL || (currentMode & mode) != 0);
        }

        static string Tag(int mode)
        {
            switch (mode)
            {
                case DEBUG_HTTP_CMD: return "HTTP";
                case DEBUG_IO: return "IO";
                case DEBUG_ACTIVITY: return "ACTIVITY";
                case DEBUG_EXCEPTION: return "EXCEPTION";
                case DEBUG_VIEW_RECT: return "VIEW_RECT";
                case DEBUG_STREMER: return "STREMER";
                case DEBUG_PAGER: return "PAGER";
                case DEBUG_NOTIFICATION: return "NOTIFICATION";
                case DEBUG_ONVIF: return "ONVIF";
                default: return "ValteTo";
            }
        }
    }

    // Snapshots go to the external storage, here a folder of this machine's temp directory.
    public class SnapshotIO
    {
        static readonly string external = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ValteTo-external");

        public bool checkExternalStorage()
        {
            try
            {
                Directory.CreateDirectory(external);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        // The stand-in Bitmap carries no pixels, so the file holds none.
        public bool saveExternal(Bitmap saveImg, string fileName)
        {
            if (saveImg == null || !checkExternalStorage())
                return false;
            File.Create(System.IO.Path.Combine(external, fileName)).Dispose();
            return true;
        }
    }
}
