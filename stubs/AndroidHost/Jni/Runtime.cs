// Stand-in for Mono.Android's Android.Runtime: the JNI entry points the bindings call, over the
// in-memory Java VM (JavaVm).
using System;
using System.Runtime.InteropServices;
using Java.Interop;

namespace Android.Runtime
{
    public interface IJavaObject : IDisposable
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer,
        TransferLocalRef,
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public RegisterAttribute(string name, string signature, string connector) : this(name)
        {
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }
        public string Signature { get; }
        public string Connector { get; }
        public bool DoNotGenerateAcw { get; set; }
    }

    // One JNI argument (jvalue).
    [StructLayout(LayoutKind.Explicit)]
    public struct JValue
    {
        [FieldOffset(0)] long j;
        [FieldOffset(0)] int i;
        [FieldOffset(0)] IntPtr l;

        public JValue(int value)
        {
            this = default;
            i = value;
        }

        public JValue(long value)
        {
            this = default;
            j = value;
        }

        public JValue(IntPtr value)
        {
            this = default;
            l = value;
        }

        public JValue(IJavaObject value)
        {
            this = default;
            l = value == null ? IntPtr.Zero : value.Handle;
        }

        internal object ToJava(string descriptor)
        {
            switch (descriptor)
            {
                case "I": return i;
                case "J": return j;
                default: return JavaVm.Target(l);
            }
        }
    }

    // Called by 002's Resource.designer.cs at start; the host's libraries carry no resource ids of
    // their own to renumber.
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }

    public static class JNINativeWrapper
    {
        // The real wrapper turns managed exceptions into Java ones at the JNI boundary; here both
        // sides share one stack, so exceptions pass through unchanged.
        public static Delegate CreateDelegate(Delegate dlg)
        {
            return dlg;
        }
    }

    public static class JNIEnv
    {
        public static IntPtr NewString(string text)
        {
            return JavaVm.NewRef(text);
        }

        public static string GetString(IntPtr handle, JniHandleOwnership transfer)
        {
            var text = (string)JavaVm.Target(handle);
            if (transfer == JniHandleOwnership.TransferLocalRef)
                DeleteLocalRef(handle);
            return text;
        }

        /// <summary>
        /// Local and global references live in one table here, so either delete removes any kind of
        /// handle, where JNI keeps local and global references apart.
        /// </summary>
        public static void DeleteLocalRef(IntPtr handle)
        {
            JavaVm.DeleteRef(handle);
        }

        public static void DeleteGlobalRef(IntPtr handle)
        {
            JavaVm.DeleteRef(handle);
        }

        public static IntPtr NewGlobalRef(IntPtr handle)
        {
            return JavaVm.NewRef(JavaVm.Target(handle));
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value)
        {
            return value == null ? IntPtr.Zero : JavaVm.NewRef(JavaVm.Target(value.Handle));
        }

        public static IntPtr GetObjectClass(IntPtr handle)
        {
            return JavaVm.NewRef(JavaVm.ClassOf(JavaVm.Target(handle).GetType()));
        }

        public static bool IsInstanceOf(IntPtr handle, IntPtr klass)
        {
            return ((JavaClass)JavaVm.Target(klass)).Type.IsInstanceOfType(JavaVm.Target(handle));
        }

        public static string GetClassNameFromInstance(IntPtr handle)
        {
            return JavaVm.ClassOf(JavaVm.Target(handle).GetType()).Name.Replace('/', '.');
        }

        public static IntPtr GetMethodID(IntPtr klass, string name, string signature)
        {
            var cls = (JavaClass)JavaVm.Target(klass);
            return JavaVm.MethodId(JavaVm.Find(cls.Type, name, signature, false), signature);
        }

        public static void CallVoidMethod(IntPtr handle, IntPtr methodId)
        {
            JavaVm.Run(JavaVm.Method(methodId).Method, JavaVm.Target(handle), new object[0]);
        }

        public static unsafe void CallVoidMethod(IntPtr handle, IntPtr methodId, JValue* args)
        {
            var method = JavaVm.Method(methodId);
            var descriptors = JavaVm.Parameters(method.Signature, out _);
            var values = new object[descriptors.Count];
            for (int k = 0; k < values.Length; k++)
                values[k] = args[k].ToJava(descriptors[k]);
            JavaVm.Run(method.Method, JavaVm.Target(handle), values);
        }

        // Allocates an object of the Java class; FinishCreateInstance runs its constructor.
        public static IntPtr StartCreateInstance(string jniClassName, string signature, params JValue[] args)
        {
            return JavaVm.NewRef(JavaVm.Allocate(JavaVm.FindClass(jniClassName)));
        }

        public static void FinishCreateInstance(IntPtr handle, string signature, params JValue[] args)
        {
            object target = JavaVm.Target(handle);
            var descriptors = JavaVm.Parameters(signature, out _);
            var values = new object[descriptors.Count];
            for (int k = 0; k < values.Length; k++)
                values[k] = args[k].ToJava(descriptors[k]);
            JavaVm.Run(JavaVm.Find(target.GetType(), null, signature, false), target, values);
        }
    }
}
