/*
 * Exposes a Java RTSP client class to managed code through JNI, and lets Java reach managed
 * overrides of its methods. Each Java method is bound in three parts. A virtual method packs its
 * arguments into a stack-allocated JniArgumentValue array and invokes the Java method through the
 * shared _members table, using a "name.signature" string. A static n_ callback resolves the
 * managed peer from the Java handle and calls that virtual method. A Get...Handler creates the
 * callback delegate on first use and caches it in a static cb_ field. All state lives in the Java
 * object, and the managed side holds only its handle, so every property or method call crosses
 * into Java.
 */
using System;

namespace Com.Melvarel.Valteto{
	/// <summary>
	/// DoNotGenerateAcw = true tells the build not to emit a Java callable wrapper for this type,
	/// because it binds an existing Java class. The registered name must match that Java class
	/// exactly.
	/// </summary>
	[global::Android.Runtime.Register ("com/melvarel/valteto/RTSPClient", DoNotGenerateAcw = true)]
	public class RTSPClient : global::Java.Lang.Object, global::Java.IO.ISerializable {
		/// <summary>
		/// Each of these static callback caches is null until its Get...Handler first runs. After
		/// that the same delegate is returned on every later request, so JNI sees one stable
		/// function per Java method.
		/// </summary>
		static Delegate cb_getUID;
		static Delegate cb_getinitstatus;
		static Delegate cb_initWithInfo_Lcom_melvarel_valteto_RTSPConnectionRequest_;
		static Delegate cb_nativaStopPreview;
		static Delegate cb_nativeSetPreviewSurface_Landroid_view_Surface_;
		static Delegate cb_nativeStartPreview_Z;
		static Delegate cb_needReconnect;
		static Delegate cb_pause;
		static Delegate cb_resume;
		static Delegate cb_run;
		static Delegate cb_setReconnectState_Z;
		static Delegate cb_setSurface_Landroid_view_Surface_;
		static Delegate cb_setView_Lcom_melvarel_valteto_ChannelViewWithTitle_Lcom_melvarel_valteto_AudioPlayer_I;
		static Delegate cb_startPreview_Z;
		static Delegate cb_stop_Z;
		static Delegate cb_stopPreview;

		/// <summary>
		/// Binds a Java instance field, not a method. Nothing is cached on the managed side, so
		/// every get or set reads or writes the live Java boolean.
		/// </summary>
		[global::Android.Runtime.Register ("RTSP_Connected")]
		public bool RTSPConnected {
			get {
				// "RTSP_Connected.Z" is the field name plus its JNI type code. Z means boolean,
				// and it must match the Java declaration or the field lookup fails.
				return _members.InstanceFields.GetBooleanValue("RTSP_Connected.Z", this);
			}
			set {
				_members.InstanceFields.SetValue("RTSP_Connected.Z", this, value);
			}
		}

		/// <summary>
		/// This is the JNI class reference for com/melvarel/valteto/RTSPClient, shared by all
		/// instances. It is owned by the member table and must not be deleted.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			// Virtual invocations compare the object's runtime type with this managed type. When a
			// subclass is calling, the Java method is invoked non-virtually on this class, so base
			// calls do not loop back into the override.
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists. transfer says whether
		/// this wrapper takes ownership of the given JNI reference or leaves it to the caller.
		/// </summary>
		protected RTSPClient (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe RTSPClient () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer) {
			// Handle is already set when the Java object was created first and this constructor
			// runs to attach its managed peer. Returning early keeps that object instead of
			// creating a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() is passed rather than typeof(RTSPClient), so a managed subclass creates an
			// instance of its own Java class. The "()V" signature selects the Java no-argument
			// constructor.
			global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// TransferLocalRef hands the local reference to this object, which keeps its own
			// reference to the Java instance from then on. The reference must not be deleted
			// separately.
			SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			// Construction is split around SetHandle, so this managed object is already bound to
			// the new Java reference when FinishCreateInstance completes creation.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Called through the "GetGetUIDHandler" name in the Register attribute when Java needs the
		/// managed implementation of getUID. CreateDelegate wraps n_GetUID so managed exceptions
		/// are handled before control returns to Java.
		/// </summary>
		static Delegate GetGetUIDHandler () {
			if (cb_getUID == null)
				cb_getUID = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetUID));
			return cb_getUID;
		}

		/// <summary>
		/// Java enters here with its JNI environment and its this pointer. DoNotTransfer finds the
		/// managed peer without taking ownership of a reference that Java still owns.
		/// </summary>
		static int n_GetUID (IntPtr jnienv, IntPtr native__this) {
			var self = global::Java.Lang.Object.GetObject<RTSPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return self.UID;
		}

		public virtual unsafe int UID {
			[global::Android.Runtime.Register ("getUID", "()I", "GetGetUIDHandler")]
			get {
				// "()I" means no arguments and an int result, so args is null. For a plain
				// RTSPClient the call dispatches virtually in Java; for a subclass it targets this
				// class's implementation.
				return _members.InstanceMethods.InvokeVirtualInt32Method ("getUID.()I", this, null);
			}
		}

		static Delegate GetGetinitstatusHandler () {
			if (cb_getinitstatus == null)
				cb_getinitstatus = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_Getinitstatus));
			return cb_getinitstatus;
		}

		/// <summary>
		/// Forwards the Java call to Getinitstatus, so a managed override answers for the Java
		/// object.
		/// </summary>
		static bool n_Getinitstatus (IntPtr jnienv, IntPtr native__this) {
			var self = global::Java.Lang.Object.GetObject<RTSPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			return self.Getinitstatus ();
		}

		[global::Android.Runtime.Register ("getinitstatus", "()Z", "GetGetinitstatusHandler")]
		public virtual unsafe bool Getinitstatus () {
			// Returns whatever boolean the Java getinitstatus reports. The managed side adds no
			// interpretation or caching.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("getinitstatus.()Z", this, null);
		}

		static Delegate GetInitWithInfo_Lcom_melvarel_valteto_RTSPConnectionRequest_Handler () {
			if (cb_initWithInfo_Lcom_melvarel_valteto_RTSPConnectionRequest_ == null)
				cb_initWithInfo_Lcom_melvarel_valteto_RTSPConnectionRequest_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_InitWithInfo_Lcom_melvarel_valteto_RTSPConnectionRequest_));
			return cb_initWithInfo_Lcom_melvarel_valteto_RTSPConnectionRequest_;
		}

		/// <summary>
		/// native_request is resolved without ownership. A zero handle yields a null request, which
		/// is passed on unchanged.
		/// </summary>
		static void n_InitWithInfo_Lcom_melvarel_valteto_RTSPConnectionRequest_ (IntPtr jnienv, IntPtr native__this, IntPtr native_request) {
			var self = global::Java.Lang.Object.GetObject<RTSPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var request = global::Java.Lang.Object.GetObject<RTSPConnectionRequest> (native_request, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			self.InitWithInfo (request);
		}

		[global::Android.Runtime.Register ("initWithInfo", "(Lcom/melvarel/valteto/RTSPConnectionRequest;)V", "GetInitWithInfo_Lcom_melvarel_valteto_RTSPConnectionRequest_Handler")]
		public virtual unsafe void InitWithInfo (RTSPConnectionRequest request) {
			try {
				// stackalloc keeps the one-slot argument array off the managed heap. It is valid
				// only inside this call, which is all the JNI invocation needs.
				global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null request is sent as a null Java reference (IntPtr.Zero), so the managed
				// side does not throw. Java decides how to handle a null argument.
				args [0] = new global::Java.Interop.JniArgumentValue (request == null ? IntPtr.Zero : request.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("initWithInfo.(Lcom/melvarel/valteto/RTSPConnectionRequest;)V", this, args);
			} finally {
				// Keeps the request wrapper reachable until the JNI call returns. Otherwise a
				// collection during the call could release the handle that Java is reading.
				GC.KeepAlive (request);
			}
		}

		static Delegate GetNativaStopPreviewHandler () {
			if (cb_nativaStopPreview == null)
				cb_nativaStopPreview = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_NativaStopPreview));
			return cb_nativaStopPreview;
		}

		static void n_NativaStopPreview (IntPtr jnienv, IntPtr native__this) {
			var self = global::Java.Lang.Object.GetObject<RTSPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			self.NativaStopPreview ();
		}

		[global::Android.Runtime.Register ("nativaStopPreview", "()V", "GetNativaStopPreviewHandler")]
		protected virtual unsafe void NativaStopPreview () {
			_members.InstanceMethods.InvokeVirtualVoidMethod ("nativaStopPreview.()V", this, null);
		}

		static Delegate GetNativeSetPreviewSurface_Landroid_view_Surface_Handler () {
			if (cb_nativeSetPreviewSurface_Landroid_view_Surface_ == null)
				cb_nativeSetPreviewSurface_Landroid_view_Surface_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_NativeSetPreviewSurface_Landroid_view_Surface_));
			return cb_nativeSetPreviewSurface_Landroid_view_Surface_;
		}

		static void n_NativeSetPreviewSurface_Landroid_view_Surface_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0) {
			var self = global::Java.Lang.Object.GetObject<RTSPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// p0 is resolved the same way as the request in InitWithInfo. A zero handle yields a
			// null Surface.
			var p0 = global::Java.Lang.Object.GetObject<global::Android.Views.Surface> (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			self.NativeSetPreviewSurface (p0);
		}

		[global::Android.Runtime.Register ("nativeSetPreviewSurface", "(Landroid/view/Surface;)V", "GetNativeSetPreviewSurface_Landroid_view_Surface_Handler")]
		protected virtual unsafe void NativeSetPreviewSurface (global::Android.Views.Surface p0) {
			try {
				global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue [1];
				args [0] = new global::Java.Interop.JniArgumentValue (p0 == null ? IntPtr.Zero : p0.Handle);
				// Follows InitWithInfo's pattern: a null Surface becomes a null Java reference,
				// and the finally block keeps p0 alive across the call.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("nativeSetPreviewSurface.(Landroid/view/Surface;)V", this, args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		static Delegate GetNativeStartPreview_ZHandler () {
			if (cb_nativeStartPreview_Z == null)
				cb_nativeStartPreview_Z = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_NativeStartPreview_Z));
			return cb_nativeStartPreview_Z;
		}

		/// <summary>
		/// The Java boolean arrives already marshalled as a managed bool, so only the peer lookup
		/// is needed before forwarding.
		/// </summary>
		static void n_NativeStartPreview_Z (IntPtr jnienv, IntPtr native__this, bool p0) {
			var self = global::Java.Lang.Object.GetObject<RTSPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			self.NativeStartPreview (p0);
		}

		[global::Android.Runtime.Register ("nativeStartPreview", "(Z)V", "GetNativeStartPreview_ZHandler")]
		protected virtual unsafe void NativeStartPreview (bool p0) {
			// A boolean is passed by value, so no handle is involved. Unlike the reference-taking
			// methods, this one needs no try/finally or KeepAlive.
			global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue [1];
			args [0] = new global::Java.Interop.JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("nativeStartPreview.(Z)V", this, args);
		}

		static Delegate GetNeedReconnectHandler () {
			if (cb_needReconnect == null)
				cb_needReconnect = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_NeedReconnect));
			return cb_needReconnect;
		}

		static bool n_NeedReconnect (IntPtr jnienv, IntPtr native__this) {
			var self = global::Java.Lang.Object.GetObject<RTSPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Forwards to NeedReconnect, so a managed override can decide the Java object's
			// answer.
			return self.NeedReconnect ();
		}

		[global::Android.Runtime.Register ("needReconnect", "()Z", "GetNeedReconnectHandler")]
		public virtual unsafe bool NeedReconnect () {
			// "()Z" means no arguments and a boolean result. The value comes straight from the
			// Java object on each call.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("needReconnect.()Z", this, null);
		}

		static Delegate GetPauseHandler () {
			if (cb_pause == null)
				cb_pause = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_Pause));
			return cb_pause;
		}

		static void n_Pause (IntPtr jnienv, IntPtr native__this) {
			var self = global::Java.Lang.Object.GetObject<RTSPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			self.Pause ();
		}

		[global::Android.Runtime.Register ("pause", "()V", "GetPauseHandler")]
		public virtual unsafe void Pause () {
			// A subclass that overrides Pause and calls base.Pause() reaches this line. The
			// threshold check then invokes Java's pause non-virtually, which avoids recursing back
			// into the override.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("pause.()V", this, null);
		}

		static Delegate GetResumeHandler () {
			if (cb_resume == null)
				cb_resume = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_Resume));
			return cb_resume;
		}

		static void n_Resume (IntPtr jnienv, IntPtr native__this) {
			var self = global::Java.Lang.Object.GetObject<RTSPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			self.Resume ();
		}

		[global::Android.Runtime.Register ("resume", "()V", "GetResumeHandler")]
		public virtual unsafe void Resume () {
			// Takes no arguments and returns nothing, so args is null. Any Java exception surfaces
			// as a managed exception at this call.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("resume.()V", this, null);
		}

		static Delegate GetRunHandler () {
			if (cb_run == null)
				cb_run = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_Run));
			return cb_run;
		}

		static void n_Run (IntPtr jnienv, IntPtr native__this) {
			var self = global::Java.Lang.Object.GetObject<RTSPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			self.Run ();
		}

		[global::Android.Runtime.Register ("run", "()V", "GetRunHandler")]
		public virtual unsafe void Run () {
			// Invokes Java run()V on this object on the calling thread. The managed side starts no
			// thread of its own.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("run.()V", this, null);
		}

		static Delegate GetSetReconnectState_ZHandler () {
			if (cb_setReconnectState_Z == null)
				cb_setReconnectState_Z = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetReconnectState_Z));
			return cb_setReconnectState_Z;
		}

		/// <summary>
		/// state is forwarded to SetReconnectState, so an override sees the same value Java passed.
		/// </summary>
		static void n_SetReconnectState_Z (IntPtr jnienv, IntPtr native__this, bool state) {
			var self = global::Java.Lang.Object.GetObject<RTSPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			self.SetReconnectState (state);
		}

		[global::Android.Runtime.Register ("setReconnectState", "(Z)V", "GetSetReconnectState_ZHandler")]
		public virtual unsafe void SetReconnectState (bool state) {
			global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue [1];
			args [0] = new global::Java.Interop.JniArgumentValue (state);
			// The flag is written as a Java boolean. NeedReconnect and the RTSP_Connected field
			// are separate Java members and are not updated by any managed code here.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("setReconnectState.(Z)V", this, args);
		}

		static Delegate GetSetSurface_Landroid_view_Surface_Handler () {
			if (cb_setSurface_Landroid_view_Surface_ == null)
				cb_setSurface_Landroid_view_Surface_ = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_SetSurface_Landroid_view_Surface_));
			return cb_setSurface_Landroid_view_Surface_;
		}

		static void n_SetSurface_Landroid_view_Surface_ (IntPtr jnienv, IntPtr native__this, IntPtr native_surface) {
			var self = global::Java.Lang.Object.GetObject<RTSPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// A zero native_surface yields a null Surface, which SetSurface then sends back to
			// Java as a null reference.
			var surface = global::Java.Lang.Object.GetObject<global::Android.Views.Surface> (native_surface, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			self.SetSurface (surface);
		}

		[global::Android.Runtime.Register ("setSurface", "(Landroid/view/Surface;)V", "GetSetSurface_Landroid_view_Surface_Handler")]
		public virtual unsafe void SetSurface (global::Android.Views.Surface surface) {
			try {
				global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null Surface is passed as IntPtr.Zero, not rejected. Java receives null and
				// decides the result.
				args [0] = new global::Java.Interop.JniArgumentValue (surface == null ? IntPtr.Zero : surface.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setSurface.(Landroid/view/Surface;)V", this, args);
			} finally {
				GC.KeepAlive (surface);
			}
		}

		static Delegate GetSetView_Lcom_melvarel_valteto_ChannelViewWithTitle_Lcom_melvarel_valteto_AudioPlayer_IHandler () {
			if (cb_setView_Lcom_melvarel_valteto_ChannelViewWithTitle_Lcom_melvarel_valteto_AudioPlayer_I == null)
				cb_setView_Lcom_melvarel_valteto_ChannelViewWithTitle_Lcom_melvarel_valteto_AudioPlayer_I = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLLI_V (n_SetView_Lcom_melvarel_valteto_ChannelViewWithTitle_Lcom_melvarel_valteto_AudioPlayer_I));
			return cb_setView_Lcom_melvarel_valteto_ChannelViewWithTitle_Lcom_melvarel_valteto_AudioPlayer_I;
		}

		/// <summary>
		/// Both reference arguments are resolved without ownership. index arrives as a plain int
		/// and is forwarded unchanged.
		/// </summary>
		static void n_SetView_Lcom_melvarel_valteto_ChannelViewWithTitle_Lcom_melvarel_valteto_AudioPlayer_I (IntPtr jnienv, IntPtr native__this, IntPtr native_chViewWithTitle, IntPtr native_player, int index) {
			var self = global::Java.Lang.Object.GetObject<RTSPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var chViewWithTitle = global::Java.Lang.Object.GetObject<ChannelViewWithTitle> (native_chViewWithTitle, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			var player = global::Java.Lang.Object.GetObject<AudioPlayer> (native_player, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			self.SetView (chViewWithTitle, player, index);
		}

		[global::Android.Runtime.Register ("setView", "(Lcom/melvarel/valteto/ChannelViewWithTitle;Lcom/melvarel/valteto/AudioPlayer;I)V", "GetSetView_Lcom_melvarel_valteto_ChannelViewWithTitle_Lcom_melvarel_valteto_AudioPlayer_IHandler")]
		public virtual unsafe void SetView (ChannelViewWithTitle chViewWithTitle, AudioPlayer player, int index) {
			try {
				// Three slots, filled in the order of the Java signature: the view, the player,
				// then the int index. Reordering them would mismatch the signature string.
				global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue [3];
				args [0] = new global::Java.Interop.JniArgumentValue (chViewWithTitle == null ? IntPtr.Zero : chViewWithTitle.Handle);
				args [1] = new global::Java.Interop.JniArgumentValue (player == null ? IntPtr.Zero : player.Handle);
				args [2] = new global::Java.Interop.JniArgumentValue (index);
				// The signature string has to list the same parameter types, in the same order, as
				// the args array. JNI does not check argument types at the call.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setView.(Lcom/melvarel/valteto/ChannelViewWithTitle;Lcom/melvarel/valteto/AudioPlayer;I)V", this, args);
			} finally {
				// Both wrapper objects are kept alive until Java returns, because each supplied a
				// raw handle to the argument array.
				GC.KeepAlive (chViewWithTitle);
				GC.KeepAlive (player);
			}
		}

		static Delegate GetStartPreview_ZHandler () {
			if (cb_startPreview_Z == null)
				cb_startPreview_Z = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_StartPreview_Z));
			return cb_startPreview_Z;
		}

		/// <summary>
		/// decodeAll is passed through unchanged. Any meaning it has is defined by the Java
		/// implementation.
		/// </summary>
		static void n_StartPreview_Z (IntPtr jnienv, IntPtr native__this, bool decodeAll) {
			var self = global::Java.Lang.Object.GetObject<RTSPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			self.StartPreview (decodeAll);
		}

		[global::Android.Runtime.Register ("startPreview", "(Z)V", "GetStartPreview_ZHandler")]
		public virtual unsafe void StartPreview (bool decodeAll) {
			global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue [1];
			args [0] = new global::Java.Interop.JniArgumentValue (decodeAll);
			// Sends decodeAll as a Java boolean. StartPreview and NativeStartPreview are separate
			// Java methods, and neither managed method calls the other.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("startPreview.(Z)V", this, args);
		}

		static Delegate GetStop_ZHandler () {
			if (cb_stop_Z == null)
				cb_stop_Z = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_Stop_Z));
			return cb_stop_Z;
		}

		/// <summary>
		/// isPBcp is forwarded to Stop as received from Java.
		/// </summary>
		static void n_Stop_Z (IntPtr jnienv, IntPtr native__this, bool isPBcp) {
			var self = global::Java.Lang.Object.GetObject<RTSPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			self.Stop (isPBcp);
		}

		[global::Android.Runtime.Register ("stop", "(Z)V", "GetStop_ZHandler")]
		public virtual unsafe void Stop (bool isPBcp) {
			global::Java.Interop.JniArgumentValue* args = stackalloc global::Java.Interop.JniArgumentValue [1];
			args [0] = new global::Java.Interop.JniArgumentValue (isPBcp);
			// The single boolean is the only argument. The Java stop(Z) method must exist with
			// exactly this signature.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("stop.(Z)V", this, args);
		}

		static Delegate GetStopPreviewHandler () {
			if (cb_stopPreview == null)
				cb_stopPreview = global::Android.Runtime.JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_StopPreview));
			return cb_stopPreview;
		}

		/// <summary>
		/// Forwards to StopPreview. Protected NativaStopPreview is a separate Java method and is
		/// not called from here.
		/// </summary>
		static void n_StopPreview (IntPtr jnienv, IntPtr native__this) {
			var self = global::Java.Lang.Object.GetObject<RTSPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			self.StopPreview ();
		}

		[global::Android.Runtime.Register ("stopPreview", "()V", "GetStopPreviewHandler")]
		public virtual unsafe void StopPreview () {
			// Public counterpart to the protected NativaStopPreview. Each one invokes only its own
			// Java method.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("stopPreview.()V", this, null);
		}

		/// <summary>
		/// One member table is shared by every instance and keyed by the Java class name. It looks
		/// up Java method and field IDs from the "name.signature" strings, so a string that does
		/// not match the Java declaration fails only when that member is first used.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/melvarel/valteto/RTSPClient", typeof (RTSPClient));
	}
}
