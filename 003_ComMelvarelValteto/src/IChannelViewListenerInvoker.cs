/*
 * Lets .NET code call a Java object that implements IChannelViewListener. The constructor checks
 * the handle's type and keeps the object's runtime class as a global reference. OnGetFirstImage
 * looks up the Java method on that class once and calls it through JNI, and Dispose releases the
 * class reference. The static n_ method and its cached delegate work the other way, turning a call
 * from Java into a call on the managed listener.
 */
using System;
using Android.Runtime;

namespace Com.Melvarel.Valteto
{
	[global::Android.Runtime.Register ("com/melvarel/valteto/IChannelViewListener", DoNotGenerateAcw=true)]
	internal class IChannelViewListenerInvoker : global::Java.Lang.Object, global::Com.Melvarel.Valteto.IChannelViewListener
	{
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/melvarel/valteto/IChannelViewListener", typeof (IChannelViewListenerInvoker));

		static IntPtr java_class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		public static global::Com.Melvarel.Valteto.IChannelViewListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.IChannelViewListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Runs before the base constructor, so a handle of the wrong Java type throws
			// InvalidCastException naming its real class instead of producing a broken wrapper.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.melvarel.valteto.IChannelViewListener'.");
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing the field after deleting it makes a second Dispose skip the delete, instead
			// of freeing the same global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IChannelViewListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class comes back as a local reference that is valid only in the current JNI
			// frame. Promoting it to a global reference lets later calls reuse it, and the local
			// copy is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		#pragma warning disable 0169
		static Delegate cb_onGetFirstImage_ILandroid_graphics_Bitmap_;

		private static Delegate GetOnGetFirstImage_ILandroid_graphics_Bitmap_Handler ()
		{
			// Built on first request and kept in a static field, so one delegate is reused and
			// stays reachable.
			if (cb_onGetFirstImage_ILandroid_graphics_Bitmap_ == null)
				cb_onGetFirstImage_ILandroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIL_V) n_OnGetFirstImage_ILandroid_graphics_Bitmap_);
			return cb_onGetFirstImage_ILandroid_graphics_Bitmap_;
		}

		private static void n_OnGetFirstImage_ILandroid_graphics_Bitmap_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			// Both references belong to the caller's JNI frame, so DoNotTransfer leaves them
			// unowned by the managed wrappers.
			var __this = Java.Lang.Object.GetObject<Com.Melvarel.Valteto.IChannelViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.OnGetFirstImage (p0, p1);
		}
		#pragma warning restore 0169

		IntPtr id_onGetFirstImage_ILandroid_graphics_Bitmap_;

		public unsafe void OnGetFirstImage (int p0, global::Android.Graphics.Bitmap p1)
		{
			// IntPtr.Zero marks the method ID as not yet looked up. It is resolved on first use
			// against class_ref, the object's runtime class.
			if (id_onGetFirstImage_ILandroid_graphics_Bitmap_ == IntPtr.Zero)
				id_onGetFirstImage_ILandroid_graphics_Bitmap_ = JNIEnv.GetMethodID (class_ref, "onGetFirstImage", "(ILandroid/graphics/Bitmap;)V");
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			// A null bitmap is sent as a null JNI reference.
			__args [1] = new JValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onGetFirstImage_ILandroid_graphics_Bitmap_, __args);
		}
	}
}
