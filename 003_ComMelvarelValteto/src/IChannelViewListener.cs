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

}
