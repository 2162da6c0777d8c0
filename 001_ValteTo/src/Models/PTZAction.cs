/*
 * Groups three nested data shapes, AutoFocus, Move and Zoom, each with an int ch. Move adds x and
 * y speeds and Zoom adds a z speed.
 */
namespace ValteTo.Models
{
    public class PTZAction
    {
        public PTZAction()
        {
        }

        public class AutoFocus
        {
            public int ch { set; get; }
        }

        public class Move
        {
            public int ch { set; get; }
            public int x_speed { set; get; }
            public int y_speed { set; get; }
        }

        public class Zoom
        {
            public int ch { set; get; }
            public int z_speed { set; get; }
        }
    }
}
