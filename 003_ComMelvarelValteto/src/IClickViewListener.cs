using System;
using Android.Runtime;

namespace Com.Melvarel.Valteto {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.melvarel.valteto']/interface[@name='IClickViewListener']"
	[Register ("com/melvarel/valteto/IClickViewListener", "", "Com.Melvarel.Valteto.IClickViewListenerInvoker")]
	public interface IClickViewListener : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/interface[@name='IClickViewListener']/method[@name='onClick' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[Register ("onClick", "(Landroid/view/View;)V", "GetOnClick_Landroid_view_View_Handler:Com.Melvarel.Valteto.IClickViewListenerInvoker, ValteTo_Android_JAR_BindingLibrary")]
		void OnClick (global::Android.Views.View p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/interface[@name='IClickViewListener']/method[@name='onLongClick' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[Register ("onLongClick", "(Landroid/view/View;)V", "GetOnLongClick_Landroid_view_View_Handler:Com.Melvarel.Valteto.IClickViewListenerInvoker, ValteTo_Android_JAR_BindingLibrary")]
		void OnLongClick (global::Android.Views.View p0);

	}

	/// <summary>
	/// Wraps a Java object that implements the click listener without a managed class. Calls are
	/// forwarded to Java through JNI, and no Java wrapper class is produced for this type.
	/// </summary>
	[global::Android.Runtime.Register ("com/melvarel/valteto/IClickViewListener", DoNotGenerateAcw=true)]
	internal class IClickViewListenerInvoker : global::Java.Lang.Object, IClickViewListener {
#pragma warning disable 0649
		/// <summary>
		/// Hides the base GetObject so callers receive the interface type. This is either an
		/// existing managed listener or an invoker made for the handle.
		/// </summary>
		public static new IClickViewListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IClickViewListener> (handle, transfer);
		}
#pragma warning restore 0649

		/// <summary>
		/// Class reference resolved by FindClass once, then reused by both methods.
		/// </summary>
		static IntPtr java_class_handle;
		static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/melvarel/valteto/IClickViewListener", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IClickViewListenerInvoker); }
		}

		IntPtr id_onClick_Landroid_view_View_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/interface[@name='IClickViewListener']/method[@name='onClick' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[Register ("onClick", "(Landroid/view/View;)V", "GetOnClick_Landroid_view_View_Handler:Com.Melvarel.Valteto.IClickViewListenerInvoker, ValteTo_Android_JAR_BindingLibrary")]
		public unsafe void OnClick (global::Android.Views.View p0)
		{
			// Looked up lazily and cached on this instance. Zero means the lookup has not happened
			// yet.
			if (id_onClick_Landroid_view_View_ == IntPtr.Zero)
				id_onClick_Landroid_view_View_ = JNIEnv.GetMethodID (class_ref, "onClick", "(Landroid/view/View;)V");
			JValue* __args = stackalloc JValue [1];
			// The view goes to Java as its existing reference.
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onClick_Landroid_view_View_, __args);
		}

		IntPtr id_onLongClick_Landroid_view_View_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/interface[@name='IClickViewListener']/method[@name='onLongClick' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[Register ("onLongClick", "(Landroid/view/View;)V", "GetOnLongClick_Landroid_view_View_Handler:Com.Melvarel.Valteto.IClickViewListenerInvoker, ValteTo_Android_JAR_BindingLibrary")]
		public unsafe void OnLongClick (global::Android.Views.View p0)
		{
			// onLongClick has the same signature as onClick but a different name, so it needs its
			// own cached ID. Reusing the onClick ID would call the wrong method.
			if (id_onLongClick_Landroid_view_View_ == IntPtr.Zero)
				id_onLongClick_Landroid_view_View_ = JNIEnv.GetMethodID (class_ref, "onLongClick", "(Landroid/view/View;)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onLongClick_Landroid_view_View_, __args);
		}

	}
}
