/*
 * Holds UI enums used by the views and the controller interfaces. In SplitMode and
 * DeviceOrientation, the underscored names and Vertical/Horizontal are aliases with equal values.
 * So Single_View == Single and Horizontal == Landscape compare equal. PTZDomeAction lists the
 * camera moves that the DomeAction calls of the controller interfaces take.
 */
namespace ValteTo.Constants
{
    public static class UIConstant
    {
        // The Android side names the same values Single_View/Multi_View.
        public enum SplitMode
        {
            Single,
            Multi,
            Single_View = Single,
            Multi_View = Multi,
        }

        // The Android side names the same values Vertical/Horizontal.
        public enum DeviceOrientation
        {
            Portrait,
            Landscape,
            Vertical = Portrait,
            Horizontal = Landscape,
        }

        public enum PTZDomeAction
        {
            AUTO_FOCUS,
            DOWN,
            UP,
            LEFT,
            RIGHT,
            ZOOM_IN,
            ZOOM_OUT,
            STOP,
            MOVE_X_Y,
        }

        public enum CustomViewType
        {
            LiveView,
        }

        public enum AndroidPermission
        {
            EXTERNAL_STORAGE,
        }
    }
}
