/*
 * Wraps a Java IClickViewListener so .NET code can call its onClick and onLongClick. Construction
 * checks the handle against the interface class and keeps the object's runtime class as a global
 * reference. Each call resolves and caches its method ID on that class on first use, then invokes
 * it with the View's handle. Dispose frees the class reference, and the static n_ methods, reached
 * through cached delegates, carry calls from Java back into the managed listener.
 */
using System;
using Android.Runtime;

namespace Com.Melvarel.Valteto
{
	[global::Android.Runtime.Register ("com/melvarel/valteto/IClickViewListener", DoNotGenerateAcw=true)]
	internal class IClickViewListenerInvoker : global::Java.Lang.Object, global::Com.Melvarel.Valteto.IClickViewListener
	{
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/melvarel/valteto/IClickViewListener", typeof (IClickViewListenerInvoker));

		/// <summary>
		/// Class reference of the interface itself, used only by Validate. class_ref below is the
		/// implementing object's own class, and that is what the method lookups use.
		/// </summary>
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
			// Here the threshold is the runtime class of the wrapped object, not a fixed interface
			// class.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		/// <summary>
		/// Maps a raw handle to a managed IClickViewListener; transfer decides whether the returned
		/// wrapper owns the JNI reference.
		/// </summary>
		public static global::Com.Melvarel.Valteto.IClickViewListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.IClickViewListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Checked before the base constructor runs, so a handle that is not an
			// IClickViewListener throws InvalidCastException naming its actual Java class.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.melvarel.valteto.IClickViewListener'.");
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The zero check plus the reset below let Dispose run more than once without deleting
			// the global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IClickViewListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The local class reference would be invalid once this JNI frame ends, so it is
			// promoted to a global reference kept for the wrapper's lifetime and then deleted.
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		#pragma warning disable 0169
		static Delegate cb_onClick_Landroid_view_View_;

		private static Delegate GetOnClick_Landroid_view_View_Handler ()
		{
			// Created once and held in a static field, so the same delegate is reused and is not
			// collected.
			if (cb_onClick_Landroid_view_View_ == null)
				cb_onClick_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnClick_Landroid_view_View_);
			return cb_onClick_Landroid_view_View_;
		}

		private static void n_OnClick_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// The references are owned by the JNI call frame, so DoNotTransfer keeps the wrappers
			// from taking or releasing them.
			var __this = Java.Lang.Object.GetObject<Com.Melvarel.Valteto.IClickViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnClick (p0);
		}
		#pragma warning restore 0169

		IntPtr id_onClick_Landroid_view_View_;

		public unsafe void OnClick (global::Android.Views.View p0)
		{
			// Looked up only on the first OnClick; the ID stays usable while class_ref keeps the
			// class alive.
			if (id_onClick_Landroid_view_View_ == IntPtr.Zero)
				id_onClick_Landroid_view_View_ = JNIEnv.GetMethodID (class_ref, "onClick", "(Landroid/view/View;)V");
			JValue* __args = stackalloc JValue [1];
			// A null view is passed to Java as a null reference.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onClick_Landroid_view_View_, __args);
		}

		#pragma warning disable 0169
		static Delegate cb_onLongClick_Landroid_view_View_;

		private static Delegate GetOnLongClick_Landroid_view_View_Handler ()
		{
			if (cb_onLongClick_Landroid_view_View_ == null)
				cb_onLongClick_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnLongClick_Landroid_view_View_);
			return cb_onLongClick_Landroid_view_View_;
		}

		private static void n_OnLongClick_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = Java.Lang.Object.GetObject<Com.Melvarel.Valteto.IClickViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = Java.Lang.Object.GetObject<global::Android.Views.View> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnLongClick (p0);
		}
		#pragma warning restore 0169

		IntPtr id_onLongClick_Landroid_view_View_;

		public unsafe void OnLongClick (global::Android.Views.View p0)
		{
			// Cached in its own field, separate from onClick's ID, because each Java method has
			// its own ID.
			if (id_onLongClick_Landroid_view_View_ == IntPtr.Zero)
				id_onLongClick_Landroid_view_View_ = JNIEnv.GetMethodID (class_ref, "onLongClick", "(Landroid/view/View;)V");
			JValue* __args = stackalloc JValue [1];
			// As in OnClick, a null view becomes a null JNI reference.
			__args [0] = new JValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onLongClick_Landroid_view_View_, __args);
		}
	}
}
