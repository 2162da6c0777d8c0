/*
 * A managed peer for the Java class com/melvarel/valteto/AudioPlayer. JNI members are looked up
 * through one static XAPeerMembers, and the public constructor creates the Java object through its
 * no-argument constructor unless a handle already exists.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Melvarel.Valteto {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='AudioPlayer']"
	[global::Android.Runtime.Register ("com/melvarel/valteto/AudioPlayer", DoNotGenerateAcw=true)]
	public class AudioPlayer : global::Java.Lang.Object {

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/melvarel/valteto/AudioPlayer", typeof (AudioPlayer));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object. The ownership value says whether
		/// the wrapper takes over the reference.
		/// </summary>
		protected AudioPlayer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='AudioPlayer']/constructor[@name='AudioPlayer' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe AudioPlayer () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already attached, so no new one is created.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
	}
}
