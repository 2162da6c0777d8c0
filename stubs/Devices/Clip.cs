// The recorder stand-in's camera pictures: a short MPEG-TS test clip per camera and stream type,
// made once by ffmpeg (testsrc, hue turned by channel) in the temp directory, and the MPEG-TS
// rewriting that lets it loop without a break in its clock.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace ValteTo.Stubs.Devices
{
    internal sealed class Clip
    {
        private static readonly Dictionary<string, Task<Clip>> Made = new Dictionary<string, Task<Clip>>();

        public byte[] Data;
        // Send time of each 188-byte packet, seconds from the clip's start, from its PCR.
        public double[] Times;
        public int Seconds;

        public static Task<Clip> Get(int ch, bool main)
        {
            string name = "ch" + ch + (main ? "-m" : "-d");
            lock (Made)
            {
                if (!Made.TryGetValue(name, out Task<Clip> task))
                {
                    task = Task.Run(() => Make(name, ch, main));
                    Made[name] = task;
                }
                return task;
            }
        }

        private static Clip Make(string name, int ch, bool main)
        {
            int fps = main ? 15 : 10;
            int seconds = 4;
            string dir = Path.Combine(Path.GetTempPath(), "valteto-devices");
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, name + ".ts");
            if (!File.Exists(file))
            {
                string part = file + "." + Environment.ProcessId + ".tmp";
                string size = main ? "320x240" : "160x120";
                var info = new ProcessStartInfo("ffmpeg", "-y -loglevel error -f lavfi -i testsrc=size=" + size + ":rate=" + fps + ":duration=" + seconds
                    + " -vf hue=h=" + (ch * 60 % 360) + " -c:v libx264 -preset ultrafast -g " + fps + " -bf 0 -pix_fmt yuv420p -f mpegts " + part)
                {
                    RedirectStandardError = true,
                };
                using (Process p = Process.Start(info))
                {
                    string error = p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    if (p.ExitCode != 0)
                    {
                        throw new InvalidOperationException("ffmpeg: " + error);
                    }
                }
                File.Move(part, file, true);
            }
            var clip = new Clip { Data = File.ReadAllBytes(file), Seconds = seconds };
            clip.Times = new double[clip.Data.Length / 188];
            long first = -1;
            double now = 0;
            for (int i = 0; i < clip.Times.Length; i++)
            {
                long pcr = Pcr(clip.Data, i * 188);
                if (pcr >= 0)
                {
                    first = first < 0 ? pcr : first;
                    now = (pcr - first) / 90000.0;
                }
                clip.Times[i] = now;
            }
            return clip;
        }

        // The PCR base (90 kHz) of the packet at o, or -1.
        private static long Pcr(byte[] p, int o)
        {
            if ((p[o + 3] & 0x20) == 0 || p[o + 4] == 0 || (p[o + 5] & 0x10) == 0)
            {
                return -1;
            }
            return ((long)p[o + 6] << 25) | ((long)p[o + 7] << 17) | ((long)p[o + 8] << 9) | ((long)p[o + 9] << 1) | ((long)p[o + 10] >> 7);
        }

        // Moves the PCR, PTS and DTS of the packet at o forward by add (90 kHz) and renumbers its
        // continuity counter from counters, so a looped clip plays on as one stream.
        public static void Shift(byte[] p, int o, long add, byte[] counters)
        {
            int pid = ((p[o + 1] & 0x1f) << 8) | p[o + 2];
            int control = (p[o + 3] >> 4) & 3;
            int pos = o + 4;
            if ((control & 2) != 0)
            {
                long pcr = Pcr(p, o);
                if (pcr >= 0)
                {
                    pcr = (pcr + add) & 0x1FFFFFFFFL;
                    p[o + 6] = (byte)(pcr >> 25);
                    p[o + 7] = (byte)(pcr >> 17);
                    p[o + 8] = (byte)(pcr >> 9);
                    p[o + 9] = (byte)(pcr >> 1);
                    p[o + 10] = (byte)((p[o + 10] & 0x7f) | ((int)(pcr & 1) << 7));
                }
                pos += 1 + p[o + 4];
            }
            if ((control & 1) == 0)
            {
                return;
            }
            p[o + 3] = (byte)((p[o + 3] & 0xf0) | (counters[pid]++ & 15));
            if ((p[o + 1] & 0x40) != 0 && pos + 19 <= o + 188 && p[pos] == 0 && p[pos + 1] == 0 && p[pos + 2] == 1)
            {
                int flags = p[pos + 7] >> 6;
                if (flags >= 2)
                {
                    ShiftStamp(p, pos + 9, add);
                }
                if (flags == 3)
                {
                    ShiftStamp(p, pos + 14, add);
                }
            }
        }

        private static void ShiftStamp(byte[] p, int at, long add)
        {
            long t = ((long)((p[at] >> 1) & 7) << 30) | ((long)p[at + 1] << 22) | ((long)(p[at + 2] >> 1) << 15) | ((long)p[at + 3] << 7) | ((long)p[at + 4] >> 1);
            t = (t + add) & 0x1FFFFFFFFL;
            p[at] = (byte)((p[at] & 0xF1) | (int)((t >> 29) & 0x0E));
            p[at + 1] = (byte)(t >> 22);
            p[at + 2] = (byte)(((t >> 14) & 0xFE) | 1);
            p[at + 3] = (byte)(t >> 7);
            p[at + 4] = (byte)(((t << 1) & 0xFE) | 1);
        }
    }
}
