/*
 * Exposes a Java logging class to C# by marshalling each call across JNI. Static members
 * (Instance, D, Http, Rtsp) go through _members.StaticMethods, while the instance members (Debug,
 * the Debug_ variants, Error, SetCurrentDebugMode) go through _members.InstanceMethods on an
 * object normally obtained from Instance. Each string argument is copied into a new Java string
 * and packed, together with any int or object handle, into a stack-allocated argument array. The
 * Java method is then found by a "name.signature" key. The local string reference is released in a
 * finally block, so it is freed whether the Java call returns or throws.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Melvarel.Valteto
{

    /// <java-name>com/melvarel/valteto/DebugMessage</java-name>
    [global::Android.Runtime.Register ("com/melvarel/valteto/DebugMessage", DoNotGenerateAcw=true)]
    public sealed class DebugMessage : global::Java.Lang.Object
    {
        /// <summary>
        /// Member table for the Java class com/melvarel/valteto/DebugMessage. Every static and
        /// instance call below resolves its Java method through this table, using the
        /// name-plus-JNI-signature keys passed to it.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/melvarel/valteto/DebugMessage", typeof (DebugMessage));

        /// <summary>
        /// Hides the base class_ref with the handle of the Java class itself, taken from _members,
        /// not the class of any particular instance.
        /// </summary>
        internal new static nint class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Hands the shared member table to the Java.Lang.Object base, so the base invocation
        /// helpers use this class's Java mapping.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Reports the statically bound DebugMessage Java class to the base class, rather than a
        /// per-instance runtime class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override nint ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// Reports the managed type registered with _members, which pairs with ThresholdClass
        /// above.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java object handle; transfer says whether the wrapper takes over the
        /// JNI reference. Because this is the only constructor and it is internal, code outside
        /// this assembly gets instances through Instance.
        /// </summary>
        internal DebugMessage (nint javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Reads call the static Java getInstance() every time; no managed field caches the result.
        /// </summary>
        public static unsafe global::Com.Melvarel.Valteto.DebugMessage Instance {
            // Metadata.xml XPath method reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/method[@name='getInstance' and count(parameter)=0]"
            [global::Android.Runtime.Register ("getInstance", "()Lcom/melvarel/valteto/DebugMessage;", "")]
            get {
                // The call returns a local reference, and TransferLocalRef passes ownership of it
                // to GetObject, which maps it to a managed DebugMessage. That is why no
                // DeleteLocalRef follows here.
                return global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.DebugMessage> (_members.StaticMethods.InvokeObjectMethod ("getInstance.()Lcom/melvarel/valteto/DebugMessage;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        // Metadata.xml XPath method reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/method[@name='d' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("d", "(Ljava/lang/String;)V", "")]
        public static unsafe void D (string message)
        {
            // Copies the .NET string into a new Java string. The resulting local reference must be
            // freed, which the finally block does.
            IntPtr native_message = JNIEnv.NewString (message);
            try {
                // One-slot argument buffer on the stack that disappears when the method returns.
                // Its length must match the parameter count in the JNI signature passed below.
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_message);
                // Calls the static Java d(String). The key joins the method name and JNI
                // signature, so any change to the Java parameter list needs a matching change to
                // this string.
                _members.StaticMethods.InvokeVoidMethod ("d.(Ljava/lang/String;)V", __args);
            } finally {
                // Runs even when the Java call throws, so repeated logging calls do not keep
                // filling the JNI local reference table.
                JNIEnv.DeleteLocalRef (native_message);
            }
        }

        // Metadata.xml XPath method reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/method[@name='d' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
        [global::Android.Runtime.Register ("d", "(Ljava/lang/String;I)V", "")]
        public static unsafe void D (string message, int mode)
        {
            // Two-argument overload of D; the message is marshalled exactly as in the one-argument
            // form, with mode added.
            IntPtr native_message = JNIEnv.NewString (message);
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_message);
                // mode crosses as a Java int, unchanged. The class defines DebugAll 0, DebugNormal
                // 1, DebugHttpCmd 2, DebugIo 4, DebugActivity 8, DebugException 16, DebugViewRect
                // 32, DebugStremer 64, DebugPager 128, DebugNotification 256, DebugOnvif 1024 and
                // DebugNone 2048. Apart from 0, each is a single bit, so for example DebugHttpCmd
                // | DebugIo is 6 and keeps both bits.
                __args [1] = new JniArgumentValue (mode);
                // The signature (Ljava/lang/String;I)V selects the two-argument Java d rather than
                // the one-argument overload above.
                _members.StaticMethods.InvokeVoidMethod ("d.(Ljava/lang/String;I)V", __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_message);
            }
        }

        // Metadata.xml XPath method reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/method[@name='debug' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("debug", "(Ljava/lang/String;)V", "")]
        public unsafe void Debug (string message)
        {
            // Instance counterpart of D; it needs a DebugMessage object, normally the one returned
            // by Instance.
            IntPtr native_message = JNIEnv.NewString (message);
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_message);
                // InvokeAbstractVoidMethod finds debug on the Java object's runtime class and
                // calls it virtually, with this as the target.
                _members.InstanceMethods.InvokeAbstractVoidMethod ("debug.(Ljava/lang/String;)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_message);
            }
        }

        // Metadata.xml XPath method reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/method[@name='debug' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int']]"
        [global::Android.Runtime.Register ("debug", "(Ljava/lang/String;I)V", "")]
        public unsafe void Debug (string message, int mode)
        {
            IntPtr native_message = JNIEnv.NewString (message);
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
                __args [0] = new JniArgumentValue (native_message);
                __args [1] = new JniArgumentValue (mode);
                // Same dispatch as the one-argument Debug, with mode placed in the second slot as
                // a Java int.
                _members.InstanceMethods.InvokeAbstractVoidMethod ("debug.(Ljava/lang/String;I)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_message);
            }
        }

        /// <summary>
        /// <para>Add debug message to activity</para>
        /// </summary>
        /// <java-name>debug_ACTIVITY</java-name>
        [global::Android.Runtime.Register ("debug_ACTIVITY", "(Ljava/lang/String;)V", "")]
        public unsafe void Debug_ACTIVITY (string message)
        {
            // Calls debug_ACTIVITY on this instance. This and the other Debug_ variants below take
            // only a message and differ only in the Java method name they pass.
            IntPtr native_message = JNIEnv.NewString (message);
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_message);
                // The name in the key must match the Java method exactly, including its casing and
                // underscore.
                _members.InstanceMethods.InvokeAbstractVoidMethod ("debug_ACTIVITY.(Ljava/lang/String;)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_message);
            }
        }

        /// <summary>
        /// <para>Add exception message</para>
        /// </summary>
        /// <java-name>debug_EXCEPTION</java-name>
        [global::Android.Runtime.Register ("debug_EXCEPTION", "(Ljava/lang/String;)V", "")]
        public unsafe void Debug_EXCEPTION (string message)
        {
            IntPtr native_message = JNIEnv.NewString (message);
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_message);
                // Same marshalling aimed at debug_EXCEPTION, which carries only a message string;
                // Error below also passes a Throwable and a mode.
                _members.InstanceMethods.InvokeAbstractVoidMethod ("debug_EXCEPTION.(Ljava/lang/String;)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_message);
            }
        }

        /// <summary>
        /// <para>Add debug message to http</para>
        /// </summary>
        /// <java-name>debug_HTTP</java-name>
        [global::Android.Runtime.Register ("debug_HTTP", "(Ljava/lang/String;)V", "")]
        public unsafe void Debug_HTTP (string message)
        {
            IntPtr native_message = JNIEnv.NewString (message);
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_message);
                // Instance call to debug_HTTP. It is separate from the static Http method further
                // down, which calls a static Java http.
                _members.InstanceMethods.InvokeAbstractVoidMethod ("debug_HTTP.(Ljava/lang/String;)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_message);
            }
        }

        /// <summary>
        /// <para>Add debug message to IO</para>
        /// </summary>
        /// <java-name>debug_IO</java-name>
        [global::Android.Runtime.Register ("debug_IO", "(Ljava/lang/String;)V", "")]
        public unsafe void Debug_IO (string message)
        {
            IntPtr native_message = JNIEnv.NewString (message);
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_message);
                // Instance call to debug_IO; the message is its only argument.
                _members.InstanceMethods.InvokeAbstractVoidMethod ("debug_IO.(Ljava/lang/String;)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_message);
            }
        }

        /// <summary>
        /// <para>Add debug message to notification</para>
        /// </summary>
        /// <java-name>debug_NOTIFICATION</java-name>
        [global::Android.Runtime.Register ("debug_NOTIFICATION", "(Ljava/lang/String;)V", "")]
        public unsafe void Debug_NOTIFICATION (string message)
        {
            IntPtr native_message = JNIEnv.NewString (message);
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_message);
                // Instance call to debug_NOTIFICATION; the marshalling is the same as in the other
                // single-string variants.
                _members.InstanceMethods.InvokeAbstractVoidMethod ("debug_NOTIFICATION.(Ljava/lang/String;)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_message);
            }
        }

        /// <summary>
        /// <para>Add debug message to onvif</para>
        /// </summary>
        /// <java-name>debug_ONVIF</java-name>
        [global::Android.Runtime.Register ("debug_ONVIF", "(Ljava/lang/String;)V", "")]
        public unsafe void Debug_ONVIF (string message)
        {
            IntPtr native_message = JNIEnv.NewString (message);
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_message);
                // Instance call to debug_ONVIF.
                _members.InstanceMethods.InvokeAbstractVoidMethod ("debug_ONVIF.(Ljava/lang/String;)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_message);
            }
        }

        /// <summary>
        /// <para>Add debug message to pager</para>
        /// </summary>
        /// <java-name>debug_PAGER</java-name>
        [global::Android.Runtime.Register ("debug_PAGER", "(Ljava/lang/String;)V", "")]
        public unsafe void Debug_PAGER (string message)
        {
            IntPtr native_message = JNIEnv.NewString (message);
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_message);
                // Instance call to debug_PAGER.
                _members.InstanceMethods.InvokeAbstractVoidMethod ("debug_PAGER.(Ljava/lang/String;)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_message);
            }
        }

        /// <summary>
        /// <para>Add debug message to streamer</para>
        /// </summary>
        /// <java-name>debug_STREMER</java-name>
        [global::Android.Runtime.Register ("debug_STREMER", "(Ljava/lang/String;)V", "")]
        public unsafe void Debug_STREMER (string message)
        {
            IntPtr native_message = JNIEnv.NewString (message);
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_message);
                // Instance call to debug_STREMER; the key uses that exact spelling.
                _members.InstanceMethods.InvokeAbstractVoidMethod ("debug_STREMER.(Ljava/lang/String;)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_message);
            }
        }

        /// <summary>
        /// <para>Add debug message to view rect</para>
        /// </summary>
        /// <java-name>debug_VIEW_RECT</java-name>
        [global::Android.Runtime.Register ("debug_VIEW_RECT", "(Ljava/lang/String;)V", "")]
        public unsafe void Debug_VIEW_RECT (string message)
        {
            IntPtr native_message = JNIEnv.NewString (message);
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_message);
                // Instance call to debug_VIEW_RECT, the last of the single-string variants.
                _members.InstanceMethods.InvokeAbstractVoidMethod ("debug_VIEW_RECT.(Ljava/lang/String;)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_message);
            }
        }

        // Metadata.xml XPath field reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/field[@name='DEBUG_ACTIVITY']"
        [Register ("DEBUG_ACTIVITY")]
        public const int DebugActivity = 8;

        // Metadata.xml XPath field reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/field[@name='DEBUG_ALL']"
        [Register ("DEBUG_ALL")]
        public const int DebugAll = 0;

        // Metadata.xml XPath field reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/field[@name='DEBUG_EXCEPTION']"
        [Register ("DEBUG_EXCEPTION")]
        public const int DebugException = 16;

        // Metadata.xml XPath field reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/field[@name='DEBUG_HTTP_CMD']"
        [Register ("DEBUG_HTTP_CMD")]
        public const int DebugHttpCmd = 2;

        // Metadata.xml XPath field reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/field[@name='DEBUG_IO']"
        [Register ("DEBUG_IO")]
        public const int DebugIo = 4;

        // Metadata.xml XPath field reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/field[@name='DEBUG_NONE']"
        [Register ("DEBUG_NONE")]
        public const int DebugNone = 2048;

        // Metadata.xml XPath field reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/field[@name='DEBUG_NORMAL']"
        [Register ("DEBUG_NORMAL")]
        public const int DebugNormal = 1;

        // Metadata.xml XPath field reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/field[@name='DEBUG_NOTIFICATION']"
        [Register ("DEBUG_NOTIFICATION")]
        public const int DebugNotification = 256;

        // Metadata.xml XPath field reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/field[@name='DEBUG_ONVIF']"
        [Register ("DEBUG_ONVIF")]
        public const int DebugOnvif = 1024;

        // Metadata.xml XPath field reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/field[@name='DEBUG_PAGER']"
        [Register ("DEBUG_PAGER")]
        public const int DebugPager = 128;

        // Metadata.xml XPath field reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/field[@name='DEBUG_STREMER']"
        [Register ("DEBUG_STREMER")]
        public const int DebugStremer = 64;

        // Metadata.xml XPath field reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/field[@name='DEBUG_VIEW_RECT']"
        [Register ("DEBUG_VIEW_RECT")]
        public const int DebugViewRect = 32;

        // Metadata.xml XPath method reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/method[@name='error' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='int'] and parameter[3][@type='java.lang.Throwable']]"
        [global::Android.Runtime.Register ("error", "(Ljava/lang/String;ILjava/lang/Throwable;)V", "")]
        public unsafe void Error (string message, int mode, global::Java.Lang.Throwable error)
        {
            // Passes a message, a mode and an optional Java Throwable to the Java error method on
            // this instance.
            IntPtr native_message = JNIEnv.NewString (message);
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
                __args [0] = new JniArgumentValue (native_message);
                __args [1] = new JniArgumentValue (mode);
                // A null error is sent as IntPtr.Zero, a null JNI reference. Otherwise the
                // wrapper's existing handle is passed as is, with no new reference created.
                __args [2] = new JniArgumentValue (error == null ? IntPtr.Zero : error.Handle);
                _members.InstanceMethods.InvokeAbstractVoidMethod ("error.(Ljava/lang/String;ILjava/lang/Throwable;)V", this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_message);
                // Keeps the managed error wrapper reachable until after the call, so it cannot be
                // collected, and its handle released, while Java is still using the raw handle
                // stored in __args.
                GC.KeepAlive (error);
            }
        }

        // Metadata.xml XPath method reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/method[@name='http' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("http", "(Ljava/lang/String;)V", "")]
        public static unsafe void Http (string message)
        {
            // Static call to Java http(String); unlike Debug_HTTP, it needs no instance.
            IntPtr native_message = JNIEnv.NewString (message);
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_message);
                _members.StaticMethods.InvokeVoidMethod ("http.(Ljava/lang/String;)V", __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_message);
            }
        }

        // Metadata.xml XPath method reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/method[@name='rtsp' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [global::Android.Runtime.Register ("rtsp", "(Ljava/lang/String;)V", "")]
        public static unsafe void Rtsp (string message)
        {
            // Static call to Java rtsp(String), using the same string marshalling as Http.
            IntPtr native_message = JNIEnv.NewString (message);
            try {
                global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_message);
                _members.StaticMethods.InvokeVoidMethod ("rtsp.(Ljava/lang/String;)V", __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_message);
            }
        }

        // Metadata.xml XPath method reference: path="/package[@name='com.melvarel.valteto']/class[@name='DebugMessage']/method[@name='setCurrentDebugMode' and count(parameter)=1 and parameter[1][@type='int']]"
        [global::Android.Runtime.Register ("setCurrentDebugMode", "(I)V", "")]
        public unsafe void SetCurrentDebugMode (int mode)
        {
            // With no string argument there is no local reference to release, so this method needs
            // no try/finally.
            global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
            __args [0] = new JniArgumentValue (mode);
            // Any int is forwarded as is to setCurrentDebugMode on this instance; the constants
            // listed at the two-argument D are the values this class defines.
            _members.InstanceMethods.InvokeAbstractVoidMethod ("setCurrentDebugMode.(I)V", this, __args);
        }
    }
}
