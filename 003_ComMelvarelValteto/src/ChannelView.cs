/*
 * Exposes the Java view class com/melvarel/valteto/ChannelView to managed code through JNI. That
 * class is a TextureView that also acts as its own SurfaceTexture listener. Each public member
 * packs its arguments into a stack-allocated JniArgumentValue array and forwards to the Java
 * method or field named by its __id string, through the shared static _members table that resolves
 * and caches class, method and field IDs. Each overridable member is paired with a static n_
 * function and a lazily built delegate, so calls made from Java reach a managed subclass's
 * override. The events wrap three Java listener setters with implementor objects held through weak
 * references, and a nested interface with its invoker carries the time-changed callback in both
 * directions.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Melvarel.Valteto {
	/// <summary>
	/// Binds this managed type to the existing Java class. DoNotGenerateAcw means no Java wrapper
	/// class is emitted for ChannelView itself, while managed subclasses still get one so their
	/// overrides can be reached from Java.
	/// </summary>
	[global::Android.Runtime.Register ("com/melvarel/valteto/ChannelView", DoNotGenerateAcw=true)]
	public class ChannelView : global::Android.Views.TextureView, global::Android.Views.TextureView.ISurfaceTextureListener {
		
		/// <summary>
		/// Shared by every member of this class. It resolves the Java class and caches each method
		/// and field ID under its __id key, which is the Java name joined to the JNI signature. A
		/// mistyped __id therefore fails only when that member is first used, not when the type
		/// loads.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/melvarel/valteto/ChannelView", typeof (ChannelView));

		/// <summary>
		/// Raw JNI handle of the Java class reference held by _members, for code that needs the
		/// class pointer rather than a managed wrapper.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Hands the runtime the same cached lookup table the members below use, so both paths
			// resolve IDs against one class reference.
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType let the runtime compare an instance's real type with
		/// ChannelView. When the instance is a managed subclass, calls are made non-virtually to
		/// the Java implementation, so an override that calls base does not loop back into itself.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type recorded in _members, paired with ThresholdClass above for the virtual
		/// versus non-virtual decision.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when a Java ChannelView already exists and needs a managed wrapper. No Java
		/// constructor runs. transfer says whether this object takes over the given reference or
		/// only borrows it.
		/// </summary>
		protected ChannelView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/constructor[@name='ChannelView' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe ChannelView (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI constructor signature: one Context argument, void return. The same string is the
			// cache key and the lookup signature, so both must change together if the Java
			// constructor changes.
			const string __id = "(Landroid/content/Context;)V";

			// The base call leaves the handle at zero. A non-zero handle here means a Java
			// instance already backs this object, because it is being activated from the Java
			// side, and running a Java constructor again would create a second, unrelated Java
			// view.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// One argument slot on the stack. A null context is sent as a null Java reference
				// rather than rejected in managed code.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Allocates the Java object from the class that matches GetType(), so a managed
				// subclass is built as its own Java wrapper class instead of plain ChannelView.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				// The peer takes over the returned local reference as its handle. The handle is
				// set before FinishCreateInstance runs the Java constructor, so an override
				// reached from inside that constructor can find this peer.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java constructor on the object allocated above, with the same argument
				// array.
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps context reachable until the Java call is done with its handle, so its
				// managed wrapper cannot be collected and release the reference mid-call.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/constructor[@name='ChannelView' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.util.AttributeSet']]"
		[Register (".ctor", "(Landroid/content/Context;Landroid/util/AttributeSet;)V", "")]
		public unsafe ChannelView (global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same create sequence as the single-Context constructor, with an AttributeSet as the
			// second argument. Android's layout inflation calls this two-argument form when a view
			// is declared in XML.
			const string __id = "(Landroid/content/Context;Landroid/util/AttributeSet;)V";

			// Same guard as the other constructor: an already-backed instance skips Java
			// construction entirely.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				// Two slots, in Java parameter order: context first, then attrs.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((context == null) ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// attrs is typed as an interface, so it is cast to Java.Lang.Object to reach its
				// handle. A null attrs becomes a null Java reference.
				__args [1] = new JniArgumentValue ((attrs == null) ? IntPtr.Zero : ((global::Java.Lang.Object) attrs).Handle);
				// As in the other constructor, the allocation uses the runtime type, so subclasses
				// inflated from layouts keep their own Java class.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Both arguments stay reachable until the Java constructor has returned, since
				// only their raw handles were placed in the argument array.
				global::System.GC.KeepAlive (context);
				global::System.GC.KeepAlive (attrs);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='initLibraryAndNativeClass' and count(parameter)=0]"
		[Register ("initLibraryAndNativeClass", "()V", "")]
		public static unsafe void InitLibraryAndNativeClass ()
		{
			// Static Java call with no arguments and no result. No instance is needed, so it can
			// run before any view exists. It has no n_ counterpart and is not virtual, so managed
			// code cannot override it.
			const string __id = "initLibraryAndNativeClass.()V";
			try {
				// A zero-length stackalloc still yields a valid pointer, which is all the invoke
				// call needs for an empty argument list.
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				// Dispatched on the class itself, never on an instance, so subclass overrides play
				// no part here.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
			}
		}

		/// <summary>
		/// Subscribing looks for a live implementor through weak_implementor_SetFirstFrameCallback.
		/// If there is none, it creates one with the factory below and installs it with
		/// SetFirstFrameCallback, then adds the handler to that implementor. Later subscribers
		/// reuse the same implementor while it is alive.
		/// </summary>
		public event EventHandler<ChannelViewEventArgs> FirstFrameCallback
		{
			add { global::Java.Interop.EventHelper.AddEventHandler<global::Com.Melvarel.Valteto.IChannelViewListener, global::Com.Melvarel.Valteto.IChannelViewListenerImplementor> (ref weak_implementor_SetFirstFrameCallback, __CreateIChannelViewListenerImplementor, SetFirstFrameCallback, (h)=>h.Handler += value); }
			// Unsubscribing removes the handler. When __IsEmpty reports the implementor has
			// nothing left, it calls SetFirstFrameCallback(null), so the Java side is handed a
			// null listener.
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Melvarel.Valteto.IChannelViewListener, global::Com.Melvarel.Valteto.IChannelViewListenerImplementor> (ref weak_implementor_SetFirstFrameCallback, global::Com.Melvarel.Valteto.IChannelViewListenerImplementor.__IsEmpty, (v)=>this.SetFirstFrameCallback(null), (h)=>h.Handler -= value); }
		}

		/// <summary>
		/// Factory passed to EventHelper and called only when no live implementor exists. Each call
		/// builds a new implementor bound to this view.
		/// </summary>
		global::Com.Melvarel.Valteto.IChannelViewListenerImplementor __CreateIChannelViewListenerImplementor ()
		{
			return new global::Com.Melvarel.Valteto.IChannelViewListenerImplementor (this);
		}
		
		/// <summary>
		/// Click and LongClick share one IClickViewListenerImplementor and one weak reference, so
		/// subscribing to either one installs the same Java listener through SetOnClickCallback.
		/// </summary>
		public event EventHandler<ClickEventArgs> Click
		{
			// The add path creates and installs the click implementor only when none is alive,
			// then adds to its OnClickHandler slot.
			add { global::Java.Interop.EventHelper.AddEventHandler<global::Com.Melvarel.Valteto.IClickViewListener, global::Com.Melvarel.Valteto.IClickViewListenerImplementor> (ref weak_implementor_SetOnClickCallback, __CreateIClickViewListenerImplementor, SetOnClickCallback, (h)=>h.OnClickHandler += value); }
			// Removing a Click handler clears the Java click listener only when __IsEmpty reports
			// the shared implementor as empty.
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Melvarel.Valteto.IClickViewListener, global::Com.Melvarel.Valteto.IClickViewListenerImplementor> (ref weak_implementor_SetOnClickCallback, global::Com.Melvarel.Valteto.IClickViewListenerImplementor.__IsEmpty, (v)=>this.SetOnClickCallback(null), (h)=>h.OnClickHandler -= value); }
		}

		/// <summary>
		/// Uses the same implementor as Click; only the OnLongClickHandler slot on it changes. A
		/// direct SetOnClickCallback call replaces the Java listener that both events depend on.
		/// </summary>
		public event EventHandler<global::Com.Melvarel.Valteto.LongClickEventArgs> LongClick
		{
			add { global::Java.Interop.EventHelper.AddEventHandler<global::Com.Melvarel.Valteto.IClickViewListener, global::Com.Melvarel.Valteto.IClickViewListenerImplementor> (ref weak_implementor_SetOnClickCallback, __CreateIClickViewListenerImplementor, SetOnClickCallback, (h)=>h.OnLongClickHandler += value); }
			// Removal mirrors Click: the Java listener is set to null only when the shared
			// implementor reports empty.
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Melvarel.Valteto.IClickViewListener, global::Com.Melvarel.Valteto.IClickViewListenerImplementor> (ref weak_implementor_SetOnClickCallback, global::Com.Melvarel.Valteto.IClickViewListenerImplementor.__IsEmpty, (v)=>this.SetOnClickCallback(null), (h)=>h.OnLongClickHandler -= value); }
		}

		/// <summary>
		/// Builds the click implementor shared by Click and LongClick, bound to this view.
		/// </summary>
		global::Com.Melvarel.Valteto.IClickViewListenerImplementor __CreateIClickViewListenerImplementor ()
		{
			return new global::Com.Melvarel.Valteto.IClickViewListenerImplementor (this);
		}
		
		/// <summary>
		/// ScaleEnd and ScaleStart share one IScaleViewListenerImplementor, installed through
		/// SetOnScaleListener and tracked by weak_implementor_SetOnScaleListener.
		/// </summary>
		public event EventHandler ScaleEnd
		{
			// Adds to the implementor's OnScaleEndHandler slot, creating and installing the
			// implementor first if none is alive.
			add { global::Java.Interop.EventHelper.AddEventHandler<global::Com.Melvarel.Valteto.IScaleViewListener, global::Com.Melvarel.Valteto.IScaleViewListenerImplementor> (ref weak_implementor_SetOnScaleListener, __CreateIScaleViewListenerImplementor, SetOnScaleListener, (h)=>h.OnScaleEndHandler += value); }
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Melvarel.Valteto.IScaleViewListener, global::Com.Melvarel.Valteto.IScaleViewListenerImplementor> (ref weak_implementor_SetOnScaleListener, global::Com.Melvarel.Valteto.IScaleViewListenerImplementor.__IsEmpty, (v)=>this.SetOnScaleListener(null), (h)=>h.OnScaleEndHandler -= value); }
		}

		/// <summary>
		/// Adds to OnScaleStartHandler on the shared scale implementor. A direct SetOnScaleListener
		/// call would displace the implementor both scale events rely on.
		/// </summary>
		public event EventHandler ScaleStart
		{
			add { global::Java.Interop.EventHelper.AddEventHandler<global::Com.Melvarel.Valteto.IScaleViewListener, global::Com.Melvarel.Valteto.IScaleViewListenerImplementor> (ref weak_implementor_SetOnScaleListener, __CreateIScaleViewListenerImplementor, SetOnScaleListener, (h)=>h.OnScaleStartHandler += value); }
			// SetOnScaleListener(null) runs only when the shared implementor reports empty, so
			// removing one scale event's handler can leave the listener installed.
			remove { global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Melvarel.Valteto.IScaleViewListener, global::Com.Melvarel.Valteto.IScaleViewListenerImplementor> (ref weak_implementor_SetOnScaleListener, global::Com.Melvarel.Valteto.IScaleViewListenerImplementor.__IsEmpty, (v)=>this.SetOnScaleListener(null), (h)=>h.OnScaleStartHandler -= value); }
		}

		/// <summary>
		/// Builds the scale implementor shared by both scale events, bound to this view.
		/// </summary>
		global::Com.Melvarel.Valteto.IScaleViewListenerImplementor __CreateIScaleViewListenerImplementor ()
		{
			return new global::Com.Melvarel.Valteto.IScaleViewListenerImplementor (this);
		}
		
		/// <summary>
		/// Cached delegate for the Java-to-managed path of getCurImg. It stays null until the
		/// handler is first requested.
		/// </summary>
		private static Delegate cb_getCurImg;
		#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on CurImg. The runtime asks for it when a managed
		/// subclass registers its native methods. The delegate is built once and reused, so every
		/// instance shares it.
		/// </summary>
		static Delegate GetGetCurImgHandler ()
		{
			if (cb_getCurImg == null)
				cb_getCurImg = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCurImg);
			return cb_getCurImg;
		}

		/// <summary>
		/// Entry point from Java. It finds the managed peer without taking over the caller's
		/// reference and reads the possibly overridden CurImg.
		/// </summary>
		static IntPtr n_GetCurImg (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns a fresh local reference for the JNI caller to own, or zero when CurImg is
			// null.
			return JNIEnv.ToLocalJniHandle (__this.CurImg);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='getCurImg' and count(parameter)=0]"
		public virtual unsafe global::Android.Graphics.Bitmap CurImg {
			[Register ("getCurImg", "()Landroid/graphics/Bitmap;", "GetGetCurImgHandler")]
			get {
				// Key and signature: no arguments, android.graphics.Bitmap result.
				const string __id = "getCurImg.()Landroid/graphics/Bitmap;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [0];
					// The Java result arrives as a local object reference. For a managed subclass
					// instance the call is non-virtual, so an override that reads base.CurImg
					// reaches the Java code rather than itself.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wraps the reference and releases the local one (TransferLocalRef). A null
					// Java result gives a null Bitmap, so callers must allow for null.
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		private static Delegate cb_getDecodedHeight;
#pragma warning disable 0169
		/// <summary>
		/// Builds and caches the delegate that routes Java calls of getDecodedHeight to
		/// n_GetDecodedHeight.
		/// </summary>
		static Delegate GetGetDecodedHeightHandler ()
		{
			if (cb_getDecodedHeight == null)
				cb_getDecodedHeight = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDecodedHeight);
			return cb_getDecodedHeight;
		}

		/// <summary>
		/// Called from Java when a subclass overrides DecodedHeight. The int is returned directly,
		/// so there is no reference to manage.
		/// </summary>
		static int n_GetDecodedHeight (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DecodedHeight;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='getDecodedHeight' and count(parameter)=0]"
		public virtual unsafe int DecodedHeight {
			[Register ("getDecodedHeight", "()I", "GetGetDecodedHeightHandler")]
			get {
				const string __id = "getDecodedHeight.()I";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [0];
					// A primitive int comes straight back from Java. No range check or conversion
					// is applied here.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		private static Delegate cb_getDecodedWidth;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for getDecodedWidth, filled on first request and then reused.
		/// </summary>
		static Delegate GetGetDecodedWidthHandler ()
		{
			if (cb_getDecodedWidth == null)
				cb_getDecodedWidth = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetDecodedWidth);
			return cb_getDecodedWidth;
		}

		/// <summary>
		/// Java-to-managed bridge that reads the possibly overridden DecodedWidth of the peer found
		/// for native__this.
		/// </summary>
		static int n_GetDecodedWidth (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DecodedWidth;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='getDecodedWidth' and count(parameter)=0]"
		public virtual unsafe int DecodedWidth {
			[Register ("getDecodedWidth", "()I", "GetGetDecodedWidthHandler")]
			get {
				const string __id = "getDecodedWidth.()I";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [0];
					// Returns the Java int unchanged. Pair it with DecodedHeight for the size the
					// Java side reports.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		private static Delegate cb_hasVideo;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for hasVideo, created on first request.
		/// </summary>
		static Delegate GetHasVideoHandler ()
		{
			if (cb_hasVideo == null)
				cb_hasVideo = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_HasVideo);
			return cb_hasVideo;
		}

		/// <summary>
		/// Java-to-managed bridge that returns the managed HasVideo, which may be a subclass
		/// override.
		/// </summary>
		static bool n_HasVideo (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.HasVideo;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='hasVideo' and count(parameter)=0]"
		public virtual unsafe bool HasVideo {
			[Register ("hasVideo", "()Z", "GetHasVideoHandler")]
			get {
				// ()Z is the JNI code for a boolean result. The name and the signature form the
				// lookup key, so a change to the Java return type needs this string and the
				// Register attribute updated together.
				const string __id = "hasVideo.()Z";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [0];
					// The JNI boolean is converted to a managed bool.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		private static Delegate cb_getImgX;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for getImgX.
		/// </summary>
		static Delegate GetGetImgXHandler ()
		{
			if (cb_getImgX == null)
				cb_getImgX = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetImgX);
			return cb_getImgX;
		}

		/// <summary>
		/// Java-to-managed bridge returning the managed ImgX as a float.
		/// </summary>
		static float n_GetImgX (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ImgX;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='getImgX' and count(parameter)=0]"
		public virtual unsafe float ImgX {
			[Register ("getImgX", "()F", "GetGetImgXHandler")]
			get {
				// ()F denotes a Java float, surfaced here as Single.
				const string __id = "getImgX.()F";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [0];
					// Float result passed through unchanged. Nothing here ties it to a coordinate
					// space.
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		private static Delegate cb_getImgY;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for getImgY.
		/// </summary>
		static Delegate GetGetImgYHandler ()
		{
			if (cb_getImgY == null)
				cb_getImgY = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetImgY);
			return cb_getImgY;
		}

		/// <summary>
		/// Java-to-managed bridge returning the managed ImgY.
		/// </summary>
		static float n_GetImgY (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ImgY;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='getImgY' and count(parameter)=0]"
		public virtual unsafe float ImgY {
			[Register ("getImgY", "()F", "GetGetImgYHandler")]
			get {
				const string __id = "getImgY.()F";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [0];
					// Float result passed through unchanged, in the same form as ImgX.
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		private static Delegate cb_isLoading;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for isLoading.
		/// </summary>
		static Delegate GetIsLoadingHandler ()
		{
			if (cb_isLoading == null)
				cb_isLoading = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsLoading);
			return cb_isLoading;
		}

		/// <summary>
		/// Java-to-managed bridge returning the managed IsLoading value.
		/// </summary>
		static bool n_IsLoading (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsLoading;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='isLoading' and count(parameter)=0]"
		public virtual unsafe bool IsLoading {
			[Register ("isLoading", "()Z", "GetIsLoadingHandler")]
			get {
				const string __id = "isLoading.()Z";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [0];
					// Reads the Java boolean on each access. Nothing is cached, so repeated reads
					// can differ as the Java state changes.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		private static Delegate cb_isScaled;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for isScaled.
		/// </summary>
		static Delegate GetIsScaledHandler ()
		{
			if (cb_isScaled == null)
				cb_isScaled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsScaled);
			return cb_isScaled;
		}

		/// <summary>
		/// Java-to-managed bridge returning the managed IsScaled value.
		/// </summary>
		static bool n_IsScaled (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsScaled;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='isScaled' and count(parameter)=0]"
		public virtual unsafe bool IsScaled {
			[Register ("isScaled", "()Z", "GetIsScaledHandler")]
			get {
				const string __id = "isScaled.()Z";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [0];
					// Boolean read from Java on every access.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		private static Delegate cb_isPause;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the getter half of Pause. The setter has its own cache below, because
		/// each accessor registers separately.
		/// </summary>
		static Delegate GetIsPauseHandler ()
		{
			if (cb_isPause == null)
				cb_isPause = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsPause);
			return cb_isPause;
		}

		/// <summary>
		/// Java-to-managed bridge for isPause, which reads the managed Pause getter.
		/// </summary>
		static bool n_IsPause (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Pause;
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate cache for the setter half of Pause (setPause with a boolean argument).
		/// </summary>
		private static Delegate cb_setPause_Z;
#pragma warning disable 0169
		static Delegate GetSetPause_ZHandler ()
		{
			if (cb_setPause_Z == null)
				cb_setPause_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetPause_Z);
			return cb_setPause_Z;
		}

		/// <summary>
		/// Java-to-managed bridge for setPause. It assigns through the managed Pause setter, so an
		/// overriding subclass sees writes made from Java.
		/// </summary>
		static void n_SetPause_Z (IntPtr jnienv, IntPtr native__this, bool b)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Pause = b;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='isPause' and count(parameter)=0]"
		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='setPause' and count(parameter)=1 and parameter[1][@type='boolean']]"
		public virtual unsafe bool Pause {
			// The getter maps to Java isPause and the setter to setPause. A property override in a
			// subclass covers both Java methods.
			[Register ("isPause", "()Z", "GetIsPauseHandler")]
			get {
				const string __id = "isPause.()Z";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [0];
					// Boolean read from Java on each access; there is no managed backing field.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
					return __rm;
				} finally {
				}
			}
			// (Z)V: one boolean argument, no result.
			[Register ("setPause", "(Z)V", "GetSetPause_ZHandler")]
			set {
				const string __id = "setPause.(Z)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The value is packed as a JNI boolean into the only slot.
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		private static Delegate cb_getScale;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for getScale.
		/// </summary>
		static Delegate GetGetScaleHandler ()
		{
			if (cb_getScale == null)
				cb_getScale = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, float>) n_GetScale);
			return cb_getScale;
		}

		/// <summary>
		/// Java-to-managed bridge returning the managed Scale.
		/// </summary>
		static float n_GetScale (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Scale;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='getScale' and count(parameter)=0]"
		public virtual unsafe float Scale {
			[Register ("getScale", "()F", "GetGetScaleHandler")]
			get {
				const string __id = "getScale.()F";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [0];
					// The Java float comes back unchanged. The class also declares MinScale (1)
					// and MaxScale (5), but this getter does not check against them.
					var __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		private static Delegate cb_getSurface;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for getSurface.
		/// </summary>
		static Delegate GetGetSurfaceHandler ()
		{
			if (cb_getSurface == null)
				cb_getSurface = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSurface);
			return cb_getSurface;
		}

		/// <summary>
		/// Java-to-managed bridge returning the managed Surface.
		/// </summary>
		static IntPtr n_GetSurface (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A null Surface is sent back to Java as a zero handle. Otherwise the caller gets a
			// new local reference.
			return JNIEnv.ToLocalJniHandle (__this.Surface);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='getSurface' and count(parameter)=0]"
		public virtual unsafe global::Android.Views.Surface Surface {
			[Register ("getSurface", "()Landroid/view/Surface;", "GetGetSurfaceHandler")]
			get {
				const string __id = "getSurface.()Landroid/view/Surface;";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [0];
					// The object result arrives as a local reference.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
					// Wrapped with TransferLocalRef, so the local reference is released. The
					// result is null when Java returns null.
					return global::Java.Lang.Object.GetObject<global::Android.Views.Surface> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		private static Delegate cb_getViewHeight;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for getViewHeight.
		/// </summary>
		static Delegate GetGetViewHeightHandler ()
		{
			if (cb_getViewHeight == null)
				cb_getViewHeight = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetViewHeight);
			return cb_getViewHeight;
		}

		/// <summary>
		/// Java-to-managed bridge returning the managed ViewHeight.
		/// </summary>
		static int n_GetViewHeight (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ViewHeight;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='getViewHeight' and count(parameter)=0]"
		public virtual unsafe int ViewHeight {
			[Register ("getViewHeight", "()I", "GetGetViewHeightHandler")]
			get {
				const string __id = "getViewHeight.()I";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [0];
					// Int read from Java each time. It is separate from the decoded size and from
					// the TextureView's own height properties.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		private static Delegate cb_getViewWidth;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for getViewWidth.
		/// </summary>
		static Delegate GetGetViewWidthHandler ()
		{
			if (cb_getViewWidth == null)
				cb_getViewWidth = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetViewWidth);
			return cb_getViewWidth;
		}

		/// <summary>
		/// Java-to-managed bridge returning the managed ViewWidth.
		/// </summary>
		static int n_GetViewWidth (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ViewWidth;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='getViewWidth' and count(parameter)=0]"
		public virtual unsafe int ViewWidth {
			[Register ("getViewWidth", "()I", "GetGetViewWidthHandler")]
			get {
				const string __id = "getViewWidth.()I";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [0];
					// Int read from Java each time, paired with ViewHeight.
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
					return __rm;
				} finally {
				}
			}
		}

		private static Delegate cb_destorySurface;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for destorySurface. The member name is kept exactly as the Java method
		/// spells it, since the lookup key must match.
		/// </summary>
		static Delegate GetDestorySurfaceHandler ()
		{
			if (cb_destorySurface == null)
				cb_destorySurface = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DestorySurface);
			return cb_destorySurface;
		}

		/// <summary>
		/// Java-to-managed bridge calling the managed DestorySurface, which a subclass may
		/// override.
		/// </summary>
		static void n_DestorySurface (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.DestorySurface ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='destorySurface' and count(parameter)=0]"
		[Register ("destorySurface", "()V", "GetDestorySurfaceHandler")]
		public virtual unsafe void DestorySurface ()
		{
			// The name in this key must match the Java method character for character; renaming
			// the managed method does not change it.
			const string __id = "destorySurface.()V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				// A void call with no arguments. Any Java exception it throws surfaces as a
				// managed exception here.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		private static Delegate cb_initSize_III;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for initSize with three int arguments.
		/// </summary>
		static Delegate GetInitSize_IIIHandler ()
		{
			if (cb_initSize_III == null)
				cb_initSize_III = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int, int>) n_InitSize_III);
			return cb_initSize_III;
		}

		/// <summary>
		/// Java-to-managed bridge that forwards videoWidth, videoHeight and codecType unchanged to
		/// the managed InitSize.
		/// </summary>
		static void n_InitSize_III (IntPtr jnienv, IntPtr native__this, int videoWidth, int videoHeight, int codecType)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.InitSize (videoWidth, videoHeight, codecType);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='initSize' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("initSize", "(III)V", "GetInitSize_IIIHandler")]
		public virtual unsafe void InitSize (int videoWidth, int videoHeight, int codecType)
		{
			// (III)V: three Java ints, no result. The order of the arguments below must follow
			// this signature.
			const string __id = "initSize.(III)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Slots are filled in Java parameter order: videoWidth, videoHeight, codecType.
				__args [0] = new JniArgumentValue (videoWidth);
				__args [1] = new JniArgumentValue (videoHeight);
				// codecType is passed through unchanged. This class declares CodecMjpeg = 0 and
				// CodecH264 = 1 as int constants of the same type.
				__args [2] = new JniArgumentValue (codecType);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		private static Delegate cb_onClick;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the Java onClick method of this view.
		/// </summary>
		static Delegate GetOnClickHandler ()
		{
			if (cb_onClick == null)
				cb_onClick = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnClick);
			return cb_onClick;
		}

		/// <summary>
		/// Java-to-managed bridge. When Java calls onClick on a managed subclass instance, the
		/// managed override runs.
		/// </summary>
		static void n_OnClick (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnClick ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='onClick' and count(parameter)=0]"
		[Register ("onClick", "()V", "GetOnClickHandler")]
		public virtual unsafe void OnClick ()
		{
			// Java onClick with no arguments. This method is separate from the Click event, which
			// goes through SetOnClickCallback.
			const string __id = "onClick.()V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				// Invoked virtually unless the instance is a managed subclass, in which case it
				// goes non-virtually to the Java code.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		private static Delegate cb_onLongClick;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the Java onLongClick method.
		/// </summary>
		static Delegate GetOnLongClickHandler ()
		{
			if (cb_onLongClick == null)
				cb_onLongClick = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnLongClick);
			return cb_onLongClick;
		}

		/// <summary>
		/// Java-to-managed bridge to the possibly overridden OnLongClick.
		/// </summary>
		static void n_OnLongClick (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnLongClick ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='onLongClick' and count(parameter)=0]"
		[Register ("onLongClick", "()V", "GetOnLongClickHandler")]
		public virtual unsafe void OnLongClick ()
		{
			// Java onLongClick with no arguments and no result. This method is not the LongClick
			// event.
			const string __id = "onLongClick.()V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		private static Delegate cb_onScaleEnd;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onScaleEnd.
		/// </summary>
		static Delegate GetOnScaleEndHandler ()
		{
			if (cb_onScaleEnd == null)
				cb_onScaleEnd = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnScaleEnd);
			return cb_onScaleEnd;
		}

		/// <summary>
		/// Java-to-managed bridge to the possibly overridden OnScaleEnd.
		/// </summary>
		static void n_OnScaleEnd (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnScaleEnd ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='onScaleEnd' and count(parameter)=0]"
		[Register ("onScaleEnd", "()V", "GetOnScaleEndHandler")]
		public virtual unsafe void OnScaleEnd ()
		{
			// Java onScaleEnd with no arguments. It is separate from the ScaleEnd event, which
			// goes through SetOnScaleListener.
			const string __id = "onScaleEnd.()V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		private static Delegate cb_onScaleStart;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onScaleStart.
		/// </summary>
		static Delegate GetOnScaleStartHandler ()
		{
			if (cb_onScaleStart == null)
				cb_onScaleStart = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnScaleStart);
			return cb_onScaleStart;
		}

		/// <summary>
		/// Java-to-managed bridge to the possibly overridden OnScaleStart.
		/// </summary>
		static void n_OnScaleStart (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnScaleStart ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='onScaleStart' and count(parameter)=0]"
		[Register ("onScaleStart", "()V", "GetOnScaleStartHandler")]
		public virtual unsafe void OnScaleStart ()
		{
			// Java onScaleStart with no arguments. It is separate from the ScaleStart event.
			const string __id = "onScaleStart.()V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the surface-available callback. The long name spells out the JNI
		/// signature so that overloads cannot collide.
		/// </summary>
		private static Delegate cb_onSurfaceTextureAvailable_Landroid_graphics_SurfaceTexture_II;
#pragma warning disable 0169
		/// <summary>
		/// The signature takes the view, the SurfaceTexture handle and two ints, matching the Java
		/// listener method.
		/// </summary>
		static Delegate GetOnSurfaceTextureAvailable_Landroid_graphics_SurfaceTexture_IIHandler ()
		{
			if (cb_onSurfaceTextureAvailable_Landroid_graphics_SurfaceTexture_II == null)
				cb_onSurfaceTextureAvailable_Landroid_graphics_SurfaceTexture_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int>) n_OnSurfaceTextureAvailable_Landroid_graphics_SurfaceTexture_II);
			return cb_onSurfaceTextureAvailable_Landroid_graphics_SurfaceTexture_II;
		}

		/// <summary>
		/// Runs when Java reports the surface is available on a managed subclass instance.
		/// </summary>
		static void n_OnSurfaceTextureAvailable_Landroid_graphics_SurfaceTexture_II (IntPtr jnienv, IntPtr native__this, IntPtr native_surfaceTexture, int width, int height)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming texture handle without owning it (DoNotTransfer), because the
			// reference belongs to the JNI caller's frame.
			global::Android.Graphics.SurfaceTexture surfaceTexture = global::Java.Lang.Object.GetObject<global::Android.Graphics.SurfaceTexture> (native_surfaceTexture, JniHandleOwnership.DoNotTransfer);
			__this.OnSurfaceTextureAvailable (surfaceTexture, width, height);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='onSurfaceTextureAvailable' and count(parameter)=3 and parameter[1][@type='android.graphics.SurfaceTexture'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("onSurfaceTextureAvailable", "(Landroid/graphics/SurfaceTexture;II)V", "GetOnSurfaceTextureAvailable_Landroid_graphics_SurfaceTexture_IIHandler")]
		public virtual unsafe void OnSurfaceTextureAvailable (global::Android.Graphics.SurfaceTexture surfaceTexture, int width, int height)
		{
			// Satisfies ISurfaceTextureListener. A managed call here runs the Java implementation
			// directly.
			const string __id = "onSurfaceTextureAvailable.(Landroid/graphics/SurfaceTexture;II)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null surfaceTexture is sent as a null Java reference.
				__args [0] = new JniArgumentValue (surfaceTexture);
				__args [1] = new JniArgumentValue (width);
				__args [2] = new JniArgumentValue (height);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the texture wrapper alive until Java has used its handle.
				global::System.GC.KeepAlive (surfaceTexture);
			}
		}

		/// <summary>
		/// Delegate cache for the surface-destroyed callback, which returns a boolean.
		/// </summary>
		private static Delegate cb_onSurfaceTextureDestroyed_Landroid_graphics_SurfaceTexture_;
#pragma warning disable 0169
		static Delegate GetOnSurfaceTextureDestroyed_Landroid_graphics_SurfaceTexture_Handler ()
		{
			if (cb_onSurfaceTextureDestroyed_Landroid_graphics_SurfaceTexture_ == null)
				cb_onSurfaceTextureDestroyed_Landroid_graphics_SurfaceTexture_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_OnSurfaceTextureDestroyed_Landroid_graphics_SurfaceTexture_);
			return cb_onSurfaceTextureDestroyed_Landroid_graphics_SurfaceTexture_;
		}

		/// <summary>
		/// Bridges Java's onSurfaceTextureDestroyed to the managed override and returns its bool to
		/// Java.
		/// </summary>
		static bool n_OnSurfaceTextureDestroyed_Landroid_graphics_SurfaceTexture_ (IntPtr jnienv, IntPtr native__this, IntPtr native_newSurfaceTexture)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The parameter is named newSurfaceTexture but is the texture being destroyed, as
			// passed in by the caller. It is wrapped without taking ownership.
			global::Android.Graphics.SurfaceTexture newSurfaceTexture = global::Java.Lang.Object.GetObject<global::Android.Graphics.SurfaceTexture> (native_newSurfaceTexture, JniHandleOwnership.DoNotTransfer);
			return __this.OnSurfaceTextureDestroyed (newSurfaceTexture);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='onSurfaceTextureDestroyed' and count(parameter)=1 and parameter[1][@type='android.graphics.SurfaceTexture']]"
		[Register ("onSurfaceTextureDestroyed", "(Landroid/graphics/SurfaceTexture;)Z", "GetOnSurfaceTextureDestroyed_Landroid_graphics_SurfaceTexture_Handler")]
		public virtual unsafe bool OnSurfaceTextureDestroyed (global::Android.Graphics.SurfaceTexture newSurfaceTexture)
		{
			// (Landroid/graphics/SurfaceTexture;)Z: one SurfaceTexture argument, boolean result.
			const string __id = "onSurfaceTextureDestroyed.(Landroid/graphics/SurfaceTexture;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (newSurfaceTexture);
				// The boolean from Java is returned as is. Under the TextureView listener contract
				// it tells the view whether it should release the texture itself (true) or leave
				// that to the listener (false).
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps the texture wrapper reachable until the call has returned.
				global::System.GC.KeepAlive (newSurfaceTexture);
			}
		}

		/// <summary>
		/// Delegate cache for the size-changed callback.
		/// </summary>
		private static Delegate cb_onSurfaceTextureSizeChanged_Landroid_graphics_SurfaceTexture_II;
#pragma warning disable 0169
		static Delegate GetOnSurfaceTextureSizeChanged_Landroid_graphics_SurfaceTexture_IIHandler ()
		{
			if (cb_onSurfaceTextureSizeChanged_Landroid_graphics_SurfaceTexture_II == null)
				cb_onSurfaceTextureSizeChanged_Landroid_graphics_SurfaceTexture_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int>) n_OnSurfaceTextureSizeChanged_Landroid_graphics_SurfaceTexture_II);
			return cb_onSurfaceTextureSizeChanged_Landroid_graphics_SurfaceTexture_II;
		}

		/// <summary>
		/// Java-to-managed bridge that forwards the texture and the new width and height.
		/// </summary>
		static void n_OnSurfaceTextureSizeChanged_Landroid_graphics_SurfaceTexture_II (IntPtr jnienv, IntPtr native__this, IntPtr native_surfaceTexture, int width, int height)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Texture handle wrapped without ownership, in the same way as the other listener
			// callbacks.
			global::Android.Graphics.SurfaceTexture surfaceTexture = global::Java.Lang.Object.GetObject<global::Android.Graphics.SurfaceTexture> (native_surfaceTexture, JniHandleOwnership.DoNotTransfer);
			__this.OnSurfaceTextureSizeChanged (surfaceTexture, width, height);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='onSurfaceTextureSizeChanged' and count(parameter)=3 and parameter[1][@type='android.graphics.SurfaceTexture'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("onSurfaceTextureSizeChanged", "(Landroid/graphics/SurfaceTexture;II)V", "GetOnSurfaceTextureSizeChanged_Landroid_graphics_SurfaceTexture_IIHandler")]
		public virtual unsafe void OnSurfaceTextureSizeChanged (global::Android.Graphics.SurfaceTexture surfaceTexture, int width, int height)
		{
			// Same argument layout as the available callback: texture, width, height.
			const string __id = "onSurfaceTextureSizeChanged.(Landroid/graphics/SurfaceTexture;II)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (surfaceTexture);
				__args [1] = new JniArgumentValue (width);
				__args [2] = new JniArgumentValue (height);
				// Passes width and height unchanged as Java ints, with no check for zero or
				// negative values here.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the texture wrapper reachable until the call returns.
				global::System.GC.KeepAlive (surfaceTexture);
			}
		}

		private static Delegate cb_onSurfaceTextureUpdated_Landroid_graphics_SurfaceTexture_;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for onSurfaceTextureUpdated.
		/// </summary>
		static Delegate GetOnSurfaceTextureUpdated_Landroid_graphics_SurfaceTexture_Handler ()
		{
			if (cb_onSurfaceTextureUpdated_Landroid_graphics_SurfaceTexture_ == null)
				cb_onSurfaceTextureUpdated_Landroid_graphics_SurfaceTexture_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnSurfaceTextureUpdated_Landroid_graphics_SurfaceTexture_);
			return cb_onSurfaceTextureUpdated_Landroid_graphics_SurfaceTexture_;
		}

		/// <summary>
		/// Java-to-managed bridge for the per-update texture callback.
		/// </summary>
		static void n_OnSurfaceTextureUpdated_Landroid_graphics_SurfaceTexture_ (IntPtr jnienv, IntPtr native__this, IntPtr native_surface)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wrapped without ownership. The Java caller keeps the reference.
			global::Android.Graphics.SurfaceTexture surface = global::Java.Lang.Object.GetObject<global::Android.Graphics.SurfaceTexture> (native_surface, JniHandleOwnership.DoNotTransfer);
			__this.OnSurfaceTextureUpdated (surface);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='onSurfaceTextureUpdated' and count(parameter)=1 and parameter[1][@type='android.graphics.SurfaceTexture']]"
		[Register ("onSurfaceTextureUpdated", "(Landroid/graphics/SurfaceTexture;)V", "GetOnSurfaceTextureUpdated_Landroid_graphics_SurfaceTexture_Handler")]
		public virtual unsafe void OnSurfaceTextureUpdated (global::Android.Graphics.SurfaceTexture surface)
		{
			// One SurfaceTexture argument, no result.
			const string __id = "onSurfaceTextureUpdated.(Landroid/graphics/SurfaceTexture;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (surface);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the surface wrapper alive until the Java call has used its handle.
				global::System.GC.KeepAlive (surface);
			}
		}

		private static Delegate cb_releasePixel;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for releasePixel.
		/// </summary>
		static Delegate GetReleasePixelHandler ()
		{
			if (cb_releasePixel == null)
				cb_releasePixel = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ReleasePixel);
			return cb_releasePixel;
		}

		/// <summary>
		/// Java-to-managed bridge to the possibly overridden ReleasePixel.
		/// </summary>
		static void n_ReleasePixel (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ReleasePixel ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='releasePixel' and count(parameter)=0]"
		[Register ("releasePixel", "()V", "GetReleasePixelHandler")]
		public virtual unsafe void ReleasePixel ()
		{
			// A void Java call with no arguments.
			const string __id = "releasePixel.()V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		private static Delegate cb_reset;
#pragma warning disable 0169
		static Delegate GetResetHandler ()
		{
			// Delegate cache for reset.
			if (cb_reset == null)
				cb_reset = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Reset);
			return cb_reset;
		}

		/// <summary>
		/// Java-to-managed bridge to the possibly overridden Reset.
		/// </summary>
		static void n_Reset (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Reset ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='reset' and count(parameter)=0]"
		[Register ("reset", "()V", "GetResetHandler")]
		public virtual unsafe void Reset ()
		{
			// A void Java call with no arguments. Any state it clears lives only on the Java side.
			const string __id = "reset.()V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		private static Delegate cb_saveSnapShot_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for saveSnapShot, which takes a Java String and returns an int.
		/// </summary>
		static Delegate GetSaveSnapShot_Ljava_lang_String_Handler ()
		{
			if (cb_saveSnapShot_Ljava_lang_String_ == null)
				cb_saveSnapShot_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_SaveSnapShot_Ljava_lang_String_);
			return cb_saveSnapShot_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-to-managed bridge that converts the Java string and returns the managed result.
		/// </summary>
		static int n_SaveSnapShot_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_fileName)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the Java string into a managed string without releasing the caller's
			// reference. A null Java string gives null.
			string fileName = JNIEnv.GetString (native_fileName, JniHandleOwnership.DoNotTransfer);
			return __this.SaveSnapShot (fileName);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='saveSnapShot' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("saveSnapShot", "(Ljava/lang/String;)I", "GetSaveSnapShot_Ljava_lang_String_Handler")]
		public virtual unsafe int SaveSnapShot (string fileName)
		{
			// (Ljava/lang/String;)I: one String argument, int result.
			const string __id = "saveSnapShot.(Ljava/lang/String;)I";
			// Creates a Java string as a new local reference. A null fileName becomes a zero
			// handle.
			IntPtr native_fileName = JNIEnv.NewString (fileName);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_fileName);
				// The int result is returned unchanged. This class declares SnapshotFail = -1,
				// SnapshotNoImage = 0 and SnapshotSuccess = 1 as int constants alongside it.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// Releases the local string reference even if the Java call throws, so repeated
				// calls do not fill the local reference table.
				JNIEnv.DeleteLocalRef (native_fileName);
			}
		}

		private static Delegate cb_setAutoSetScaleListener_Z;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for setAutoSetScaleListener.
		/// </summary>
		static Delegate GetSetAutoSetScaleListener_ZHandler ()
		{
			if (cb_setAutoSetScaleListener_Z == null)
				cb_setAutoSetScaleListener_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetAutoSetScaleListener_Z);
			return cb_setAutoSetScaleListener_Z;
		}

		/// <summary>
		/// Java-to-managed bridge that forwards the flag to the possibly overridden
		/// SetAutoSetScaleListener.
		/// </summary>
		static void n_SetAutoSetScaleListener_Z (IntPtr jnienv, IntPtr native__this, bool b)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetAutoSetScaleListener (b);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='setAutoSetScaleListener' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setAutoSetScaleListener", "(Z)V", "GetSetAutoSetScaleListener_ZHandler")]
		public virtual unsafe void SetAutoSetScaleListener (bool b)
		{
			// One boolean argument, no result.
			const string __id = "setAutoSetScaleListener.(Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The flag is packed as a JNI boolean.
				__args [0] = new JniArgumentValue (b);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		private static Delegate cb_setDisplayIFrameOnly_Z;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for setDisplayIFrameOnly.
		/// </summary>
		static Delegate GetSetDisplayIFrameOnly_ZHandler ()
		{
			if (cb_setDisplayIFrameOnly_Z == null)
				cb_setDisplayIFrameOnly_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDisplayIFrameOnly_Z);
			return cb_setDisplayIFrameOnly_Z;
		}

		/// <summary>
		/// Java-to-managed bridge that forwards the flag unchanged.
		/// </summary>
		static void n_SetDisplayIFrameOnly_Z (IntPtr jnienv, IntPtr native__this, bool b)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetDisplayIFrameOnly (b);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='setDisplayIFrameOnly' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setDisplayIFrameOnly", "(Z)V", "GetSetDisplayIFrameOnly_ZHandler")]
		public virtual unsafe void SetDisplayIFrameOnly (bool b)
		{
			// One boolean argument, no result.
			const string __id = "setDisplayIFrameOnly.(Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (b);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Weak link to the implementor behind FirstFrameCallback. EventHelper reuses the
		/// implementor while it is alive, and builds and installs a new one once it has been
		/// collected. The view itself does not keep the implementor alive through this field.
		/// </summary>
		private WeakReference weak_implementor_SetFirstFrameCallback;
		/// <summary>
		/// Delegate cache for setFirstFrameCallback.
		/// </summary>
		private static Delegate cb_setFirstFrameCallback_Lcom_melvarel_valteto_IChannelViewListener_;
#pragma warning disable 0169
		static Delegate GetSetFirstFrameCallback_Lcom_melvarel_valteto_IChannelViewListener_Handler ()
		{
			if (cb_setFirstFrameCallback_Lcom_melvarel_valteto_IChannelViewListener_ == null)
				cb_setFirstFrameCallback_Lcom_melvarel_valteto_IChannelViewListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFirstFrameCallback_Lcom_melvarel_valteto_IChannelViewListener_);
			return cb_setFirstFrameCallback_Lcom_melvarel_valteto_IChannelViewListener_;
		}

		/// <summary>
		/// Java-to-managed bridge that wraps the Java listener and hands it to the possibly
		/// overridden SetFirstFrameCallback.
		/// </summary>
		static void n_SetFirstFrameCallback_Lcom_melvarel_valteto_IChannelViewListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The listener arrives as an interface reference and is wrapped without ownership. A
			// Java object with no managed peer gets the interface's invoker wrapper.
			global::Com.Melvarel.Valteto.IChannelViewListener callback = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.IChannelViewListener> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.SetFirstFrameCallback (callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='setFirstFrameCallback' and count(parameter)=1 and parameter[1][@type='com.melvarel.valteto.IChannelViewListener']]"
		[Register ("setFirstFrameCallback", "(Lcom/melvarel/valteto/IChannelViewListener;)V", "GetSetFirstFrameCallback_Lcom_melvarel_valteto_IChannelViewListener_Handler")]
		public virtual unsafe void SetFirstFrameCallback (global::Com.Melvarel.Valteto.IChannelViewListener callback)
		{
			// The signature names the IChannelViewListener Java interface as its single argument.
			const string __id = "setFirstFrameCallback.(Lcom/melvarel/valteto/IChannelViewListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast to Java.Lang.Object throws InvalidCastException for an implementation
				// that does not derive from it. A null callback is sent as a null Java reference.
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the callback wrapper reachable until the Java call has taken its handle.
				global::System.GC.KeepAlive (callback);
			}
		}

		private static Delegate cb_setHideTime_Z;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for setHideTime.
		/// </summary>
		static Delegate GetSetHideTime_ZHandler ()
		{
			if (cb_setHideTime_Z == null)
				cb_setHideTime_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetHideTime_Z);
			return cb_setHideTime_Z;
		}

		/// <summary>
		/// Java-to-managed bridge that forwards bHide unchanged.
		/// </summary>
		static void n_SetHideTime_Z (IntPtr jnienv, IntPtr native__this, bool bHide)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetHideTime (bHide);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='setHideTime' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setHideTime", "(Z)V", "GetSetHideTime_ZHandler")]
		public virtual unsafe void SetHideTime (bool bHide)
		{
			// One boolean argument, no result.
			const string __id = "setHideTime.(Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (bHide);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		private static Delegate cb_setMotionImage;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for setMotionImage.
		/// </summary>
		static Delegate GetSetMotionImageHandler ()
		{
			if (cb_setMotionImage == null)
				cb_setMotionImage = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetMotionImage);
			return cb_setMotionImage;
		}

		/// <summary>
		/// Java-to-managed bridge to the possibly overridden SetMotionImage.
		/// </summary>
		static void n_SetMotionImage (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetMotionImage ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='setMotionImage' and count(parameter)=0]"
		[Register ("setMotionImage", "()V", "GetSetMotionImageHandler")]
		public virtual unsafe void SetMotionImage ()
		{
			// A void Java call with no arguments, despite the Set prefix in its name.
			const string __id = "setMotionImage.()V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		private static Delegate cb_setNewSurface;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for setNewSurface.
		/// </summary>
		static Delegate GetSetNewSurfaceHandler ()
		{
			if (cb_setNewSurface == null)
				cb_setNewSurface = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_SetNewSurface);
			return cb_setNewSurface;
		}

		/// <summary>
		/// Java-to-managed bridge to the possibly overridden SetNewSurface.
		/// </summary>
		static void n_SetNewSurface (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetNewSurface ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='setNewSurface' and count(parameter)=0]"
		[Register ("setNewSurface", "()V", "GetSetNewSurfaceHandler")]
		public virtual unsafe void SetNewSurface ()
		{
			// A void Java call with no arguments.
			const string __id = "setNewSurface.()V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Shared by Click and LongClick. It holds the one click implementor, so both events see
		/// the same listener state.
		/// </summary>
		private WeakReference weak_implementor_SetOnClickCallback;
		/// <summary>
		/// Delegate cache for setOnClickCallback.
		/// </summary>
		private static Delegate cb_setOnClickCallback_Lcom_melvarel_valteto_IClickViewListener_;
#pragma warning disable 0169
		static Delegate GetSetOnClickCallback_Lcom_melvarel_valteto_IClickViewListener_Handler ()
		{
			if (cb_setOnClickCallback_Lcom_melvarel_valteto_IClickViewListener_ == null)
				cb_setOnClickCallback_Lcom_melvarel_valteto_IClickViewListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnClickCallback_Lcom_melvarel_valteto_IClickViewListener_);
			return cb_setOnClickCallback_Lcom_melvarel_valteto_IClickViewListener_;
		}

		/// <summary>
		/// Java-to-managed bridge that wraps the listener and forwards it to the possibly
		/// overridden SetOnClickCallback.
		/// </summary>
		static void n_SetOnClickCallback_Lcom_melvarel_valteto_IClickViewListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cb)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wrapped without ownership. The Java caller keeps its reference.
			global::Com.Melvarel.Valteto.IClickViewListener cb = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.IClickViewListener> (native_cb, JniHandleOwnership.DoNotTransfer);
			__this.SetOnClickCallback (cb);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='setOnClickCallback' and count(parameter)=1 and parameter[1][@type='com.melvarel.valteto.IClickViewListener']]"
		[Register ("setOnClickCallback", "(Lcom/melvarel/valteto/IClickViewListener;)V", "GetSetOnClickCallback_Lcom_melvarel_valteto_IClickViewListener_Handler")]
		public virtual unsafe void SetOnClickCallback (global::Com.Melvarel.Valteto.IClickViewListener cb)
		{
			// Takes an IClickViewListener. Calling it directly bypasses EventHelper, so the weak
			// reference behind the events is not updated.
			const string __id = "setOnClickCallback.(Lcom/melvarel/valteto/IClickViewListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// An implementation must derive from Java.Lang.Object for this cast to succeed.
				// null is sent as a null reference.
				__args [0] = new JniArgumentValue ((cb == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cb).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the listener wrapper alive until the call returns.
				global::System.GC.KeepAlive (cb);
			}
		}

		/// <summary>
		/// Weak link to the scale implementor shared by ScaleStart and ScaleEnd.
		/// </summary>
		private WeakReference weak_implementor_SetOnScaleListener;
		/// <summary>
		/// Delegate cache for setOnScaleListener.
		/// </summary>
		private static Delegate cb_setOnScaleListener_Lcom_melvarel_valteto_IScaleViewListener_;
#pragma warning disable 0169
		static Delegate GetSetOnScaleListener_Lcom_melvarel_valteto_IScaleViewListener_Handler ()
		{
			if (cb_setOnScaleListener_Lcom_melvarel_valteto_IScaleViewListener_ == null)
				cb_setOnScaleListener_Lcom_melvarel_valteto_IScaleViewListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnScaleListener_Lcom_melvarel_valteto_IScaleViewListener_);
			return cb_setOnScaleListener_Lcom_melvarel_valteto_IScaleViewListener_;
		}

		/// <summary>
		/// Java-to-managed bridge that wraps the listener and forwards it.
		/// </summary>
		static void n_SetOnScaleListener_Lcom_melvarel_valteto_IScaleViewListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cb)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Melvarel.Valteto.IScaleViewListener cb = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.IScaleViewListener> (native_cb, JniHandleOwnership.DoNotTransfer);
			__this.SetOnScaleListener (cb);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='setOnScaleListener' and count(parameter)=1 and parameter[1][@type='com.melvarel.valteto.IScaleViewListener']]"
		[Register ("setOnScaleListener", "(Lcom/melvarel/valteto/IScaleViewListener;)V", "GetSetOnScaleListener_Lcom_melvarel_valteto_IScaleViewListener_Handler")]
		public virtual unsafe void SetOnScaleListener (global::Com.Melvarel.Valteto.IScaleViewListener cb)
		{
			// Takes an IScaleViewListener. A direct call replaces whatever the scale events
			// installed.
			const string __id = "setOnScaleListener.(Lcom/melvarel/valteto/IScaleViewListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Interface argument, so it is cast to Java.Lang.Object for its handle. null
				// becomes a null reference.
				__args [0] = new JniArgumentValue ((cb == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cb).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the listener wrapper reachable until the call returns.
				global::System.GC.KeepAlive (cb);
			}
		}

		private static Delegate cb_setPlaying_Z;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for setPlaying.
		/// </summary>
		static Delegate GetSetPlaying_ZHandler ()
		{
			if (cb_setPlaying_Z == null)
				cb_setPlaying_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetPlaying_Z);
			return cb_setPlaying_Z;
		}

		/// <summary>
		/// Java-to-managed bridge that forwards the flag unchanged.
		/// </summary>
		static void n_SetPlaying_Z (IntPtr jnienv, IntPtr native__this, bool b)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetPlaying (b);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='setPlaying' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setPlaying", "(Z)V", "GetSetPlaying_ZHandler")]
		public virtual unsafe void SetPlaying (bool b)
		{
			// One boolean argument, no result.
			const string __id = "setPlaying.(Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (b);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		private static Delegate cb_setRTSPClient_Lcom_melvarel_valteto_RTSPClient_;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for setRTSPClient.
		/// </summary>
		static Delegate GetSetRTSPClient_Lcom_melvarel_valteto_RTSPClient_Handler ()
		{
			if (cb_setRTSPClient_Lcom_melvarel_valteto_RTSPClient_ == null)
				cb_setRTSPClient_Lcom_melvarel_valteto_RTSPClient_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetRTSPClient_Lcom_melvarel_valteto_RTSPClient_);
			return cb_setRTSPClient_Lcom_melvarel_valteto_RTSPClient_;
		}

		/// <summary>
		/// Java-to-managed bridge that wraps the client object and forwards it.
		/// </summary>
		static void n_SetRTSPClient_Lcom_melvarel_valteto_RTSPClient_ (IntPtr jnienv, IntPtr native__this, IntPtr native_client)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wrapped without ownership, as with the other object arguments.
			global::Com.Melvarel.Valteto.RTSPClient client = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.RTSPClient> (native_client, JniHandleOwnership.DoNotTransfer);
			__this.SetRTSPClient (client);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='setRTSPClient' and count(parameter)=1 and parameter[1][@type='com.melvarel.valteto.RTSPClient']]"
		[Register ("setRTSPClient", "(Lcom/melvarel/valteto/RTSPClient;)V", "GetSetRTSPClient_Lcom_melvarel_valteto_RTSPClient_Handler")]
		public virtual unsafe void SetRTSPClient (global::Com.Melvarel.Valteto.RTSPClient client)
		{
			// The signature names the Java RTSPClient class as its single argument.
			const string __id = "setRTSPClient.(Lcom/melvarel/valteto/RTSPClient;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// RTSPClient is a class type, so its Handle is read directly without the cast that
				// interface arguments need. null becomes a zero handle.
				__args [0] = new JniArgumentValue ((client == null) ? IntPtr.Zero : client.Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the client wrapper reachable until Java has the handle.
				global::System.GC.KeepAlive (client);
			}
		}

		private static Delegate cb_setScale_FF;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the two-float setScale. It is kept apart from the three-float
		/// overload, which has its own field and handler.
		/// </summary>
		static Delegate GetSetScale_FFHandler ()
		{
			if (cb_setScale_FF == null)
				cb_setScale_FF = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float, float>) n_SetScale_FF);
			return cb_setScale_FF;
		}

		/// <summary>
		/// Java-to-managed bridge for the two-float overload.
		/// </summary>
		static void n_SetScale_FF (IntPtr jnienv, IntPtr native__this, float x, float y)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetScale (x, y);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='setScale' and count(parameter)=2 and parameter[1][@type='float'] and parameter[2][@type='float']]"
		[Register ("setScale", "(FF)V", "GetSetScale_FFHandler")]
		public virtual unsafe void SetScale (float x, float y)
		{
			// (FF)V selects the two-argument Java overload. The key includes the signature, so
			// both overloads are cached separately.
			const string __id = "setScale.(FF)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Slots in order: x, then y.
				__args [0] = new JniArgumentValue (x);
				__args [1] = new JniArgumentValue (y);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		private static Delegate cb_setScale_FFF;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for the three-float setScale.
		/// </summary>
		static Delegate GetSetScale_FFFHandler ()
		{
			if (cb_setScale_FFF == null)
				cb_setScale_FFF = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, float, float, float>) n_SetScale_FFF);
			return cb_setScale_FFF;
		}

		/// <summary>
		/// Java-to-managed bridge for the three-float overload, forwarding scale, x and y.
		/// </summary>
		static void n_SetScale_FFF (IntPtr jnienv, IntPtr native__this, float scale, float x, float y)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetScale (scale, x, y);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='setScale' and count(parameter)=3 and parameter[1][@type='float'] and parameter[2][@type='float'] and parameter[3][@type='float']]"
		[Register ("setScale", "(FFF)V", "GetSetScale_FFFHandler")]
		public virtual unsafe void SetScale (float scale, float x, float y)
		{
			// (FFF)V selects the three-argument Java overload.
			const string __id = "setScale.(FFF)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// Order matches the signature: SetScale(2f, 100f, 50f) sends 2 as scale, then 100
				// as x and 50 as y. The value is not checked against MinScale or MaxScale here.
				__args [0] = new JniArgumentValue (scale);
				__args [1] = new JniArgumentValue (x);
				__args [2] = new JniArgumentValue (y);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		private static Delegate cb_setSurfaceForRTSP_Landroid_view_Surface_;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for setSurfaceForRTSP.
		/// </summary>
		static Delegate GetSetSurfaceForRTSP_Landroid_view_Surface_Handler ()
		{
			if (cb_setSurfaceForRTSP_Landroid_view_Surface_ == null)
				cb_setSurfaceForRTSP_Landroid_view_Surface_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetSurfaceForRTSP_Landroid_view_Surface_);
			return cb_setSurfaceForRTSP_Landroid_view_Surface_;
		}

		/// <summary>
		/// Java-to-managed bridge that wraps the Surface without ownership and forwards it.
		/// </summary>
		static void n_SetSurfaceForRTSP_Landroid_view_Surface_ (IntPtr jnienv, IntPtr native__this, IntPtr native_surface)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Views.Surface surface = global::Java.Lang.Object.GetObject<global::Android.Views.Surface> (native_surface, JniHandleOwnership.DoNotTransfer);
			__this.SetSurfaceForRTSP (surface);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='setSurfaceForRTSP' and count(parameter)=1 and parameter[1][@type='android.view.Surface']]"
		[Register ("setSurfaceForRTSP", "(Landroid/view/Surface;)V", "GetSetSurfaceForRTSP_Landroid_view_Surface_Handler")]
		protected virtual unsafe void SetSurfaceForRTSP (global::Android.Views.Surface surface)
		{
			// Protected, so only subclasses can call it. It takes an android.view.Surface, not a
			// SurfaceTexture.
			const string __id = "setSurfaceForRTSP.(Landroid/view/Surface;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null surface is sent as a null Java reference.
				__args [0] = new JniArgumentValue (surface);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the surface wrapper alive until the call returns.
				global::System.GC.KeepAlive (surface);
			}
		}

		private static Delegate cb_setTimeChangedCallback_Lcom_melvarel_valteto_ChannelView_ITimeChangedCallback_;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for setTimeChangedCallback.
		/// </summary>
		static Delegate GetSetTimeChangedCallback_Lcom_melvarel_valteto_ChannelView_ITimeChangedCallback_Handler ()
		{
			if (cb_setTimeChangedCallback_Lcom_melvarel_valteto_ChannelView_ITimeChangedCallback_ == null)
				cb_setTimeChangedCallback_Lcom_melvarel_valteto_ChannelView_ITimeChangedCallback_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTimeChangedCallback_Lcom_melvarel_valteto_ChannelView_ITimeChangedCallback_);
			return cb_setTimeChangedCallback_Lcom_melvarel_valteto_ChannelView_ITimeChangedCallback_;
		}

		/// <summary>
		/// Java-to-managed bridge. A Java-only callback object is wrapped in
		/// ITimeChangedCallbackInvoker.
		/// </summary>
		static void n_SetTimeChangedCallback_Lcom_melvarel_valteto_ChannelView_ITimeChangedCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Melvarel.Valteto.ChannelView.ITimeChangedCallback callback = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView.ITimeChangedCallback> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.SetTimeChangedCallback (callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='setTimeChangedCallback' and count(parameter)=1 and parameter[1][@type='com.melvarel.valteto.ChannelView.ITimeChangedCallback']]"
		[Register ("setTimeChangedCallback", "(Lcom/melvarel/valteto/ChannelView$ITimeChangedCallback;)V", "GetSetTimeChangedCallback_Lcom_melvarel_valteto_ChannelView_ITimeChangedCallback_Handler")]
		public virtual unsafe void SetTimeChangedCallback (global::Com.Melvarel.Valteto.ChannelView.ITimeChangedCallback callback)
		{
			// $ in the signature marks the nested Java interface ChannelView.ITimeChangedCallback.
			const string __id = "setTimeChangedCallback.(Lcom/melvarel/valteto/ChannelView$ITimeChangedCallback;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A managed implementation of ITimeChangedCallback must derive from
				// Java.Lang.Object, or this cast throws.
				__args [0] = new JniArgumentValue ((callback == null) ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the callback wrapper alive until Java holds its handle.
				global::System.GC.KeepAlive (callback);
			}
		}

		private static Delegate cb_setTimeText_J;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for setTimeText.
		/// </summary>
		static Delegate GetSetTimeText_JHandler ()
		{
			if (cb_setTimeText_J == null)
				cb_setTimeText_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long>) n_SetTimeText_J);
			return cb_setTimeText_J;
		}

		/// <summary>
		/// Java-to-managed bridge that forwards the long unchanged.
		/// </summary>
		static void n_SetTimeText_J (IntPtr jnienv, IntPtr native__this, long time)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetTimeText (time);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='setTimeText' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("setTimeText", "(J)V", "GetSetTimeText_JHandler")]
		public virtual unsafe void SetTimeText (long time)
		{
			// (J)V: one Java long, which is 64 bits, matching the managed long.
			const string __id = "setTimeText.(J)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Sent without any unit conversion; whatever scale the caller uses reaches Java as
				// is.
				__args [0] = new JniArgumentValue (time);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		private static Delegate cb_startPreview;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for startPreview.
		/// </summary>
		static Delegate GetStartPreviewHandler ()
		{
			if (cb_startPreview == null)
				cb_startPreview = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StartPreview);
			return cb_startPreview;
		}

		/// <summary>
		/// Java-to-managed bridge to the possibly overridden StartPreview.
		/// </summary>
		static void n_StartPreview (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StartPreview ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='startPreview' and count(parameter)=0]"
		[Register ("startPreview", "()V", "GetStartPreviewHandler")]
		public virtual unsafe void StartPreview ()
		{
			// A void Java call with no arguments.
			const string __id = "startPreview.()V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		private static Delegate cb_stopPreview;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for stopPreview.
		/// </summary>
		static Delegate GetStopPreviewHandler ()
		{
			if (cb_stopPreview == null)
				cb_stopPreview = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StopPreview);
			return cb_stopPreview;
		}

		/// <summary>
		/// Java-to-managed bridge to StopPreview.
		/// </summary>
		static void n_StopPreview (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.StopPreview ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='stopPreview' and count(parameter)=0]"
		[Register ("stopPreview", "()V", "GetStopPreviewHandler")]
		protected virtual unsafe void StopPreview ()
		{
			// Protected, unlike StartPreview, so only subclasses can call it from managed code.
			const string __id = "stopPreview.()V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		private static Delegate cb_updateSurface_Landroid_graphics_SurfaceTexture_;
#pragma warning disable 0169
		/// <summary>
		/// Delegate cache for updateSurface.
		/// </summary>
		static Delegate GetUpdateSurface_Landroid_graphics_SurfaceTexture_Handler ()
		{
			if (cb_updateSurface_Landroid_graphics_SurfaceTexture_ == null)
				cb_updateSurface_Landroid_graphics_SurfaceTexture_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_UpdateSurface_Landroid_graphics_SurfaceTexture_);
			return cb_updateSurface_Landroid_graphics_SurfaceTexture_;
		}

		/// <summary>
		/// Java-to-managed bridge that wraps the new texture without ownership and forwards it.
		/// </summary>
		static void n_UpdateSurface_Landroid_graphics_SurfaceTexture_ (IntPtr jnienv, IntPtr native__this, IntPtr native_newOne)
		{
			global::Com.Melvarel.Valteto.ChannelView __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.SurfaceTexture newOne = global::Java.Lang.Object.GetObject<global::Android.Graphics.SurfaceTexture> (native_newOne, JniHandleOwnership.DoNotTransfer);
			__this.UpdateSurface (newOne);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/method[@name='updateSurface' and count(parameter)=1 and parameter[1][@type='android.graphics.SurfaceTexture']]"
		[Register ("updateSurface", "(Landroid/graphics/SurfaceTexture;)V", "GetUpdateSurface_Landroid_graphics_SurfaceTexture_Handler")]
		public virtual unsafe void UpdateSurface (global::Android.Graphics.SurfaceTexture newOne)
		{
			// One SurfaceTexture argument, no result.
			const string __id = "updateSurface.(Landroid/graphics/SurfaceTexture;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (newOne);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the texture wrapper reachable until the call returns.
				global::System.GC.KeepAlive (newOne);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/field[@name='GetFirstImage']"
		[Register ("GetFirstImage")]
		public bool GetFirstImage {
			// Reads the Java instance field GetFirstImage over JNI on every access. Nothing is
			// cached on the managed side, so writes made in Java are seen at once.
			get {
				const string __id = "GetFirstImage.Z";

				// The field key GetFirstImage.Z is the name plus type code Z for boolean.
				var __v = _members.InstanceFields.GetBooleanValue (__id, this);
				return __v;
			}
			// Writes straight into the Java field. No Java method runs, so setter logic on the
			// Java side is bypassed.
			set {
				const string __id = "GetFirstImage.Z";

			try {
				_members.InstanceFields.SetValue (__id, this, value);
			} finally {
			}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/field[@name='_viewInfo']"
		[Register ("_viewInfo")]
		public global::Com.Melvarel.Valteto.ViewInfo ViewInfo {
			// Reads the Java field _viewInfo each time and returns a wrapper for the object it
			// holds.
			get {
				const string __id = "_viewInfo.Lcom/melvarel/valteto/ViewInfo;";

				// The field value comes back as a local reference.
				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// Wrapped with TransferLocalRef, which releases the local reference. A null field
				// gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ViewInfo> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			// Stores the given ViewInfo directly in the Java field. Assigning null clears the
			// field.
			set {
				const string __id = "_viewInfo.Lcom/melvarel/valteto/ViewInfo;";

				// Makes a temporary local reference to pass the value. null becomes a zero handle.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
			try {
				_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
			} finally {
				// Frees that temporary reference after the store, even if the store throws.
				JNIEnv.DeleteLocalRef (native_value);
			}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/field[@name='index']"
		[Register ("index")]
		public int Index {
			// Reads the Java int field index directly on each access.
			get {
				const string __id = "index.I";

				var __v = _members.InstanceFields.GetInt32Value (__id, this);
				return __v;
			}
			// Writes the Java int field directly, with no range check.
			set {
				const string __id = "index.I";

			try {
				_members.InstanceFields.SetValue (__id, this, value);
			} finally {
			}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/field[@name='CODEC_H264']"
		[Register ("CODEC_H264")]
		public const int CodecH264 = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/field[@name='CODEC_MJPEG']"
		[Register ("CODEC_MJPEG")]
		public const int CodecMjpeg = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/field[@name='MAX_SCALE']"
		[Register ("MAX_SCALE")]
		public const float MaxScale = (float) 5;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/field[@name='MIN_SCALE']"
		[Register ("MIN_SCALE")]
		public const float MinScale = (float) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/field[@name='SNAPSHOT_FAIL']"
		[Register ("SNAPSHOT_FAIL")]
		public const int SnapshotFail = (int) -1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/field[@name='SNAPSHOT_NO_IMAGE']"
		[Register ("SNAPSHOT_NO_IMAGE")]
		public const int SnapshotNoImage = (int) 0;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/field[@name='SNAPSHOT_SUCCESS']"
		[Register ("SNAPSHOT_SUCCESS")]
		public const int SnapshotSuccess = (int) 1;
		
		/// <summary>
		/// The runtime uses the invoker named here to wrap a Java object implementing this
		/// interface that has no managed peer.
		/// </summary>
		[global::Android.Runtime.Register ("com/melvarel/valteto/ChannelView$ITimeChangedCallback", "", "Com.Melvarel.Valteto.ChannelView/ITimeChangedCallbackInvoker")]
		public interface ITimeChangedCallback : IJavaObject, IDisposable, IJavaPeerable {
			
			// Metadata.xml XPath interface reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelView']/interface[@name='ChannelView.ITimeChangedCallback']/method[@name='updateTime' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='long']]"
			[Register ("updateTime", "(IJ)V", "GetUpdateTime_IJHandler:Com.Melvarel.Valteto.ChannelView/ITimeChangedCallbackInvoker, ValteTo_Android_JAR_BindingLibrary")]
			void UpdateTime (int p0, long p1);
			
		}
		
		/// <summary>
		/// Wraps a pure Java ITimeChangedCallback. No Java wrapper class is emitted for this
		/// invoker.
		/// </summary>
		[global::Android.Runtime.Register ("com/melvarel/valteto/ChannelView$ITimeChangedCallback", DoNotGenerateAcw=true)]
		internal class ITimeChangedCallbackInvoker : global::Java.Lang.Object, ITimeChangedCallback {
			
			/// <summary>
			/// Lookup table for the interface type, used for the class reference below and for
			/// ThresholdType.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/melvarel/valteto/ChannelView$ITimeChangedCallback", typeof (ITimeChangedCallbackInvoker));
			
			/// <summary>
			/// Handle of the interface class itself, used by Validate for the instance check.
			/// class_ref below is different: it is the wrapped object's concrete class.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Supplies the interface's lookup table to the runtime.
				get { return _members; }
			}

			/// <summary>
			/// Global reference to the concrete Java class of the wrapped object. It is set in the
			/// constructor, used for method lookup and ThresholdClass, and released in Dispose.
			/// </summary>
			IntPtr class_ref;
			
			/// <summary>
			/// Returns the existing or a new managed wrapper for handle. transfer decides whether
			/// the caller's reference is released.
			/// </summary>
			public static ITimeChangedCallback GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<ITimeChangedCallback> (handle, transfer);
			}
			
			/// <summary>
			/// Passed as the base constructor's argument, so it runs before any wrapper state
			/// exists. A handle that is not an instance of the interface throws
			/// InvalidCastException naming both classes.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
							JNIEnv.GetClassNameFromInstance (handle), "com.melvarel.valteto.ChannelView.ITimeChangedCallback"));
				return handle;
			}
			
			/// <summary>
			/// Releases the global class reference once: the zero check and the reset make a second
			/// Dispose harmless for it. Then the base releases the object handle.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}
			
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// Uses the wrapped object's concrete class rather than the interface, so calls
				// through this invoker resolve against the real implementation.
				get { return class_ref; }
			}
			
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override Type ThresholdType {
				// Managed type from the interface lookup table.
				get { return _members.ManagedPeerType; }
			}
			
			/// <summary>
			/// Validate runs first.
			/// </summary>
			public ITimeChangedCallbackInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass yields a local reference to the object's class.
				IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
				// The class reference is promoted to a global reference so it outlives this JNI
				// frame.
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				// The local reference is deleted right away, since only the global one is kept.
				JNIEnv.DeleteLocalRef (local_ref);
			}
			
			/// <summary>
			/// Delegate cache used when a managed class implements ITimeChangedCallback. The
			/// interface's Register attribute names GetUpdateTime_IJHandler on this invoker.
			/// </summary>
			static Delegate cb_updateTime_IJ;
#pragma warning disable 0169
			static Delegate GetUpdateTime_IJHandler ()
			{
				if (cb_updateTime_IJ == null)
					cb_updateTime_IJ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, long>) n_UpdateTime_IJ);
				return cb_updateTime_IJ;
			}

			/// <summary>
			/// Java-to-managed path: finds the managed implementer for native__this and forwards
			/// both arguments unchanged.
			/// </summary>
			static void n_UpdateTime_IJ (IntPtr jnienv, IntPtr native__this, int p0, long p1)
			{
				global::Com.Melvarel.Valteto.ChannelView.ITimeChangedCallback __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView.ITimeChangedCallback> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.UpdateTime (p0, p1);
			}
#pragma warning restore 0169
			
			/// <summary>
			/// Method ID cached per invoker instance on first use and looked up on the concrete
			/// class held in class_ref.
			/// </summary>
			IntPtr id_updateTime_IJ;
			/// <summary>
			/// Calls the Java updateTime virtually through JNIEnv with JValue arguments rather than
			/// through _members.
			/// </summary>
			public unsafe void UpdateTime (int p0, long p1)
			{
				// The method ID is looked up only on the first call, using the concrete class held
				// in class_ref.
				if (id_updateTime_IJ == IntPtr.Zero)
					id_updateTime_IJ = JNIEnv.GetMethodID (class_ref, "updateTime", "(IJ)V");
				JValue* __args = stackalloc JValue [2];
				// p0 goes as a Java int and p1 as a Java long, matching (IJ)V. Swapping them would
				// pass values into the wrong Java parameters.
				__args [0] = new JValue (p0);
				__args [1] = new JValue (p1);
				// Invoked on this invoker's own handle. A Java exception from updateTime surfaces
				// as a managed exception here.
				JNIEnv.CallVoidMethod (Handle, id_updateTime_IJ, __args);
			}
			
		}
		
	}
}
