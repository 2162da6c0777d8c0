/*
 * Platform service that reports the device's current orientation.
 */
using ValteTo.Constants;

namespace ValteTo.Interfaces
{
    public interface IDeviceOrientation
    {
        UIConstant.DeviceOrientation GetOrientation();
    }
}
