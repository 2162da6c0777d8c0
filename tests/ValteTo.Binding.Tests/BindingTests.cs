/*
 * Checks the generated C# binding of the Java viewer classes: managed calls have to reach the Java
 * objects with their arguments, and return values, fields, callbacks and events have to come back
 * as each test expects. The first test drives a connection request, a client and a tile together.
 * The others cover field round trips, the Click and LongClick events that share one click
 * callback, Java callbacks raised into managed handlers, one managed peer per Java object, and
 * casts to types that a Java object lacks.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Com.Melvarel.Valteto;
using Xunit;

namespace ValteTo.Binding.Tests
{
    public class BindingTests
    {
        static PointF Point(float x, float y)
        {
            var p = new PointF();
            p.Set(x, y);
            return p;
        }

        // The library's job: managed calls reach the Java side with their values, and its answers come back.
        [Fact]
        public void CallsReachTheJavaSideAndTheirResultsComeBack()
        {
            // Nine constructor arguments are read back through their bound properties and getters
            // in the same order; PbKey is not among them, so it starts null until set.
            var request = new RTSPConnectionRequest("rtsp://127.0.0.1:8554/a", "user", "pw", 3, false, true, 8554, true, "cookie=1");
            Assert.Equal(("rtsp://127.0.0.1:8554/a", "user", "pw", 3, false, true, 8554, true, "cookie=1"),
                (request.URI, request.Account, request.Password, request.Channel, request.IsMainStream, request.IsLive, request.GetmRTSP_port(), request.GetisCloud(), request.CloudCookie));
            Assert.Null(request.PbKey);
            request.PbKey = "20260101";
            Assert.Equal("20260101", request.PbKey);

            var client = new RTSPClient();
            Assert.False(client.Getinitstatus());
            // Run before InitWithInfo must leave the client disconnected; after InitWithInfo and a
            // second Run, Getinitstatus and RTSPConnected both turn true.
            client.Run();
            Assert.False(client.RTSPConnected);
            client.InitWithInfo(request);
            client.Run();
            Assert.True(client.Getinitstatus());
            Assert.True(client.RTSPConnected);
            // Two constructed clients must get different UIDs.
            Assert.NotEqual(client.UID, new RTSPClient().UID);

            var tile = new ChannelViewWithTitle(new Context());
            tile.CreateChannelView(2);
            // SetView hands the client to the tile's channel view. StartPreview then marks that
            // view playing with no first frame yet, which IsLoading reports as true. Stop clears
            // playing again, so IsLoading turns false.
            client.SetView(tile, new AudioPlayer(), 0);
            client.StartPreview(true);
            Assert.True(tile.ChannelView.IsLoading);
            client.Stop(false);
            Assert.False(client.RTSPConnected);
            Assert.False(tile.ChannelView.IsLoading);

            // Equal is expected to match on id, channel and type alone: name, address and port
            // differ in the first pair, and only the type (0 against 1) differs in the second.
            var info = new ViewInfo(new Java.Lang.Long(1), 2, 0, "A", "127.0.0.1", 554);
            Assert.True(info.Equal(info, new ViewInfo(new Java.Lang.Long(1), 2, 0, "B", "127.0.0.9", 8554)));
            Assert.False(info.Equal(info, new ViewInfo(new Java.Lang.Long(1), 2, 1, "A", "127.0.0.1", 554)));
            // From (1, 1) to (4, 5) the sides are 3 and 4, so the distance is 5. The midpoint of x
            // values 0 and 6 and y values 0 and 8 is (3, 4).
            Assert.Equal(5f, MathUtils.Distance(Point(1, 1), Point(4, 5)));
            var mid = new PointF();
            MathUtils.Midpoint(new MotionEvent(new float[] { 0, 6 }, new float[] { 0, 8 }), mid);
            Assert.Equal((3f, 4f), (mid.X, mid.Y));
        }

        [Fact]
        public void FieldsOfEachTypeRoundTrip()
        {
            // Every constructor value reads back. Each settable field is then written and read
            // again, including null for Name and Id, and Assert.Same shows that Id returns the
            // very Long that was set.
            var info = new ViewInfo(new Java.Lang.Long(7), 1, 2, "Gate", "127.0.0.1", 554);
            Assert.Equal((7L, 1, 2, "Gate", "127.0.0.1", 554), (info.Id.LongValue(), info.Ch, info.Type, info.Name, info.RealIP, info.RTSPPort));
            info.Ch = 5;
            info.Type = 1;
            info.RTSPPort = 8554;
            info.Name = null;
            info.RealIP = "127.0.0.2";
            var id = new Java.Lang.Long(9);
            info.Id = id;
            Assert.Equal((5, 1, 8554, null, "127.0.0.2"), (info.Ch, info.Type, info.RTSPPort, info.Name, info.RealIP));
            Assert.Same(id, info.Id);
            info.Id = null;
            Assert.Null(info.Id);

            var view = new ChannelView(new Context());
            Assert.Null(view.ViewInfo);
            view.ViewInfo = info;
            Assert.Same(info, view.ViewInfo);
            view.Index = 4;
            view.GetFirstImage = true;
            Assert.Equal((4, true), (view.Index, view.GetFirstImage));
            // Reset must clear a GetFirstImage that was set from managed code.
            view.Reset();
            Assert.False(view.GetFirstImage);

            var client = new RTSPClient();
            client.RTSPConnected = true;
            Assert.True(client.RTSPConnected);
        }

        [Fact]
        public void ClickAndLongClickShareOneJavaListenerUntilBothAreEmpty()
        {
            var view = new ChannelView(new Context());
            int clicks = 0, longClicks = 0;
            // Click passes the view as its first argument and LongClick passes it as the sender;
            // both events hang on the one click callback of the view.
            EventHandler<ClickEventArgs> onClick = (s, e) => { Assert.Same(view, e.P0); clicks++; };
            EventHandler<LongClickEventArgs> onLong = (s, e) => { Assert.Same(view, s); longClicks++; };
            view.Click += onClick;
            view.LongClick += onLong;
            view.OnClick();
            view.OnLongClick();
            Assert.Equal((1, 1), (clicks, longClicks));

            // With Click removed, the view must still report long clicks.
            view.Click -= onClick;
            view.OnClick();
            view.OnLongClick();
            Assert.Equal((1, 2), (clicks, longClicks));

            // Adding Click after both handlers were removed must route clicks again.
            view.LongClick -= onLong;
            view.OnLongClick();
            Assert.Equal(2, longClicks);
            view.Click += onClick;
            view.OnClick();
            Assert.Equal(2, clicks);
        }

        [Fact]
        public void JavaCallbacksReachTheManagedHandlers()
        {
            var tile = new ChannelViewWithTitle(new Context());
            tile.CreateChannelView(3);
            int firstIndex = -1, frames = 0, starts = 0, ends = 0;
            // In the tile's first-frame event, P0 is the index given to CreateChannelView and P1
            // the current image, which is null because no frame was decoded.
            tile.FirstFrameCallback += (s, e) => { firstIndex = e.P0; frames++; Assert.Null(e.P1); };
            tile.ScaleStart += (s, e) => starts++;
            tile.ScaleEnd += (s, e) => ends++;

            // Two updates give one event, since the channel view reports only the first frame
            // after a reset.
            tile.ChannelView.OnSurfaceTextureUpdated(null);
            tile.ChannelView.OnSurfaceTextureUpdated(null);
            tile.ChannelView.OnScaleStart();
            tile.ChannelView.OnScaleEnd();
            Assert.Equal((3, 1, 1, 1), (firstIndex, frames, starts, ends));
            Assert.True(tile.IsPlaying);

            // A managed class implements the Java callback interface. The time 1234567890123 lies
            // beyond the int range, so this checks that the long arrives whole.
            var times = new TimeCallback();
            tile.ChannelView.SetTimeChangedCallback(times);
            tile.ChannelView.SetTimeText(1234567890123L);
            Assert.Equal((3, 1234567890123L), times.Last);
        }

        [Fact]
        public void AJavaMadeObjectGetsOnePeerOfItsBoundType()
        {
            // Two reads of the static Instance must give the same managed object.
            var log = DebugMessage.Instance;
            Assert.Same(log, DebugMessage.Instance);
        }

        [Fact]
        public void AnInvokerRejectsAJavaObjectWithoutItsInterface()
        {
            // The request's Java object is expected to be neither an IScaleViewListener nor a
            // ViewInfo, so GetObject must throw InvalidCastException for both.
            var request = new RTSPConnectionRequest("u", "a", "p", 1, true, true, 554, false, null);
            Assert.Throws<InvalidCastException>(() => Java.Lang.Object.GetObject<IScaleViewListener>(request.Handle, JniHandleOwnership.DoNotTransfer));
            Assert.Throws<InvalidCastException>(() => Java.Lang.Object.GetObject<ViewInfo>(request.Handle, JniHandleOwnership.DoNotTransfer));
        }

        /// <summary>
        /// It derives from Java.Lang.Object so that an instance can be handed to the Java side as
        /// the callback; Last keeps the latest index and time it received.
        /// </summary>
        class TimeCallback : Java.Lang.Object, ChannelView.ITimeChangedCallback
        {
            public (int, long) Last;

            public void UpdateTime(int p0, long p1)
            {
                Last = (p0, p1);
            }
        }
    }
}
