// Stand-in for Mono.Android's Android.Runtime.ResourceIdManager.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        /// <summary>
        /// Android rewrites library resource ids to the app's at start; this host has no library
        /// resources, so the app's ids stand as they are.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}
