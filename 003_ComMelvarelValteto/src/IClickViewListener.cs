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

}
