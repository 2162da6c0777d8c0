using System;
using Android.Runtime;

namespace Com.Melvarel.Valteto {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.melvarel.valteto']/interface[@name='IChannelViewListener']"
	[Register ("com/melvarel/valteto/IChannelViewListener", "", "Com.Melvarel.Valteto.IChannelViewListenerInvoker")]
	public interface IChannelViewListener : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/interface[@name='IChannelViewListener']/method[@name='onGetFirstImage' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='android.graphics.Bitmap']]"
		[Register ("onGetFirstImage", "(ILandroid/graphics/Bitmap;)V", "GetOnGetFirstImage_ILandroid_graphics_Bitmap_Handler:Com.Melvarel.Valteto.IChannelViewListenerInvoker, ValteTo_Android_JAR_BindingLibrary")]
		void OnGetFirstImage (int p0, global::Android.Graphics.Bitmap p1);

	}

	/// <summary>
	/// Wraps a Java object that implements the listener but has no managed class. Each call goes
	/// back to Java, and no Java wrapper class is produced for this type.
	/// </summary>
	[global::Android.Runtime.Register ("com/melvarel/valteto/IChannelViewListener", DoNotGenerateAcw=true)]
	internal class IChannelViewListenerInvoker : global::Java.Lang.Object, IChannelViewListener {
#pragma warning disable 0649
		public static new IChannelViewListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IChannelViewListener> (handle, transfer);
		}
#pragma warning restore 0649

		/// <summary>
		/// Filled by FindClass on first use and reused for every later call.
		/// </summary>
		static IntPtr java_class_handle;
		static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/melvarel/valteto/IChannelViewListener", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IChannelViewListenerInvoker); }
		}

		IntPtr id_onGetFirstImage_ILandroid_graphics_Bitmap_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/interface[@name='IChannelViewListener']/method[@name='onGetFirstImage' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='android.graphics.Bitmap']]"
		[Register ("onGetFirstImage", "(ILandroid/graphics/Bitmap;)V", "GetOnGetFirstImage_ILandroid_graphics_Bitmap_Handler:Com.Melvarel.Valteto.IChannelViewListenerInvoker, ValteTo_Android_JAR_BindingLibrary")]
		public unsafe void OnGetFirstImage (int p0, global::Android.Graphics.Bitmap p1)
		{
			// The method ID is looked up on the first call and cached per invoker. Zero means it
			// has not been looked up yet.
			if (id_onGetFirstImage_ILandroid_graphics_Bitmap_ == IntPtr.Zero)
				id_onGetFirstImage_ILandroid_graphics_Bitmap_ = JNIEnv.GetMethodID (class_ref, "onGetFirstImage", "(ILandroid/graphics/Bitmap;)V");
			JValue* __args = stackalloc JValue [2];
			// Argument order must follow the signature: the int first, then the Bitmap.
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (((global::Java.Lang.Object) this).Handle, id_onGetFirstImage_ILandroid_graphics_Bitmap_, __args);
		}

	}
}
