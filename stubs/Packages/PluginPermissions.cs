// Stand-in for the Plugin.Permissions package: permission checks and requests, answered by the
// host (the Android stand-in sets Requester, as the device's permission prompt would answer).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Camera,
    }

    public enum PermissionStatus
    {
        Denied,
        Granted,
        Unknown,
    }
}

namespace Plugin.Permissions
{
    public class CrossPermissions
    {
        public static CrossPermissions Current { get; } = new CrossPermissions();

        readonly Dictionary<Permission, PermissionStatus> _granted = new Dictionary<Permission, PermissionStatus>();

        // The device's prompt: asked once for each permission not yet answered.
        public Func<Permission, Task<PermissionStatus>> Requester { get; set; }

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
        {
            return Task.FromResult(_granted.TryGetValue(permission, out var status) ? status : PermissionStatus.Unknown);
        }

        public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission)
        {
            return Task.FromResult(_granted.TryGetValue(permission, out var status) && status == PermissionStatus.Denied);
        }

        public async Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            var results = new Dictionary<Permission, PermissionStatus>();
            foreach (var permission in permissions)
            {
                var status = Requester == null ? PermissionStatus.Denied : await Requester(permission);
                _granted[permission] = status;
                results[permission] = status;
            }
            return results;
        }
    }
}
