// Stand-in for Java.Interop: peer members (constructors, methods and fields by "name.signature")
// and the event helper of the bindings, over the in-memory Java VM (JavaVm).
using System;
using System.Runtime.InteropServices;
using Android.Runtime;

namespace Java.Interop
{
    public interface IJavaPeerable : IDisposable
    {
    }

    /// <summary>
    /// This stub holds only the handle, whereas Java.Interop's struct also records whether the
    /// reference is local, global or weak global.
    /// </summary>
    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }
    }

    // One JNI argument (jvalue).
    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        /// <summary>
        /// This stub holds only bool, int, long, float and reference values, whereas Java.Interop's
        /// jvalue also has byte, char, short and double constructors.
        /// </summary>
        [FieldOffset(0)] bool z;
        [FieldOffset(0)] int i;
        [FieldOffset(0)] long j;
        [FieldOffset(0)] float f;
        [FieldOffset(0)] IntPtr l;

        public JniArgumentValue(bool value)
        {
            this = default;
            z = value;
        }

        public JniArgumentValue(int value)
        {
            this = default;
            i = value;
        }

        public JniArgumentValue(long value)
        {
            this = default;
            j = value;
        }

        public JniArgumentValue(float value)
        {
            this = default;
            f = value;
        }

        public JniArgumentValue(IntPtr value)
        {
            this = default;
            l = value;
        }

        public JniArgumentValue(IJavaPeerable value)
        {
            this = default;
            l = value == null ? IntPtr.Zero : ((IJavaObject)value).Handle;
        }

        internal object ToJava(string descriptor)
        {
            switch (descriptor)
            {
                case "Z": return z;
                case "I": return i;
                case "J": return j;
                case "F": return f;
                default: return JavaVm.Target(l);
            }
        }

        internal static unsafe object[] ToJava(string signature, JniArgumentValue* args)
        {
            var descriptors = JavaVm.Parameters(signature, out _);
            var values = new object[descriptors.Count];
            for (int k = 0; k < values.Length; k++)
                values[k] = args[k].ToJava(descriptors[k]);
            return values;
        }
    }

    public sealed class JniType
    {
        public JniType(string name)
        {
            PeerReference = new JniObjectReference(JavaVm.NewRef(JavaVm.FindClass(name)));
        }

        public JniObjectReference PeerReference { get; }

        internal JavaClass Class
        {
            get { return (JavaClass)JavaVm.Target(PeerReference.Handle); }
        }
    }

    public class JniPeerMembers
    {
        readonly string jniPeerTypeName;
        JniType jniPeerType;

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            this.jniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods(this);
            InstanceFields = new JniInstanceFields();
        }

        public Type ManagedPeerType { get; }

        // Looked up on first use, as the Java class need not be loaded before then.
        public JniType JniPeerType
        {
            get { return jniPeerType ?? (jniPeerType = new JniType(jniPeerTypeName)); }
        }

        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniInstanceFields InstanceFields { get; }

        static object Self(IJavaPeerable self)
        {
            return JavaVm.Target(((IJavaObject)self).Handle);
        }

        // "name.(sig)R" -> name and signature.
        static object Call(object target, Type type, string id, bool isStatic, object[] args)
        {
            int dot = id.IndexOf('.');
            return JavaVm.Run(JavaVm.Find(type, id.Substring(0, dot), id.Substring(dot + 1), isStatic), target, args);
        }

        static unsafe object Invoke(string id, IJavaPeerable self, JniArgumentValue* args)
        {
            object target = Self(self);
            return Call(target, target.GetType(), id, false, JniArgumentValue.ToJava(id.Substring(id.IndexOf('.') + 1), args));
        }

        /// <summary>
        /// This stub has only object, int, bool, float and void instance calls, whereas
        /// Java.Interop's class covers every JNI return type.
        /// </summary>
        public sealed class JniInstanceMethods
        {
            readonly JniPeerMembers members;

            internal JniInstanceMethods(JniPeerMembers members)
            {
                this.members = members;
            }

            // Allocates an object of the Java class of declaringType (the peer's own class when a
            // managed subclass has none); FinishCreateInstance then runs the constructor on it.
            public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* args)
            {
                JavaClass cls = members.JniPeerType.Class;
                var register = (RegisterAttribute)Attribute.GetCustomAttribute(declaringType, typeof(RegisterAttribute), false);
                if (declaringType != members.ManagedPeerType && register != null)
                    cls = JavaVm.FindClass(register.Name);
                return new JniObjectReference(JavaVm.NewRef(JavaVm.Allocate(cls)));
            }

            public unsafe void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* args)
            {
                object target = Self(self);
                JavaVm.Run(JavaVm.Find(target.GetType(), null, constructorSignature, false), target, JniArgumentValue.ToJava(constructorSignature, args));
            }

            public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* args)
            {
                return new JniObjectReference(JavaVm.NewRef(Invoke(encodedMember, self, args)));
            }

            public unsafe int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* args)
            {
                return (int)Invoke(encodedMember, self, args);
            }

            public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* args)
            {
                return (bool)Invoke(encodedMember, self, args);
            }

            public unsafe float InvokeVirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* args)
            {
                return (float)Invoke(encodedMember, self, args);
            }

            public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* args)
            {
                Invoke(encodedMember, self, args);
            }

            public unsafe void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* args)
            {
                Invoke(encodedMember, self, args);
            }
        }

        /// <summary>
        /// This stub has only void, object and float static calls, whereas Java.Interop's class
        /// covers every JNI return type.
        /// </summary>
        public sealed class JniStaticMethods
        {
            readonly JniPeerMembers members;

            internal JniStaticMethods(JniPeerMembers members)
            {
                this.members = members;
            }

            unsafe object Invoke(string id, JniArgumentValue* args)
            {
                return Call(null, members.JniPeerType.Class.Type, id, true, JniArgumentValue.ToJava(id.Substring(id.IndexOf('.') + 1), args));
            }

            public unsafe void InvokeVoidMethod(string encodedMember, JniArgumentValue* args)
            {
                Invoke(encodedMember, args);
            }

            public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* args)
            {
                return new JniObjectReference(JavaVm.NewRef(Invoke(encodedMember, args)));
            }

            public unsafe float InvokeSingleMethod(string encodedMember, JniArgumentValue* args)
            {
                return (float)Invoke(encodedMember, args);
            }
        }

        // Fields by "name.descriptor", read and written on the Java object.
        public sealed class JniInstanceFields
        {
            /// <summary>
            /// This stub reads and writes only int, bool and object fields, whereas Java.Interop's
            /// class covers every JNI field type.
            /// </summary>
            internal JniInstanceFields()
            {
            }

            static object Get(string id, IJavaPeerable self)
            {
                object target = Self(self);
                return JavaVm.Field(target, id).GetValue(target);
            }

            static void Set(string id, IJavaPeerable self, object value)
            {
                object target = Self(self);
                JavaVm.Field(target, id).SetValue(target, value);
            }

            public int GetInt32Value(string encodedMember, IJavaPeerable self)
            {
                return (int)Get(encodedMember, self);
            }

            public bool GetBooleanValue(string encodedMember, IJavaPeerable self)
            {
                return (bool)Get(encodedMember, self);
            }

            public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self)
            {
                return new JniObjectReference(JavaVm.NewRef(Get(encodedMember, self)));
            }

            public void SetValue(string encodedMember, IJavaPeerable self, int value)
            {
                Set(encodedMember, self, value);
            }

            public void SetValue(string encodedMember, IJavaPeerable self, bool value)
            {
                Set(encodedMember, self, value);
            }

            public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value)
            {
                Set(encodedMember, self, JavaVm.Target(value.Handle));
            }
        }
    }

    // Ties a binding's C# event to the one Java listener (an implementor) behind it.
    public static class EventHelper
    {
        // The first handler makes the implementor and sets it as the Java listener; each handler
        // is then added to it.
        public static void AddEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor> creator,
            Action<TInterface> setListener, Action<TImplementor> add)
            where TImplementor : Java.Lang.Object, TInterface
        {
            var impl = implementor?.Target as TImplementor;
            if (impl == null)
            {
                impl = creator();
                implementor = new WeakReference(impl, true);
                setListener(impl);
            }
            add(impl);
        }

        // After the last handler goes, the Java listener is unset and the implementor released.
        public static void RemoveEventHandler<TInterface, TImplementor>(ref WeakReference implementor, Func<TImplementor, bool> empty,
            Action<TInterface> unsetListener, Action<TImplementor> remove)
            where TImplementor : Java.Lang.Object, TInterface
        {
            var impl = implementor?.Target as TImplementor;
            if (impl == null)
                return;
            remove(impl);
            if (!empty(impl))
                return;
            unsetListener(impl);
            implementor = null;
            impl.Dispose();
        }
    }
}
