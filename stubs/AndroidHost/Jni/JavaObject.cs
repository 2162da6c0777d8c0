// Stand-in for Mono.Android's Java.Lang.Object: the base of every Java peer. A peer holds a
// reference to its Java object; a host stand-in made with the parameterless constructor is its
// own Java object.
using System;
using System.Linq;
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        public Object()
        {
            Handle = JavaVm.NewRef(this);
            JavaVm.AddPeer(this, this);
        }

        protected Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        public IntPtr Handle { get; private set; }

        public virtual JniPeerMembers JniPeerMembers
        {
            get { return null; }
        }

        protected virtual IntPtr ThresholdClass
        {
            get { return IntPtr.Zero; }
        }

        protected virtual Type ThresholdType
        {
            get { return GetType(); }
        }

        // The peer keeps its own reference; a transferred local one is released.
        protected void SetHandle(IntPtr handle, JniHandleOwnership transfer)
        {
            if (handle == IntPtr.Zero)
                return;
            object target = JavaVm.Target(handle);
            Handle = JavaVm.NewRef(target);
            JavaVm.AddPeer(target, this);
            if (transfer == JniHandleOwnership.TransferLocalRef)
                JNIEnv.DeleteLocalRef(handle);
        }

        public void Dispose()
        {
            Dispose(true);
            if (Handle == IntPtr.Zero)
                return;
            JavaVm.RemovePeer(JavaVm.Target(Handle), this);
            JavaVm.DeleteRef(Handle);
            Handle = IntPtr.Zero;
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public override string ToString()
        {
            object target = Handle == IntPtr.Zero ? null : JavaVm.Target(Handle);
            return target == null || target == this ? base.ToString() : target.ToString();
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            return GetObject<T>(handle, transfer);
        }

        // The peer of the Java object behind handle: the existing one, or a new one of the
        // managed type bound to its Java class (an interface's invoker for interfaces).
        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
        {
            if (handle == IntPtr.Zero)
                return null;
            object target = JavaVm.Target(handle);
            T result = JavaVm.PeerOf(target) as T;
            if (result == null)
            {
                Type type = null;
                for (Type t = target.GetType(); t != null && type == null; t = t.BaseType)
                {
                    var bound = JavaVm.ManagedPeerType(JavaVm.ClassOf(t).Name);
                    if (bound != null && typeof(T).IsAssignableFrom(bound))
                        type = bound;
                }
                if (type == null && typeof(T).IsInterface)
                {
                    string invoker = typeof(T).GetCustomAttribute<RegisterAttribute>().Connector.Replace('/', '+');
                    type = typeof(T).Assembly.GetType(invoker, true);
                }
                result = (T)Activator.CreateInstance(type ?? typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, new object[] { handle, JniHandleOwnership.DoNotTransfer }, null);
            }
            if (transfer == JniHandleOwnership.TransferLocalRef)
                JNIEnv.DeleteLocalRef(handle);
            return result;
        }
    }
}
