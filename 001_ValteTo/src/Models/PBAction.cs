/*
 * Groups one nested data shape, SetPbSpeed, with five settable properties; the outer class holds
 * no state.
 */
namespace ValteTo.Models
{
    public class PBAction
    {
        public PBAction()
        {
        }

        public class SetPbSpeed
        {
            public string pbkey { set; get; }
            public string start_time { set; get; }
            public int dir { set; get; }
            public double speed { set; get; }
            public int group_id { set; get; }
        }
    }
}
