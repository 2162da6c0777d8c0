// Stand-in for Mono.Android's Java.Lang.Object: the base of every Java peer. A peer holds a
// reference to its Java object; a host stand-in made with the parameterless constructor is its
// own Java object.
using System;
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
    public class Object : IJavaObject, IJavaPeerable, IDisposable
    {
        static readonly object gate = new object();
        IntPtr handle;
        bool self;

        public Object()
        {
            self = true;
        }

        protected Object(IntPtr handle, JniHandleOwnership transfer)
        {
            SetHandle(handle, transfer);
        }

        // A host stand-in gets its reference when first handed to Java.
        public IntPtr Handle
        {
            get
            {
                lock (gate)
                {
                    if (self && handle == IntPtr.Zero)
                    {
                        handle = JavaVm.NewRef(this);
                        JavaVm.AddPeer(this, this);
                    }
                    return handle;
                }
            }
        }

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
            this.handle = JavaVm.NewRef(target);
            JavaVm.AddPeer(target, this);
            if (transfer == JniHandleOwnership.TransferLocalRef)
                JNIEnv.DeleteLocalRef(handle);
        }

        public void Dispose()
        {
            Dispose(true);
            lock (gate)
            {
                self = false;
                if (handle == IntPtr.Zero)
                    return;
                JavaVm.RemovePeer(JavaVm.Target(handle), this);
                JavaVm.DeleteRef(handle);
                handle = IntPtr.Zero;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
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
                string invoker = typeof(T).GetCustomAttribute<RegisterAttribute>(false)?.Connector;
                if (type == null && typeof(T).IsInterface && !string.IsNullOrEmpty(invoker))
                    type = typeof(T).Assembly.GetType(invoker.Replace('/', '+'), true);
                if (type == null && typeof(T) != typeof(Object))
                    throw new InvalidCastException("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance(handle) + "' to type '" + typeof(T).FullName + "'.");
                result = (T)Activator.CreateInstance(type ?? typeof(Object), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DoNotWrapExceptions,
                    null, new object[] { handle, JniHandleOwnership.DoNotTransfer }, null);
            }
            if (transfer == JniHandleOwnership.TransferLocalRef)
                JNIEnv.DeleteLocalRef(handle);
            return result;
        }
    }
}
