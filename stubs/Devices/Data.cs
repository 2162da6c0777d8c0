// The data the recorder and cloud stand-ins are started with (accounts, cameras, recordings,
// events, recorders), and the commands the recorder records. Times are Unix seconds (UTC).
using System.Collections.Generic;

namespace ValteTo.Stubs.Devices
{
    public sealed class RecorderData
    {
        public List<Account> Accounts { get; set; } = new List<Account>();
        public List<Camera> Cameras { get; set; } = new List<Camera>();
        public List<Recording> Recordings { get; set; } = new List<Recording>();
        public List<RecorderEvent> Events { get; set; } = new List<RecorderEvent>();
        // The recorder's time zone, minutes east of UTC; event list times are read in it.
        public int TimeZoneMinutes { get; set; }
        // A session ends after this many idle seconds; 0 keeps it for good.
        public int SessionSeconds { get; set; }
    }

    public sealed class Account
    {
        public string User { get; set; }
        public string Password { get; set; }
        public bool Playback { get; set; } = true;
    }

    public sealed class Camera
    {
        public int Ch { get; set; }
        public string Title { get; set; }
        public string Model { get; set; } = "";
        public string Ip { get; set; } = "";
        public string Mac { get; set; } = "";
        public int HttpPort { get; set; } = 80;
        public string Protocol { get; set; } = "";
        public int Type { get; set; }
    }

    public sealed class Recording
    {
        public int Ch { get; set; }
        public long Start { get; set; }
        public long End { get; set; }
    }

    public sealed class RecorderEvent
    {
        public int Id { get; set; }
        public int HddIdx { get; set; }
        public int Ch { get; set; }
        public string Type { get; set; } = "motion";
        public long Time { get; set; }
        public bool Read { get; set; }
    }

    public sealed class CloudData
    {
        public List<CloudAccount> Accounts { get; set; } = new List<CloudAccount>();
        public int SessionSeconds { get; set; }
    }

    public sealed class CloudAccount
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public List<CloudNvr> Nvrs { get; set; } = new List<CloudNvr>();
    }

    // A recorder reachable through the cloud, with the account the cloud logs in to it with.
    public sealed class CloudNvr
    {
        public string Name { get; set; }
        public string Mac { get; set; }
        public string Host { get; set; } = "127.0.0.1";
        public int Port { get; set; }
        public int RtspPort { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
    }

    // Kind is "autofocus", "move" or "zoom".
    public sealed record PtzCommand(string Kind, int Ch, int XSpeed, int YSpeed, int ZSpeed);

    public sealed record PbSpeedCommand(string PbKey, string StartTime, int Dir, double Speed);
}
