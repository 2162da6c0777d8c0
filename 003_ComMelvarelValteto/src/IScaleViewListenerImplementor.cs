/*
 * Java-side peer that turns the two listener callbacks into .NET EventHandler invocations, passing
 * the stored sender and empty EventArgs; __IsEmpty lets an owner detect when both handlers are
 * null.
 */
using System;
using Android.Runtime;

namespace Com.Melvarel.Valteto
{
	/// <java-name>
	/// mono/com/melvarel/valteto/IScaleViewListenerImplementor
	/// </java-name>
	[global::Android.Runtime.Register ("mono/com/melvarel/valteto/IScaleViewListenerImplementor")]
	internal sealed class IScaleViewListenerImplementor : global::Java.Lang.Object, global::Com.Melvarel.Valteto.IScaleViewListener {
		object sender;
		/// <summary>
		/// Java instance creation is split: StartCreateInstance makes the object with the
		/// no-argument constructor signature, the wrapper takes over the local reference, and
		/// FinishCreateInstance completes it.
		/// </summary>
		public IScaleViewListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/melvarel/valteto/IScaleViewListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		internal static bool __IsEmpty (IScaleViewListenerImplementor value)
		{
			return value.OnScaleEndHandler == null && value.OnScaleStartHandler == null;
		}

		public EventHandler OnScaleEndHandler;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/interface[@name='IScaleViewListener']/method[@name='onScaleEnd' and count(parameter)=0]"
		public void OnScaleEnd ()
		{
			// Copying the field first means a handler cleared by another thread between the check
			// and the call is not invoked as null.
			var __h = OnScaleEndHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		public EventHandler OnScaleStartHandler;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/interface[@name='IScaleViewListener']/method[@name='onScaleStart' and count(parameter)=0]"
		public void OnScaleStart ()
		{
			var __h = OnScaleStartHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}
	}
}
