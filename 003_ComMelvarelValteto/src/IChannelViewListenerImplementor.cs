/*
 * Adapts .NET event handlers to the Java IChannelViewListener callback. When onGetFirstImage
 * reaches the Java-backed implementor, it wraps the int and the Bitmap in ChannelViewEventArgs and
 * raises Handler with the stored sender.
 */
using System;
using Android.Runtime;

namespace Com.Melvarel.Valteto
{
	public class ChannelViewEventArgs : System.EventArgs
	{
		public ChannelViewEventArgs (int p0, global::Android.Graphics.Bitmap p1)
		{
			this.p0 = p0;
			this.p1 = p1;
		}
		
		int p0;
		public int P0 {
			get { return p0; }
		}
		global::Android.Graphics.Bitmap p1;
		public global::Android.Graphics.Bitmap P1 {
			get { return p1; }
		}
	}
	
	[global::Android.Runtime.Register ("mono/com/melvarel/valteto/IChannelViewListenerImplementor")]
	internal sealed class IChannelViewListenerImplementor : global::Java.Lang.Object, global::Com.Melvarel.Valteto.IChannelViewListener {

		object sender;



		public IChannelViewListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/melvarel/valteto/IChannelViewListenerImplementor", "()V"),
			JniHandleOwnership.TransferLocalRef)
		{
			// Completes the Java object whose creation began in the base constructor call; sender
			// is stored only after that.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public EventHandler<ChannelViewEventArgs> Handler;

		public void OnGetFirstImage (int p0, global::Android.Graphics.Bitmap p1)
		{
			// Copying the delegate first means a handler removed on another thread between the
			// check and the call cannot cause a NullReferenceException.
			var __h = Handler;
			if (__h != null)
				__h (sender, new ChannelViewEventArgs (p0, p1));
		}
		
		internal static bool __IsEmpty (IChannelViewListenerImplementor value)
		{
			// True when no handler is attached, meaning the object forwards nothing.
			return value.Handler == null;
		}
	}
}
