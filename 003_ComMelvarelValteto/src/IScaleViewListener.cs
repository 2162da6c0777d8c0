/*
 * Wraps a Java object implementing the listener interface so managed code can call its two
 * no-argument callbacks through JNI. It also provides the entry points Java uses to reach a
 * managed implementation. The invoker keeps a global reference to the wrapped object's concrete
 * class, and method IDs are resolved against it on first call. The interface's Register attributes
 * name the static handler getters, whose delegates route Java calls into methods that resolve the
 * managed peer.
 */
using System;
using Android.Runtime;

namespace Com.Melvarel.Valteto
{
	/// <java-name>
	/// com/melvarel/valteto/IScaleViewListener
	/// </java-name>
	[global::Android.Runtime.Register ("com/melvarel/valteto/IScaleViewListener", DoNotGenerateAcw=true)]
	internal class IScaleViewListenerInvoker : global::Java.Lang.Object, global::Com.Melvarel.Valteto.IScaleViewListener {
		/// <summary>
		/// One JNI member table for the Java interface name, shared by every invoker instance.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/melvarel/valteto/IScaleViewListener", typeof (IScaleViewListenerInvoker));

		/// <summary>
		/// Class reference for the interface itself, used only by Validate; it differs from
		/// class_ref, which holds the wrapped object's runtime class.
		/// </summary>
		static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		IntPtr class_ref;

		public static new IScaleViewListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IScaleViewListener> (handle, transfer);
		}

		/// <summary>
		/// Runs as the base constructor argument, so a handle that is not an instance of the
		/// interface is rejected before any wrapper state exists; the exception names the actual
		/// Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						JNIEnv.GetClassNameFromInstance (handle), "com.melvarel.valteto.IScaleViewListener"));
			return handle;
		}

		/// <summary>
		/// Zeroing class_ref after deletion keeps a repeated Dispose from deleting the same global
		/// reference twice.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// The local class reference is promoted to a global one so it stays valid beyond the
		/// current JNI frame, then the local one is freed.
		/// </summary>
		public IScaleViewListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Callback delegates are static and built once; method IDs are per instance because they
		/// are resolved against each instance's class_ref.
		/// </summary>
		static Delegate cb_onScaleEnd;
		IntPtr id_onScaleEnd;
		static Delegate cb_onScaleStart;
		IntPtr id_onScaleStart;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/interface[@name='IScaleViewListener']/method[@name='onScaleEnd' and count(parameter)=0]"
		public void OnScaleEnd ()
		{
			// Looked up on first call and reused; the signature ()V means no arguments and a void
			// return.
			if (id_onScaleEnd == IntPtr.Zero)
				id_onScaleEnd = JNIEnv.GetMethodID (class_ref, "onScaleEnd", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onScaleEnd);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/interface[@name='IScaleViewListener']/method[@name='onScaleStart' and count(parameter)=0]"
		public void OnScaleStart ()
		{
			if (id_onScaleStart == IntPtr.Zero)
				id_onScaleStart = JNIEnv.GetMethodID (class_ref, "onScaleStart", "()V");
			JNIEnv.CallVoidMethod (Handle, id_onScaleStart);
		}

		/// <summary>
		/// Named by the Register attribute on the interface method; builds the wrapped delegate
		/// once and returns the cached one afterwards.
		/// </summary>
		static Delegate GetOnScaleEndHandler ()
		{
			if (cb_onScaleEnd == null)
				cb_onScaleEnd = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnScaleEnd);
			return cb_onScaleEnd;
		}

		/// <summary>
		/// Called from Java: DoNotTransfer leaves ownership of native__this with the caller, and
		/// the resolved managed peer receives the call.
		/// </summary>
		static void n_OnScaleEnd (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.IScaleViewListener __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.IScaleViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnScaleEnd ();
		}

		static Delegate GetOnScaleStartHandler ()
		{
			if (cb_onScaleStart == null)
				cb_onScaleStart = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_OnScaleStart);
			return cb_onScaleStart;
		}

		static void n_OnScaleStart (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.IScaleViewListener __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.IScaleViewListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnScaleStart ();
		}

	}

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.melvarel.valteto']/interface[@name='IScaleViewListener']"
	[Register ("com/melvarel/valteto/IScaleViewListener", "", "Com.Melvarel.Valteto.IScaleViewListenerInvoker")]
	public interface IScaleViewListener : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/interface[@name='IScaleViewListener']/method[@name='onScaleEnd' and count(parameter)=0]"
		[Register ("onScaleEnd", "()V", "GetOnScaleEndHandler:Com.Melvarel.Valteto.IScaleViewListenerInvoker, ValteTo_Android_JAR_BindingLibrary")]
		void OnScaleEnd ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/interface[@name='IScaleViewListener']/method[@name='onScaleStart' and count(parameter)=0]"
		[Register ("onScaleStart", "()V", "GetOnScaleStartHandler:Com.Melvarel.Valteto.IScaleViewListenerInvoker, ValteTo_Android_JAR_BindingLibrary")]
		void OnScaleStart ();

	}
}
