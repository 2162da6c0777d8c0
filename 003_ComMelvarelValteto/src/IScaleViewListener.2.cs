using System;
using Android.Runtime;

namespace Com.Melvarel.Valteto {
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

	/// <summary>
	/// Wraps a Java object that implements the scale listener without a managed class. Both calls
	/// are forwarded to Java, and no Java wrapper class is produced for this type.
	/// </summary>
	[global::Android.Runtime.Register ("com/melvarel/valteto/IScaleViewListener", DoNotGenerateAcw=true)]
	internal class IScaleViewListenerInvoker : global::Java.Lang.Object, IScaleViewListener {
#pragma warning disable 0649
		/// <summary>
		/// Returns the existing managed listener for the handle, or an invoker around it.
		/// </summary>
		public static new IScaleViewListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IScaleViewListener> (handle, transfer);
		}
#pragma warning restore 0649

		/// <summary>
		/// Resolved by FindClass on first access and cached for both methods.
		/// </summary>
		static IntPtr java_class_handle;
		static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/melvarel/valteto/IScaleViewListener", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IScaleViewListenerInvoker); }
		}

		IntPtr id_onScaleEnd;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/interface[@name='IScaleViewListener']/method[@name='onScaleEnd' and count(parameter)=0]"
		[Register ("onScaleEnd", "()V", "GetOnScaleEndHandler:Com.Melvarel.Valteto.IScaleViewListenerInvoker, ValteTo_Android_JAR_BindingLibrary")]
		public unsafe void OnScaleEnd ()
		{
			// Method ID cached per invoker after the first call. Zero means not yet resolved.
			if (id_onScaleEnd == IntPtr.Zero)
				id_onScaleEnd = JNIEnv.GetMethodID (class_ref, "onScaleEnd", "()V");
			// No arguments, so the overload without an argument array is used.
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onScaleEnd);
		}

		IntPtr id_onScaleStart;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/interface[@name='IScaleViewListener']/method[@name='onScaleStart' and count(parameter)=0]"
		[Register ("onScaleStart", "()V", "GetOnScaleStartHandler:Com.Melvarel.Valteto.IScaleViewListenerInvoker, ValteTo_Android_JAR_BindingLibrary")]
		public unsafe void OnScaleStart ()
		{
			// This ID is kept apart from onScaleEnd because the two names resolve to different
			// methods.
			if (id_onScaleStart == IntPtr.Zero)
				id_onScaleStart = JNIEnv.GetMethodID (class_ref, "onScaleStart", "()V");
			JNIEnv.CallVoidMethod (((global::Java.Lang.Object) this).Handle, id_onScaleStart);
		}

	}
}
