/*
 * Exercises the binding and prints the results. It builds an RTSP connection request and a view
 * info, compares two view infos with Equal, computes a distance and an angle with MathUtils,
 * raises a ChannelView click, and writes two log lines under one debug mode.
 */
using System;
using Android.Content;
using Android.Graphics;
using Com.Melvarel.Valteto;

namespace BindingExample
{
    // Calls the binding library and prints what its Java side returned.
    public static class Program
    {
        public static void Main()
        {
            var request = new RTSPConnectionRequest("rtsp://127.0.0.1:8554/ch1", "admin", "secret", 1, true, true, 8554, "pb-key", false, null);
            Console.WriteLine($"request: {request.URI} {request.Account} ch {request.Channel} main {request.IsMainStream} port {request.GetmRTSP_port()} pbKey {request.PbKey}");

            var info = new ViewInfo(new Java.Lang.Long(42), 1, 0, "Door", "127.0.0.1", 8554);
            info.Name = "Front door";
            Console.WriteLine($"view info: id {info.Id.LongValue()} ch {info.Ch} name {info.Name} ip {info.RealIP} port {info.RTSPPort}");
            // The second ViewInfo shares the id and channel but differs in name and address, so
            // the printed result shows what Equal compares.
            Console.WriteLine($"same channel: {info.Equal(info, new ViewInfo(new Java.Lang.Long(42), 1, 0, "Other", "127.0.0.2", 554))}");

            var a = new PointF();
            a.Set(0, 0);
            var b = new PointF();
            b.Set(3, 4);
            Console.WriteLine($"distance {MathUtils.Distance(a, b)}, angle {MathUtils.Angle(0, 0, 1, 1)}");

            var view = new ChannelView(new Context());
            // The handler prints whether the event's P0 is the clicked view itself.
            view.Click += (s, e) => Console.WriteLine($"clicked: {e.P0 == view}");
            view.OnClick();

            DebugMessage.Instance.SetCurrentDebugMode(DebugMessage.DebugStremer);
            DebugMessage.D("not shown in this mode");
            DebugMessage.Rtsp("stream log shown");
        }
    }
}
