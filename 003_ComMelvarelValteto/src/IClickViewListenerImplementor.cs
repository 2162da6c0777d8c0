/*
 * Turns Java click and long-click callbacks into .NET events. The Java-backed implementor holds
 * one handler field per callback. When onClick or onLongClick arrives, it wraps the View in
 * ClickEventArgs or LongClickEventArgs and raises the matching handler with the stored sender.
 */
using System;
using Android.Runtime;

namespace Com.Melvarel.Valteto
{
	public class ClickEventArgs : System.EventArgs
	{
		public ClickEventArgs (global::Android.Views.View p0)
		{
			this.p0 = p0;
		}
		
		global::Android.Views.View p0;
		public global::Android.Views.View P0 {
			get { return p0; }
		}
	}
	
	public class LongClickEventArgs : System.EventArgs
	{
		public LongClickEventArgs (global::Android.Views.View p0)
		{
			this.p0 = p0;
		}
		
		global::Android.Views.View p0;
		public global::Android.Views.View P0 {
			get { return p0; }
		}
	}
	
	[global::Android.Runtime.Register ("mono/com/melvarel/valteto/IClickViewListenerImplementor")]
	internal sealed class IClickViewListenerImplementor : global::Java.Lang.Object, global::Com.Melvarel.Valteto.IClickViewListener {

		object sender;



		/// <summary>
		/// The Java object is created through its no-argument constructor in two steps around the
		/// base call. The handle has to exist before FinishCreateInstance runs.
		/// </summary>
		public IClickViewListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/melvarel/valteto/IClickViewListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public EventHandler<ClickEventArgs> OnClickHandler;

		public void OnClick (global::Android.Views.View p0)
		{
			// Reading the field once means a concurrent unsubscribe cannot null it between the
			// check and the call; with no handler, the click is simply ignored.
			var __h = OnClickHandler;
			if (__h != null)
				__h (sender, new ClickEventArgs (p0));
		}
		
		public EventHandler<LongClickEventArgs> OnLongClickHandler;

		public void OnLongClick (global::Android.Views.View p0)
		{
			// Same pattern as OnClick, but it raises only the long-click handler.
			var __h = OnLongClickHandler;
			if (__h != null)
				__h (sender, new LongClickEventArgs (p0));
		}
		
		internal static bool __IsEmpty (IClickViewListenerImplementor value)
		{
			// Empty only when both handlers are null; a single attached handler keeps it
			// non-empty.
			return value.OnClickHandler == null && value.OnLongClickHandler == null;
		}
	}
}
