/*
 * Carries a device orientation as event data; the value is set in the constructor and is read-only
 * after that.
 */
using System;

namespace ValteTo.Constants.Arguments
{
    public class PageOrientationEventArgs : EventArgs
    {
        public PageOrientationEventArgs(UIConstant.DeviceOrientation orientation)
        {
            Orientation = orientation;
        }

        public UIConstant.DeviceOrientation Orientation { get; }
    }
}
