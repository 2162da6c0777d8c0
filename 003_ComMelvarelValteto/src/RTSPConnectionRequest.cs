/*
 * Wraps a Java object of class com/melvarel/valteto/RTSPConnectionRequest so .NET code can build
 * one and read its fields. Every getter, the PbKey setter and both constructors reach Java through
 * the one static _members table. Each call is keyed by a "name.signature" string. Each Java method
 * also has a static n_ callback and a Get…Handler factory, named in its Register attribute. These
 * let Java call back into a managed subclass that overrides the property. Strings cross the
 * boundary as JNI local references, which are created just before a call and deleted right after
 * it.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Melvarel.Valteto
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='RTSPConnectionRequest']"
	[Register ("com/melvarel/valteto/RTSPConnectionRequest", DoNotGenerateAcw=true)]
	public class RTSPConnectionRequest : global::Java.Lang.Object {
		/// <summary>
		/// Gives the raw JNI class handle that _members resolved for the Java class. It returns the
		/// same handle as ThresholdClass.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the shared _members table to the Java.Lang.Object base, so base-class JNI calls
		/// use this class's method lookups.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, this tells the base class which Java class and managed type
		/// this binding level stands for.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference rather than creating a new Java object; transfer says
		/// whether this wrapper takes over that reference.
		/// </summary>
		protected RTSPConnectionRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Holds the cached callback delegate; it stays null until Java first asks for the
		/// getAccount handler.
		/// </summary>
		static Delegate cb_getAccount;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this factory by the name given in the Register attribute on the
		/// Account getter. It builds the wrapped delegate once and returns the cached one after
		/// that.
		/// </summary>
		static Delegate GetGetAccountHandler ()
		{
			if (cb_getAccount == null)
				cb_getAccount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAccount);
			return cb_getAccount;
		}

		/// <summary>
		/// Called from Java: it finds the managed peer of native__this without taking its
		/// reference. It reads Account, so a managed override runs. It then returns the value as a
		/// new Java string.
		/// </summary>
		static IntPtr n_GetAccount (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Com.Melvarel.Valteto.RTSPConnectionRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Account);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java getAccount virtually, so a Java subclass override is honoured. The
		/// returned Java string is converted to a .NET string.
		/// </summary>
		public virtual unsafe string Account {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='RTSPConnectionRequest']/method[@name='getAccount' and count(parameter)=0]"
			[Register ("getAccount", "()Ljava/lang/String;", "GetGetAccountHandler")]
			get {
				// The key is the Java method name joined by a dot to its JNI signature; here
				// "()Ljava/lang/String;" means no arguments, returning String.
				const string __id = "getAccount.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef makes the conversion release the local reference returned by
				// the call, so repeated reads do not pile up references.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getChannel;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds and caches the callback that lets Java reach a managed override of
		/// Channel.
		/// </summary>
		static Delegate GetGetChannelHandler ()
		{
			if (cb_getChannel == null)
				cb_getChannel = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetChannel);
			return cb_getChannel;
		}

		/// <summary>
		/// Reads Channel from the managed peer; an int goes back to Java as is, with no reference
		/// to manage.
		/// </summary>
		static int n_GetChannel (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<Com.Melvarel.Valteto.RTSPConnectionRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Channel;
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads the Java int returned by getChannel; the "()I" signature means no arguments,
		/// returning int.
		/// </summary>
		public virtual unsafe int Channel {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='RTSPConnectionRequest']/method[@name='getChannel' and count(parameter)=0]"
			[Register ("getChannel", "()I", "GetGetChannelHandler")]
			get {
				const string __id = "getChannel.()I";
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		static Delegate cb_getCloudCookie;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds and caches the callback that lets Java reach a managed override of
		/// CloudCookie.
		/// </summary>
		static Delegate GetGetCloudCookieHandler ()
		{
			if (cb_getCloudCookie == null)
				cb_getCloudCookie = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCloudCookie);
			return cb_getCloudCookie;
		}

		/// <summary>
		/// Reads CloudCookie from the managed peer and returns it to Java as a new Java string.
		/// </summary>
		static IntPtr n_GetCloudCookie (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Com.Melvarel.Valteto.RTSPConnectionRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).CloudCookie);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java getCloudCookie and converts the returned Java string, releasing its local
		/// reference.
		/// </summary>
		public virtual unsafe string CloudCookie {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='RTSPConnectionRequest']/method[@name='getCloudCookie' and count(parameter)=0]"
			[Register ("getCloudCookie", "()Ljava/lang/String;", "GetGetCloudCookieHandler")]
			get {
				const string __id = "getCloudCookie.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_isLive;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds and caches the callback that lets Java reach a managed override of IsLive.
		/// </summary>
		static Delegate GetIsLiveHandler ()
		{
			if (cb_isLive == null)
				cb_isLive = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsLive);
			return cb_isLive;
		}

		/// <summary>
		/// Reads IsLive from the managed peer; the bool goes back to Java directly.
		/// </summary>
		static bool n_IsLive (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<Com.Melvarel.Valteto.RTSPConnectionRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsLive;
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java isLive; "()Z" means no arguments, returning boolean, so no reference
		/// cleanup is needed.
		/// </summary>
		public virtual unsafe bool IsLive {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='RTSPConnectionRequest']/method[@name='isLive' and count(parameter)=0]"
			[Register ("isLive", "()Z", "GetIsLiveHandler")]
			get {
				const string __id = "isLive.()Z";
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		static Delegate cb_isMainStream;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds and caches the callback that lets Java reach a managed override of
		/// IsMainStream.
		/// </summary>
		static Delegate GetIsMainStreamHandler ()
		{
			if (cb_isMainStream == null)
				cb_isMainStream = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsMainStream);
			return cb_isMainStream;
		}

		/// <summary>
		/// Reads IsMainStream from the managed peer and returns it to Java as a boolean.
		/// </summary>
		static bool n_IsMainStream (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<Com.Melvarel.Valteto.RTSPConnectionRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).IsMainStream;
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java isMainStream, with the same boolean pattern as IsLive.
		/// </summary>
		public virtual unsafe bool IsMainStream {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='RTSPConnectionRequest']/method[@name='isMainStream' and count(parameter)=0]"
			[Register ("isMainStream", "()Z", "GetIsMainStreamHandler")]
			get {
				const string __id = "isMainStream.()Z";
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		static Delegate cb_getPassword;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds and caches the callback that lets Java reach a managed override of
		/// Password.
		/// </summary>
		static Delegate GetGetPasswordHandler ()
		{
			if (cb_getPassword == null)
				cb_getPassword = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPassword);
			return cb_getPassword;
		}

		/// <summary>
		/// Reads Password from the managed peer and returns it to Java as a new Java string.
		/// </summary>
		static IntPtr n_GetPassword (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Com.Melvarel.Valteto.RTSPConnectionRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Password);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java getPassword and converts the returned Java string, releasing its local
		/// reference.
		/// </summary>
		public virtual unsafe string Password {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='RTSPConnectionRequest']/method[@name='getPassword' and count(parameter)=0]"
			[Register ("getPassword", "()Ljava/lang/String;", "GetGetPasswordHandler")]
			get {
				const string __id = "getPassword.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getPbKey;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds and caches the callback for the PbKey getter.
		/// </summary>
		static Delegate GetGetPbKeyHandler ()
		{
			if (cb_getPbKey == null)
				cb_getPbKey = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPbKey);
			return cb_getPbKey;
		}

		/// <summary>
		/// Reads PbKey from the managed peer and returns it to Java as a new Java string.
		/// </summary>
		static IntPtr n_GetPbKey (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Com.Melvarel.Valteto.RTSPConnectionRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).PbKey);
		}
#pragma warning restore 0169

		/// <summary>
		/// Holds the cached callback for the PbKey setter, kept apart from the getter's field
		/// because the signature differs.
		/// </summary>
		static Delegate cb_setPbKey_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSetPbKey_Ljava_lang_String_Handler ()
		{
			if (cb_setPbKey_Ljava_lang_String_ == null)
				cb_setPbKey_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetPbKey_Ljava_lang_String_);
			return cb_setPbKey_Ljava_lang_String_;
		}

		/// <summary>
		/// Called from Java when setPbKey is invoked on an object with a managed peer. It assigns
		/// through the managed property, so an override of the setter runs.
		/// </summary>
		static void n_SetPbKey_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_key)
		{
			global::Com.Melvarel.Valteto.RTSPConnectionRequest __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.RTSPConnectionRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer leaves native_key alone, because that reference belongs to the Java
			// caller and must not be freed here.
			string key = JNIEnv.GetString (native_key, JniHandleOwnership.DoNotTransfer);
			__this.PbKey = key;
		}
#pragma warning restore 0169

		/// <summary>
		/// The only property here with a setter; each accessor carries its own Register attribute
		/// and its own handler.
		/// </summary>
		public virtual unsafe string PbKey {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='RTSPConnectionRequest']/method[@name='getPbKey' and count(parameter)=0]"
			[Register ("getPbKey", "()Ljava/lang/String;", "GetGetPbKeyHandler")]
			get {
				const string __id = "getPbKey.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='RTSPConnectionRequest']/method[@name='setPbKey' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setPbKey", "(Ljava/lang/String;)V", "GetSetPbKey_Ljava_lang_String_Handler")]
			set {
				// Converts the .NET value into a new Java string local reference that the call
				// below can pass.
				IntPtr native_value = JNIEnv.NewString (value);
				// The one argument lives on the stack, so no heap block has to be freed after the
				// call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_value);
				const string __id = "setPbKey.(Ljava/lang/String;)V";
				// The finally block deletes the local reference even if the Java setter throws.
				try {
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		static Delegate cb_getURI;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds and caches the callback that lets Java reach a managed override of URI.
		/// </summary>
		static Delegate GetGetURIHandler ()
		{
			if (cb_getURI == null)
				cb_getURI = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetURI);
			return cb_getURI;
		}

		/// <summary>
		/// Reads URI from the managed peer and returns it to Java as a new Java string.
		/// </summary>
		static IntPtr n_GetURI (IntPtr jnienv, IntPtr native__this)
		{
			return JNIEnv.NewString (global::Java.Lang.Object.GetObject<Com.Melvarel.Valteto.RTSPConnectionRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).URI);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java getURI and converts the returned Java string, releasing its local
		/// reference.
		/// </summary>
		public virtual unsafe string URI {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='RTSPConnectionRequest']/method[@name='getURI' and count(parameter)=0]"
			[Register ("getURI", "()Ljava/lang/String;", "GetGetURIHandler")]
			get {
				const string __id = "getURI.()Ljava/lang/String;";
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getisCloud;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds and caches the callback for getisCloud, which is bound as a method rather
		/// than a property.
		/// </summary>
		static Delegate GetGetisCloudHandler ()
		{
			if (cb_getisCloud == null)
				cb_getisCloud = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetisCloud);
			return cb_getisCloud;
		}

		/// <summary>
		/// Calls the managed GetisCloud method on the peer, so an override of it runs, and returns
		/// the bool.
		/// </summary>
		static bool n_GetisCloud (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<Com.Melvarel.Valteto.RTSPConnectionRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetisCloud ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='RTSPConnectionRequest']/method[@name='getisCloud' and count(parameter)=0]"
		[Register ("getisCloud", "()Z", "GetGetisCloudHandler")]
		public virtual unsafe bool GetisCloud ()
		{
			// Calls the Java getisCloud and returns its boolean directly.
			const string __id = "getisCloud.()Z";
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		static Delegate cb_getmRTSP_port;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds and caches the callback for getmRTSP_port, bound as a method.
		/// </summary>
		static Delegate GetGetmRTSP_portHandler ()
		{
			if (cb_getmRTSP_port == null)
				cb_getmRTSP_port = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetmRTSP_port);
			return cb_getmRTSP_port;
		}

		/// <summary>
		/// Calls the managed GetmRTSP_port on the peer and returns the int to Java.
		/// </summary>
		static int n_GetmRTSP_port (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<Com.Melvarel.Valteto.RTSPConnectionRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).GetmRTSP_port ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='RTSPConnectionRequest']/method[@name='getmRTSP_port' and count(parameter)=0]"
		[Register ("getmRTSP_port", "()I", "GetGetmRTSP_portHandler")]
		public virtual unsafe int GetmRTSP_port ()
		{
			// Calls the Java getmRTSP_port and returns its int directly.
			const string __id = "getmRTSP_port.()I";
			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}

		/// <summary>
		/// The lookup table for the Java class path, shared by every member above. It resolves each
		/// method ID from its "name.signature" key.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/melvarel/valteto/RTSPConnectionRequest", typeof (global::Com.Melvarel.Valteto.RTSPConnectionRequest));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='RTSPConnectionRequest']/constructor[@name='RTSPConnectionRequest' and count(parameter)=9 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='int'] and parameter[5][@type='boolean'] and parameter[6][@type='boolean'] and parameter[7][@type='int'] and parameter[8][@type='boolean'] and parameter[9][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;IZZIZLjava/lang/String;)V", "")]
		public unsafe RTSPConnectionRequest (string uri, string acc, string pass, int ch, bool main, bool live, int rtsp_port, bool cloud, string cookie) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// When a handle is already set, for example when Java created the object and .NET is
			// only attaching a wrapper, no second Java instance is made.
			if (Handle != IntPtr.Zero)
				return;

			// The four string arguments become Java local references first; the int and bool
			// arguments need no conversion.
			IntPtr native_uri = JNIEnv.NewString (uri);
			IntPtr native_acc = JNIEnv.NewString (acc);
			IntPtr native_pass = JNIEnv.NewString (pass);
			IntPtr native_cookie = JNIEnv.NewString (cookie);
			try {
				// The nine arguments follow the signature order: three Strings, I, Z, Z, I, Z,
				// String. So ch sits at index 3 and rtsp_port at index 6.
				JniArgumentValue* __args = stackalloc JniArgumentValue [9];
				__args [0] = new JniArgumentValue (native_uri);
				__args [1] = new JniArgumentValue (native_acc);
				__args [2] = new JniArgumentValue (native_pass);
				__args [3] = new JniArgumentValue (ch);
				__args [4] = new JniArgumentValue (main);
				__args [5] = new JniArgumentValue (live);
				__args [6] = new JniArgumentValue (rtsp_port);
				__args [7] = new JniArgumentValue (cloud);
				__args [8] = new JniArgumentValue (native_cookie);
				// Creation runs in steps. StartCreateInstance returns the new Java object,
				// SetHandle binds it to this wrapper, then FinishCreateInstance completes the
				// constructor call with the same arguments.
				var __rm = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;IZZIZLjava/lang/String;)V", this.GetType (), __args);
				// TransferLocalRef lets the wrapper take over the returned local reference and
				// keep its own reference in its place.
				SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;IZZIZLjava/lang/String;)V", this, __args);
			} finally {
				// These deletes run even if creation throws; they free only the strings built
				// above, not the object handle.
				JNIEnv.DeleteLocalRef (native_uri);
				JNIEnv.DeleteLocalRef (native_acc);
				JNIEnv.DeleteLocalRef (native_pass);
				JNIEnv.DeleteLocalRef (native_cookie);
			}
		}


		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='RTSPConnectionRequest']/constructor[@name='RTSPConnectionRequest' and count(parameter)=10 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='int'] and parameter[5][@type='boolean'] and parameter[6][@type='boolean'] and parameter[7][@type='int'] and parameter[8][@type='java.lang.String'] and parameter[9][@type='boolean'] and parameter[10][@type='java.lang.String']]"
		[Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;IZZILjava/lang/String;ZLjava/lang/String;)V", "")]
		public unsafe RTSPConnectionRequest (string uri, string acc, string pass, int ch, bool main, bool live, int rtsp_port, string pbKey, bool cloud, string cookie) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Differs from the nine-argument constructor only by pbKey, placed between rtsp_port
			// and cloud; the JNI signature gains a String at that spot.
			if (Handle != IntPtr.Zero)
				return;

			// Five string arguments, pbKey included, become Java local references before the call.
			IntPtr native_uri = JNIEnv.NewString (uri);
			IntPtr native_acc = JNIEnv.NewString (acc);
			IntPtr native_pass = JNIEnv.NewString (pass);
			IntPtr native_pbKey = JNIEnv.NewString (pbKey);
			IntPtr native_cookie = JNIEnv.NewString (cookie);
			try {
				// In the ten-argument order, pbKey is at index 7, which moves cloud to 8 and
				// cookie to 9.
				JniArgumentValue* __args = stackalloc JniArgumentValue [10];
				__args [0] = new JniArgumentValue (native_uri);
				__args [1] = new JniArgumentValue (native_acc);
				__args [2] = new JniArgumentValue (native_pass);
				__args [3] = new JniArgumentValue (ch);
				__args [4] = new JniArgumentValue (main);
				__args [5] = new JniArgumentValue (live);
				__args [6] = new JniArgumentValue (rtsp_port);
				__args [7] = new JniArgumentValue (native_pbKey);
				__args [8] = new JniArgumentValue (cloud);
				__args [9] = new JniArgumentValue (native_cookie);
				// Same steps as the other constructor: start, bind the handle, then finish, keyed
				// by the ten-argument signature.
				var __rm = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;IZZILjava/lang/String;ZLjava/lang/String;)V", this.GetType (), __args);
				SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;IZZILjava/lang/String;ZLjava/lang/String;)V", this, __args);
			} finally {
				// All five string local references are deleted whether or not creation succeeds.
				JNIEnv.DeleteLocalRef (native_uri);
				JNIEnv.DeleteLocalRef (native_acc);
				JNIEnv.DeleteLocalRef (native_pass);
				JNIEnv.DeleteLocalRef (native_pbKey);
				JNIEnv.DeleteLocalRef (native_cookie);
			}
		}
	}
}
