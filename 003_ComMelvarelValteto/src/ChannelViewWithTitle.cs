/*
 * Exposes the Java view class com/melvarel/valteto/ChannelViewWithTitle, a LinearLayout subclass,
 * to managed code. Each property and method looks up its Java counterpart by name and JNI
 * signature in the shared _members table and invokes it on this object's handle. Calls from Java
 * come in through the static n_ functions, which the runtime binds by the connector names in the
 * Register attributes. Each n_ function resolves the managed wrapper for the incoming handle and
 * calls the virtual managed member, so a managed override runs. The FirstFrameCallback, ScaleStart
 * and ScaleEnd events keep a weakly referenced listener implementor and install it through
 * SetFirstFrameCallback or SetOnScaleListener.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Melvarel.Valteto {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']"
	[global::Android.Runtime.Register ("com/melvarel/valteto/ChannelViewWithTitle", DoNotGenerateAcw=true)]
	public class ChannelViewWithTitle : global::Android.Widget.LinearLayout, global::Com.Melvarel.Valteto.IChannelViewListener, global::Com.Melvarel.Valteto.IClickViewListener {
		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='getChannelView' and count(parameter)=0]"
		public virtual unsafe global::Com.Melvarel.Valteto.ChannelView ChannelView {
			// The third Register argument names the connector method. The runtime calls that
			// method to obtain the native callback for a managed subclass that overrides this
			// getter.
			[Register ("getChannelView", "()Lcom/melvarel/valteto/ChannelView;", "GetGetChannelViewHandler")]
			get {
				// The key is the Java method name, a dot, then the JNI signature. _members
				// resolves and caches the method ID under this exact string, so any mismatch with
				// the Java declaration only shows up when the call is made.
				const string __id = "getChannelView.()Lcom/melvarel/valteto/ChannelView;";
				// There are no arguments, so a null argument pointer is passed. The result is a
				// JNI local reference wrapped in a JniObjectReference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef hands ownership of the local reference to GetObject, which
				// releases it after binding a wrapper. Code here must not delete __rm itself.
				return global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='getChannelViewIndex' and count(parameter)=0]"
		public virtual unsafe int ChannelViewIndex {
			// Maps to the Java getter with signature ()I. The int comes back directly and needs no
			// reference handling.
			[Register ("getChannelViewIndex", "()I", "GetGetChannelViewIndexHandler")]
			get {
				const string __id = "getChannelViewIndex.()I";
				// The returned jint is already a C# int, so no wrapper lookup or ownership
				// transfer is involved.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			// The setter registers separately, with its own connector, so a subclass can override
			// the getter and the setter independently.
			[Register ("setChannelViewIndex", "(I)V", "GetSetChannelViewIndex_IHandler")]
			set {
				const string __id = "setChannelViewIndex.(I)V";
				// A one-slot stack buffer holds the single int argument. It needs no heap
				// allocation, which is why the accessor is unsafe. The buffer lives only until
				// this synchronous call returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='getCurImag' and count(parameter)=0]"
		public virtual unsafe global::Android.Graphics.Bitmap CurImag {
			// Same pattern as the ChannelView getter, but with a Bitmap return type.
			[Register ("getCurImag", "()Landroid/graphics/Bitmap;", "GetGetCurImagHandler")]
			get {
				const string __id = "getCurImag.()Landroid/graphics/Bitmap;";
				// Nothing is cached on the managed side. Each read calls the Java getter again and
				// wraps whatever it returns at that moment.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='getImageView' and count(parameter)=0]"
		public virtual unsafe global::Android.Widget.ImageView ImageView {
			// Returns the platform ImageView wrapper for the Java getImageView result.
			[Register ("getImageView", "()Landroid/widget/ImageView;", "GetGetImageViewHandler")]
			get {
				const string __id = "getImageView.()Landroid/widget/ImageView;";
				// A Java reference comes back and is converted in the next step. Ownership passes
				// to GetObject, as in the other object getters.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.Widget.ImageView> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='isPlaying' and count(parameter)=0]"
		public virtual unsafe bool IsPlaying {
			// Maps the Java isPlaying()Z accessor.
			[Register ("isPlaying", "()Z", "GetIsPlayingHandler")]
			get {
				const string __id = "isPlaying.()Z";
				// The Java boolean result is marshaled to a C# bool.
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}
		}

		static Delegate cb_getChannelView;
#pragma warning disable 0169
		/// <summary>
		/// The runtime calls this connector when it binds getChannelView for an overriding
		/// subclass. It builds the delegate on the first call and returns the same instance
		/// afterwards.
		/// </summary>
		static Delegate GetGetChannelViewHandler ()
		{
			if (cb_getChannelView == null)
				cb_getChannelView = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetChannelView);
			return cb_getChannelView;
		}

		/// <summary>
		/// Java-side entry point. jnienv is the calling thread's JNI environment and native__this
		/// is the Java object the call was made on.
		/// </summary>
		static IntPtr n_GetChannelView (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer, because the this reference belongs to the caller's JNI frame. Taking
			// ownership would delete a reference Java still holds.
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle creates a fresh local reference for the returned view, which the
			// Java caller then owns.
			return JNIEnv.ToLocalJniHandle (__this.ChannelView);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the getChannelViewIndex callback.
		/// </summary>
		static Delegate cb_getChannelViewIndex;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds the Func&lt;IntPtr, IntPtr, int&gt; delegate that Java invokes for the
		/// overridden getter.
		/// </summary>
		static Delegate GetGetChannelViewIndexHandler ()
		{
			if (cb_getChannelViewIndex == null)
				cb_getChannelViewIndex = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetChannelViewIndex);
			return cb_getChannelViewIndex;
		}

		/// <summary>
		/// Returns the managed property value straight to Java as a jint.
		/// </summary>
		static int n_GetChannelViewIndex (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads through the virtual property, so an override in a managed subclass supplies
			// the value.
			return __this.ChannelViewIndex;
		}

		static Delegate cb_setChannelViewIndex_I;
		/// <summary>
		/// Connector for setChannelViewIndex. It produces an Action delegate because the Java
		/// setter returns void.
		/// </summary>
		static Delegate GetSetChannelViewIndex_IHandler ()
		{
			if (cb_setChannelViewIndex_I == null)
				cb_setChannelViewIndex_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetChannelViewIndex_I);
			return cb_setChannelViewIndex_I;
		}

		/// <summary>
		/// The parameter is named id, but it is the value Java passes to setChannelViewIndex.
		/// </summary>
		static void n_SetChannelViewIndex_I (IntPtr jnienv, IntPtr native__this, int id)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Assigning through the managed setter routes the value into any managed override.
			__this.ChannelViewIndex = id;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the getCurImag callback.
		/// </summary>
		static Delegate cb_getCurImag;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate once, with an IntPtr return for the Bitmap reference.
		/// </summary>
		static Delegate GetGetCurImagHandler ()
		{
			if (cb_getCurImag == null)
				cb_getCurImag = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCurImag);
			return cb_getCurImag;
		}

		/// <summary>
		/// Java-side entry for getCurImag on an overriding managed subclass.
		/// </summary>
		static IntPtr n_GetCurImag (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed Bitmap goes back to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.CurImag);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the getImageView callback.
		/// </summary>
		static Delegate cb_getImageView;
#pragma warning disable 0169
		/// <summary>
		/// Connector named in the ImageView getter's Register attribute.
		/// </summary>
		static Delegate GetGetImageViewHandler ()
		{
			if (cb_getImageView == null)
				cb_getImageView = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetImageView);
			return cb_getImageView;
		}

		/// <summary>
		/// Java-side entry for getImageView.
		/// </summary>
		static IntPtr n_GetImageView (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed ImageView's handle as a new local reference for the caller.
			return JNIEnv.ToLocalJniHandle (__this.ImageView);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for the isPlaying callback.
		/// </summary>
		static Delegate cb_isPlaying;
#pragma warning disable 0169
		/// <summary>
		/// Builds a Func returning bool, which is marshaled to a Java boolean on return.
		/// </summary>
		static Delegate GetIsPlayingHandler ()
		{
			if (cb_isPlaying == null)
				cb_isPlaying = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsPlaying);
			return cb_isPlaying;
		}

		/// <summary>
		/// Java-side entry for isPlaying.
		/// </summary>
		static bool n_IsPlaying (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the virtual IsPlaying, so a managed override decides the answer.
			return __this.IsPlaying;
		}
#pragma warning restore 0169

		static IntPtr id_ctor_Landroid_content_Context_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/constructor[@name='ChannelViewWithTitle' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe ChannelViewWithTitle (global::Android.Content.Context context) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor received IntPtr.Zero. A non-zero Handle here means a Java
			// object was already attached during base construction, and creating another would
			// give this wrapper a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			// Start, SetHandle and Finish must run in this order. Setting the handle between
			// allocation and construction lets Java code that runs in the constructor reach this
			// managed peer.
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null context becomes a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Passing this.GetType() lets the call create the Java class that matches the
				// actual managed type, so a managed subclass gets its own Java peer class.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", this.GetType (), __args);
				// The new object's local reference is handed to the wrapper, which takes ownership
				// of it.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps the context wrapper reachable until the Java constructor has returned, so
				// its handle cannot be finalized mid-call.
				GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='createChannelView' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("createChannelView", "(I)V", "GetCreateChannelView_IHandler")]
		public virtual unsafe void CreateChannelView (int id)
		{
			// Binds Java createChannelView(int). The int is forwarded unchanged and no value comes
			// back.
			const string __id = "createChannelView.(I)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (id);
			// Invoked on the current handle. Calling any member before a handle exists has no Java
			// object to target.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cached delegate for the createChannelView callback.
		/// </summary>
		static Delegate cb_createChannelView_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector used when a managed subclass overrides CreateChannelView.
		/// </summary>
		static Delegate GetCreateChannelView_IHandler ()
		{
			if (cb_createChannelView_I == null)
				cb_createChannelView_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_CreateChannelView_I);
			return cb_createChannelView_I;
		}

		/// <summary>
		/// Forwards Java's int argument to the virtual managed method.
		/// </summary>
		static void n_CreateChannelView_I (IntPtr jnienv, IntPtr native__this, int id)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CreateChannelView (id);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='getImageView2' and count(parameter)=0]"
		[Register ("getImageView2", "()V", "GetGetImageView2Handler")]
		public virtual unsafe void GetImageView2 ()
		{
			// Despite its name, the Java signature is ()V, so this call returns nothing to managed
			// code.
			const string __id = "getImageView2.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for getImageView2.
		/// </summary>
		static Delegate cb_getImageView2;
#pragma warning disable 0169
		/// <summary>
		/// Builds an Action with no payload beyond the environment and this pointer.
		/// </summary>
		static Delegate GetGetImageView2Handler ()
		{
			if (cb_getImageView2 == null)
				cb_getImageView2 = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_GetImageView2);
			return cb_getImageView2;
		}

		/// <summary>
		/// Java-side entry for getImageView2 that dispatches to the managed override.
		/// </summary>
		static void n_GetImageView2 (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.GetImageView2 ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='getTextHeight' and count(parameter)=0]"
		[Register ("getTextHeight", "()V", "GetGetTextHeightHandler")]
		public virtual unsafe void GetTextHeight ()
		{
			// The signature is ()V as well, so no height value reaches the managed caller.
			const string __id = "getTextHeight.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for getTextHeight.
		/// </summary>
		static Delegate cb_getTextHeight;
#pragma warning disable 0169
		/// <summary>
		/// Connector for getTextHeight.
		/// </summary>
		static Delegate GetGetTextHeightHandler ()
		{
			if (cb_getTextHeight == null)
				cb_getTextHeight = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_GetTextHeight);
			return cb_getTextHeight;
		}

		/// <summary>
		/// Java-side entry for getTextHeight.
		/// </summary>
		static void n_GetTextHeight (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.GetTextHeight ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='hideTime' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("hideTime", "(Z)V", "GetHideTime_ZHandler")]
		public virtual unsafe void HideTime (bool b)
		{
			// The bool b is converted to a Java boolean for hideTime(Z)V.
			const string __id = "hideTime.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (b);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cached delegate for hideTime.
		/// </summary>
		static Delegate cb_hideTime_Z;
#pragma warning disable 0169
		/// <summary>
		/// Builds an Action whose third parameter carries the Java boolean.
		/// </summary>
		static Delegate GetHideTime_ZHandler ()
		{
			if (cb_hideTime_Z == null)
				cb_hideTime_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_HideTime_Z);
			return cb_hideTime_Z;
		}

		/// <summary>
		/// Java's boolean arrives as a C# bool and is passed through unchanged.
		/// </summary>
		static void n_HideTime_Z (IntPtr jnienv, IntPtr native__this, bool b)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.HideTime (b);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='hideTitleText' and count(parameter)=0]"
		[Register ("hideTitleText", "()V", "GetHideTitleTextHandler")]
		public virtual unsafe void HideTitleText ()
		{
			// Binds hideTitleText()V, which takes no arguments.
			const string __id = "hideTitleText.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for hideTitleText.
		/// </summary>
		static Delegate cb_hideTitleText;
#pragma warning disable 0169
		/// <summary>
		/// Connector for hideTitleText.
		/// </summary>
		static Delegate GetHideTitleTextHandler ()
		{
			if (cb_hideTitleText == null)
				cb_hideTitleText = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_HideTitleText);
			return cb_hideTitleText;
		}

		/// <summary>
		/// Java-side entry for hideTitleText.
		/// </summary>
		static void n_HideTitleText (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.HideTitleText ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='onClick' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[Register ("onClick", "(Landroid/view/View;)V", "GetOnClick_Landroid_view_View_Handler")]
		public virtual unsafe void OnClick (global::Android.Views.View view)
		{
			// Binds onClick(View). The class declares IChannelViewListener and IClickViewListener,
			// so instances can also be passed where those Java interfaces are expected.
			const string __id = "onClick.(Landroid/view/View;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null view is sent as a zero handle. Otherwise the view's existing handle is
				// borrowed, and no new reference is created.
				__args [0] = new JniArgumentValue (view == null ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the view wrapper alive until the Java call has finished with its handle.
				GC.KeepAlive (view);
			}
		}

		/// <summary>
		/// Cached delegate for onClick.
		/// </summary>
		static Delegate cb_onClick_Landroid_view_View_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for onClick with one object argument.
		/// </summary>
		static Delegate GetOnClick_Landroid_view_View_Handler ()
		{
			if (cb_onClick_Landroid_view_View_ == null)
				cb_onClick_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnClick_Landroid_view_View_);
			return cb_onClick_Landroid_view_View_;
		}

		/// <summary>
		/// Java-side entry. Both incoming references belong to Java's frame.
		/// </summary>
		static void n_OnClick_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_view)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer, because the view reference stays owned by the Java caller. GetObject
			// only wraps it.
			global::Android.Views.View view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, JniHandleOwnership.DoNotTransfer);
			__this.OnClick (view);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='onGetFirstImage' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='android.graphics.Bitmap']]"
		[Register ("onGetFirstImage", "(ILandroid/graphics/Bitmap;)V", "GetOnGetFirstImage_ILandroid_graphics_Bitmap_Handler")]
		public virtual unsafe void OnGetFirstImage (int position, global::Android.Graphics.Bitmap bitmap)
		{
			// Binds onGetFirstImage(int, Bitmap).
			const string __id = "onGetFirstImage.(ILandroid/graphics/Bitmap;)V";
			try {
				// The two slots follow the signature order: the int position first, then the
				// Bitmap reference.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (position);
				__args [1] = new JniArgumentValue (bitmap == null ? IntPtr.Zero : ((global::Java.Lang.Object) bitmap).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Only the bitmap needs KeepAlive, because the int is copied into the buffer by
				// value.
				GC.KeepAlive (bitmap);
			}
		}

		/// <summary>
		/// Cached delegate for onGetFirstImage.
		/// </summary>
		static Delegate cb_onGetFirstImage_ILandroid_graphics_Bitmap_;
#pragma warning disable 0169
		/// <summary>
		/// Builds an Action taking the int and the Bitmap handle in Java's parameter order.
		/// </summary>
		static Delegate GetOnGetFirstImage_ILandroid_graphics_Bitmap_Handler ()
		{
			if (cb_onGetFirstImage_ILandroid_graphics_Bitmap_ == null)
				cb_onGetFirstImage_ILandroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n_OnGetFirstImage_ILandroid_graphics_Bitmap_);
			return cb_onGetFirstImage_ILandroid_graphics_Bitmap_;
		}

		/// <summary>
		/// Java-side entry for onGetFirstImage.
		/// </summary>
		static void n_OnGetFirstImage_ILandroid_graphics_Bitmap_ (IntPtr jnienv, IntPtr native__this, int position, IntPtr native_bitmap)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming Bitmap reference without taking ownership, then dispatches
			// together with position.
			global::Android.Graphics.Bitmap bitmap = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_bitmap, JniHandleOwnership.DoNotTransfer);
			__this.OnGetFirstImage (position, bitmap);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='onLongClick' and count(parameter)=1 and parameter[1][@type='android.view.View']]"
		[Register ("onLongClick", "(Landroid/view/View;)V", "GetOnLongClick_Landroid_view_View_Handler")]
		public virtual unsafe void OnLongClick (global::Android.Views.View view)
		{
			// The Java signature returns void (V), so no handled flag comes back from a long
			// click.
			const string __id = "onLongClick.(Landroid/view/View;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null view is passed as a zero handle.
				__args [0] = new JniArgumentValue (view == null ? IntPtr.Zero : ((global::Java.Lang.Object) view).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the view wrapper alive across the Java call.
				GC.KeepAlive (view);
			}
		}

		/// <summary>
		/// Cached delegate for onLongClick.
		/// </summary>
		static Delegate cb_onLongClick_Landroid_view_View_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for onLongClick.
		/// </summary>
		static Delegate GetOnLongClick_Landroid_view_View_Handler ()
		{
			if (cb_onLongClick_Landroid_view_View_ == null)
				cb_onLongClick_Landroid_view_View_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnLongClick_Landroid_view_View_);
			return cb_onLongClick_Landroid_view_View_;
		}

		/// <summary>
		/// Java-side entry for onLongClick.
		/// </summary>
		static void n_OnLongClick_Landroid_view_View_ (IntPtr jnienv, IntPtr native__this, IntPtr native_view)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Borrows the Java view reference without owning it.
			global::Android.Views.View view = global::Java.Lang.Object.GetObject<global::Android.Views.View> (native_view, JniHandleOwnership.DoNotTransfer);
			__this.OnLongClick (view);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='releaseDefaultImage' and count(parameter)=0]"
		[Register ("releaseDefaultImage", "()V", "GetReleaseDefaultImageHandler")]
		public virtual unsafe void ReleaseDefaultImage ()
		{
			// Binds releaseDefaultImage()V.
			const string __id = "releaseDefaultImage.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for releaseDefaultImage.
		/// </summary>
		static Delegate cb_releaseDefaultImage;
#pragma warning disable 0169
		/// <summary>
		/// Connector for releaseDefaultImage.
		/// </summary>
		static Delegate GetReleaseDefaultImageHandler ()
		{
			if (cb_releaseDefaultImage == null)
				cb_releaseDefaultImage = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ReleaseDefaultImage);
			return cb_releaseDefaultImage;
		}

		/// <summary>
		/// Java-side entry for releaseDefaultImage.
		/// </summary>
		static void n_ReleaseDefaultImage (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ReleaseDefaultImage ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='releasePixel' and count(parameter)=0]"
		[Register ("releasePixel", "()V", "GetReleasePixelHandler")]
		public virtual unsafe void ReleasePixel ()
		{
			// Binds releasePixel()V.
			const string __id = "releasePixel.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for releasePixel.
		/// </summary>
		static Delegate cb_releasePixel;
#pragma warning disable 0169
		/// <summary>
		/// Connector for releasePixel.
		/// </summary>
		static Delegate GetReleasePixelHandler ()
		{
			if (cb_releasePixel == null)
				cb_releasePixel = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ReleasePixel);
			return cb_releasePixel;
		}

		/// <summary>
		/// Java-side entry for releasePixel.
		/// </summary>
		static void n_ReleasePixel (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ReleasePixel ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='reset' and count(parameter)=0]"
		[Register ("reset", "()V", "GetResetHandler")]
		public virtual unsafe void Reset ()
		{
			// Binds reset()V.
			const string __id = "reset.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for reset.
		/// </summary>
		static Delegate cb_reset;
#pragma warning disable 0169
		/// <summary>
		/// Connector for reset.
		/// </summary>
		static Delegate GetResetHandler ()
		{
			if (cb_reset == null)
				cb_reset = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Reset);
			return cb_reset;
		}

		/// <summary>
		/// Java-side entry for reset, dispatching to the virtual managed Reset.
		/// </summary>
		static void n_Reset (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Reset ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='setAutoSetScaleListener' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setAutoSetScaleListener", "(Z)V", "GetSetAutoSetScaleListener_ZHandler")]
		public virtual unsafe void SetAutoSetScaleListener (bool b)
		{
			// Binds setAutoSetScaleListener(Z)V. The bool is sent as a Java boolean.
			const string __id = "setAutoSetScaleListener.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (b);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cached delegate for setAutoSetScaleListener.
		/// </summary>
		static Delegate cb_setAutoSetScaleListener_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setAutoSetScaleListener.
		/// </summary>
		static Delegate GetSetAutoSetScaleListener_ZHandler ()
		{
			if (cb_setAutoSetScaleListener_Z == null)
				cb_setAutoSetScaleListener_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetAutoSetScaleListener_Z);
			return cb_setAutoSetScaleListener_Z;
		}

		/// <summary>
		/// Java-side entry. The boolean flag is forwarded unchanged.
		/// </summary>
		static void n_SetAutoSetScaleListener_Z (IntPtr jnienv, IntPtr native__this, bool b)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetAutoSetScaleListener (b);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='setDefaultImage' and count(parameter)=1 and parameter[1][@type='android.graphics.Bitmap']]"
		[Register ("setDefaultImage", "(Landroid/graphics/Bitmap;)V", "GetSetDefaultImage_Landroid_graphics_Bitmap_Handler")]
		public virtual unsafe void SetDefaultImage (global::Android.Graphics.Bitmap image)
		{
			// Binds setDefaultImage(Bitmap).
			const string __id = "setDefaultImage.(Landroid/graphics/Bitmap;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null image becomes a zero handle, which Java sees as null.
				__args [0] = new JniArgumentValue (image == null ? IntPtr.Zero : ((global::Java.Lang.Object) image).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the Bitmap wrapper alive until Java has received its reference.
				GC.KeepAlive (image);
			}
		}

		/// <summary>
		/// Cached delegate for setDefaultImage.
		/// </summary>
		static Delegate cb_setDefaultImage_Landroid_graphics_Bitmap_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setDefaultImage.
		/// </summary>
		static Delegate GetSetDefaultImage_Landroid_graphics_Bitmap_Handler ()
		{
			if (cb_setDefaultImage_Landroid_graphics_Bitmap_ == null)
				cb_setDefaultImage_Landroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetDefaultImage_Landroid_graphics_Bitmap_);
			return cb_setDefaultImage_Landroid_graphics_Bitmap_;
		}

		/// <summary>
		/// Java-side entry for setDefaultImage.
		/// </summary>
		static void n_SetDefaultImage_Landroid_graphics_Bitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_image)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming Bitmap reference while leaving ownership with Java.
			global::Android.Graphics.Bitmap image = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_image, JniHandleOwnership.DoNotTransfer);
			__this.SetDefaultImage (image);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='setDisplayIFrameOnly' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setDisplayIFrameOnly", "(Z)V", "GetSetDisplayIFrameOnly_ZHandler")]
		public virtual unsafe void SetDisplayIFrameOnly (bool b)
		{
			// Binds setDisplayIFrameOnly(Z)V.
			const string __id = "setDisplayIFrameOnly.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (b);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cached delegate for setDisplayIFrameOnly.
		/// </summary>
		static Delegate cb_setDisplayIFrameOnly_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setDisplayIFrameOnly.
		/// </summary>
		static Delegate GetSetDisplayIFrameOnly_ZHandler ()
		{
			if (cb_setDisplayIFrameOnly_Z == null)
				cb_setDisplayIFrameOnly_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetDisplayIFrameOnly_Z);
			return cb_setDisplayIFrameOnly_Z;
		}

		/// <summary>
		/// Java-side entry for setDisplayIFrameOnly.
		/// </summary>
		static void n_SetDisplayIFrameOnly_Z (IntPtr jnienv, IntPtr native__this, bool b)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetDisplayIFrameOnly (b);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='setFirstFrameCallback' and count(parameter)=1 and parameter[1][@type='com.melvarel.valteto.IChannelViewListener']]"
		[Register ("setFirstFrameCallback", "(Lcom/melvarel/valteto/IChannelViewListener;)V", "GetSetFirstFrameCallback_Lcom_melvarel_valteto_IChannelViewListener_Handler")]
		public virtual unsafe void SetFirstFrameCallback (global::Com.Melvarel.Valteto.IChannelViewListener callback)
		{
			// Installs a Java-side IChannelViewListener. The FirstFrameCallback event also uses
			// this method, so a direct call replaces whatever listener the event installed.
			const string __id = "setFirstFrameCallback.(Lcom/melvarel/valteto/IChannelViewListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast to Java.Lang.Object means the callback must derive from it. A plain
				// managed class that only implements the interface throws InvalidCastException
				// here.
				__args [0] = new JniArgumentValue (callback == null ? IntPtr.Zero : ((global::Java.Lang.Object) callback).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the callback wrapper alive until Java holds its own reference.
				GC.KeepAlive (callback);
			}
		}

		/// <summary>
		/// Cached delegate for setFirstFrameCallback.
		/// </summary>
		static Delegate cb_setFirstFrameCallback_Lcom_melvarel_valteto_IChannelViewListener_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setFirstFrameCallback.
		/// </summary>
		static Delegate GetSetFirstFrameCallback_Lcom_melvarel_valteto_IChannelViewListener_Handler ()
		{
			if (cb_setFirstFrameCallback_Lcom_melvarel_valteto_IChannelViewListener_ == null)
				cb_setFirstFrameCallback_Lcom_melvarel_valteto_IChannelViewListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetFirstFrameCallback_Lcom_melvarel_valteto_IChannelViewListener_);
			return cb_setFirstFrameCallback_Lcom_melvarel_valteto_IChannelViewListener_;
		}

		/// <summary>
		/// Java-side entry for setFirstFrameCallback.
		/// </summary>
		static void n_SetFirstFrameCallback_Lcom_melvarel_valteto_IChannelViewListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native__callback)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Resolves the incoming reference as the listener interface type without taking
			// ownership.
			global::Com.Melvarel.Valteto.IChannelViewListener callback = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.IChannelViewListener> (native__callback, JniHandleOwnership.DoNotTransfer);
			__this.SetFirstFrameCallback (callback);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='setLoading' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setLoading", "(Z)V", "GetSetLoading_ZHandler")]
		public virtual unsafe void SetLoading (bool b)
		{
			// Binds setLoading(Z)V.
			const string __id = "setLoading.(Z)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (b);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Cached delegate for setLoading.
		/// </summary>
		static Delegate cb_setLoading_Z;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setLoading.
		/// </summary>
		static Delegate GetSetLoading_ZHandler ()
		{
			if (cb_setLoading_Z == null)
				cb_setLoading_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetLoading_Z);
			return cb_setLoading_Z;
		}

		/// <summary>
		/// Java-side entry for setLoading.
		/// </summary>
		static void n_SetLoading_Z (IntPtr jnienv, IntPtr native__this, bool b)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetLoading (b);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='setOnScaleListener' and count(parameter)=1 and parameter[1][@type='com.melvarel.valteto.IScaleViewListener']]"
		[Register ("setOnScaleListener", "(Lcom/melvarel/valteto/IScaleViewListener;)V", "GetSetOnScaleListener_Lcom_melvarel_valteto_IScaleViewListener_Handler")]
		public virtual unsafe void SetOnScaleListener (global::Com.Melvarel.Valteto.IScaleViewListener cb)
		{
			// Installs the Java-side scale listener. Both ScaleStart and ScaleEnd route through
			// this method.
			const string __id = "setOnScaleListener.(Lcom/melvarel/valteto/IScaleViewListener;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// As with the other listener setter, cb must derive from Java.Lang.Object for the
				// cast to succeed.
				__args [0] = new JniArgumentValue (cb == null ? IntPtr.Zero : ((global::Java.Lang.Object) cb).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the listener wrapper reachable during the call.
				GC.KeepAlive (cb);
			}
		}

		/// <summary>
		/// Cached delegate for setOnScaleListener.
		/// </summary>
		static Delegate cb_setOnScaleListener_Lcom_melvarel_valteto_IScaleViewListener_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setOnScaleListener.
		/// </summary>
		static Delegate GetSetOnScaleListener_Lcom_melvarel_valteto_IScaleViewListener_Handler ()
		{
			if (cb_setOnScaleListener_Lcom_melvarel_valteto_IScaleViewListener_ == null)
				cb_setOnScaleListener_Lcom_melvarel_valteto_IScaleViewListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOnScaleListener_Lcom_melvarel_valteto_IScaleViewListener_);
			return cb_setOnScaleListener_Lcom_melvarel_valteto_IScaleViewListener_;
		}

		/// <summary>
		/// Java-side entry for setOnScaleListener.
		/// </summary>
		static void n_SetOnScaleListener_Lcom_melvarel_valteto_IScaleViewListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cb)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming listener reference as IScaleViewListener without owning it.
			global::Com.Melvarel.Valteto.IScaleViewListener cb = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.IScaleViewListener> (native_cb, JniHandleOwnership.DoNotTransfer);
			__this.SetOnScaleListener (cb);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='setTitleText' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("setTitleText", "(Ljava/lang/String;)V", "GetSetTitleText_Ljava_lang_String_Handler")]
		public virtual unsafe void SetTitleText (string text)
		{
			const string __id = "setTitleText.(Ljava/lang/String;)V";
			// NewString copies the managed text into a new Java string and returns a local
			// reference that this method owns.
			IntPtr native_text = JNIEnv.NewString (text);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_text);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The local reference is deleted in finally, even if the Java call throws.
				// Repeated calls therefore do not pile up references in the thread's local
				// reference table.
				JNIEnv.DeleteLocalRef (native_text);
			}
		}

		/// <summary>
		/// Cached delegate for setTitleText.
		/// </summary>
		static Delegate cb_setTitleText_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Connector for setTitleText.
		/// </summary>
		static Delegate GetSetTitleText_Ljava_lang_String_Handler ()
		{
			if (cb_setTitleText_Ljava_lang_String_ == null)
				cb_setTitleText_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetTitleText_Ljava_lang_String_);
			return cb_setTitleText_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-side entry. native_text is a Java string reference owned by the caller.
		/// </summary>
		static void n_SetTitleText_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_text)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetString copies the Java string into a managed string. DoNotTransfer leaves the
			// reference for Java to release.
			string text = JNIEnv.GetString (native_text, JniHandleOwnership.DoNotTransfer);
			__this.SetTitleText (text);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ChannelViewWithTitle']/method[@name='showDrawView' and count(parameter)=0]"
		[Register ("showDrawView", "()V", "GetShowDrawViewHandler")]
		public virtual unsafe void ShowDrawView ()
		{
			// Binds showDrawView()V.
			const string __id = "showDrawView.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// Cached delegate for showDrawView.
		/// </summary>
		static Delegate cb_showDrawView;
#pragma warning disable 0169
		/// <summary>
		/// Connector for showDrawView.
		/// </summary>
		static Delegate GetShowDrawViewHandler ()
		{
			if (cb_showDrawView == null)
				cb_showDrawView = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ShowDrawView);
			return cb_showDrawView;
		}

		/// <summary>
		/// Java-side entry for showDrawView.
		/// </summary>
		static void n_ShowDrawView (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Melvarel.Valteto.ChannelViewWithTitle __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ChannelViewWithTitle> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ShowDrawView ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Weakly tracks the listener implementor behind FirstFrameCallback. While it is alive,
		/// later subscriptions reuse it instead of installing a new listener.
		/// </summary>
		WeakReference weak_implementor_SetFirstFrameCallback;
		/// <summary>
		/// Shared by ScaleStart and ScaleEnd, so both events feed one implementor and one Java
		/// listener.
		/// </summary>
		WeakReference weak_implementor_SetOnScaleListener;

		/// <summary>
		/// Factory that EventHelper calls when no live implementor exists. It passes this to the
		/// implementor's constructor.
		/// </summary>
		IChannelViewListenerImplementor __CreateIChannelViewListenerImplementor ()
		{
			return new IChannelViewListenerImplementor (this);
		}

		public event EventHandler<global::Com.Melvarel.Valteto.ChannelViewEventArgs> FirstFrameCallback {
			add {
				// If the weak reference holds a live implementor, the handler is added to it.
				// Otherwise EventHelper creates one, passes it to SetFirstFrameCallback, and then
				// adds the handler.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Melvarel.Valteto.IChannelViewListener, global::Com.Melvarel.Valteto.IChannelViewListenerImplementor>(
						ref weak_implementor_SetFirstFrameCallback,
						__CreateIChannelViewListenerImplementor,
						SetFirstFrameCallback,
						(__h) => __h.Handler += value);
			}
			remove {
				// Removes the handler first. When __IsEmpty reports the implementor empty, it
				// calls SetFirstFrameCallback(null) to detach the Java listener.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Melvarel.Valteto.IChannelViewListener, global::Com.Melvarel.Valteto.IChannelViewListenerImplementor>(
						ref weak_implementor_SetFirstFrameCallback,
						global::Com.Melvarel.Valteto.IChannelViewListenerImplementor.__IsEmpty,
						(__v) => SetFirstFrameCallback (null),
						(__h) => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Factory for the scale listener implementor, shared by both scale events.
		/// </summary>
		IScaleViewListenerImplementor __CreateIScaleViewListenerImplementor ()
		{
			return new IScaleViewListenerImplementor (this);
		}

		public event EventHandler ScaleEnd {
			add {
				// The first scale subscription installs the implementor through
				// SetOnScaleListener. Later ones reuse it while the weak reference stays alive.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Melvarel.Valteto.IScaleViewListener, global::Com.Melvarel.Valteto.IScaleViewListenerImplementor>(
						ref weak_implementor_SetOnScaleListener,
						__CreateIScaleViewListenerImplementor,
						SetOnScaleListener,
						(__h) => __h.OnScaleEndHandler += value);
			}
			remove {
				// The Java scale listener is cleared only when __IsEmpty judges the shared
				// implementor empty. Removing an End handler therefore leaves it installed if
				// __IsEmpty still sees a Start handler.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Melvarel.Valteto.IScaleViewListener, global::Com.Melvarel.Valteto.IScaleViewListenerImplementor>(
						ref weak_implementor_SetOnScaleListener,
						global::Com.Melvarel.Valteto.IScaleViewListenerImplementor.__IsEmpty,
						(__v) => SetOnScaleListener (null),
						(__h) => __h.OnScaleEndHandler -= value);
			}
		}
		public event EventHandler ScaleStart {
			add {
				// Adds to OnScaleStartHandler on the same implementor that ScaleEnd uses.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Melvarel.Valteto.IScaleViewListener, global::Com.Melvarel.Valteto.IScaleViewListenerImplementor>(
						ref weak_implementor_SetOnScaleListener,
						__CreateIScaleViewListenerImplementor,
						SetOnScaleListener,
						(__h) => __h.OnScaleStartHandler += value);
			}
			remove {
				// Removes the Start handler and clears the listener only when the shared
				// implementor reports empty.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Melvarel.Valteto.IScaleViewListener, global::Com.Melvarel.Valteto.IScaleViewListenerImplementor>(
						ref weak_implementor_SetOnScaleListener,
						global::Com.Melvarel.Valteto.IScaleViewListenerImplementor.__IsEmpty,
						(__v) => SetOnScaleListener (null),
						(__h) => __h.OnScaleStartHandler -= value);
			}
		}

		/// <summary>
		/// The Java class name must match the Register attribute on the class. The typeof argument
		/// records which managed type owns these bindings.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/melvarel/valteto/ChannelViewWithTitle", typeof (ChannelViewWithTitle));

		/// <summary>
		/// Hides LinearLayout's class_ref and returns the Java class reference held by _members for
		/// this class.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// These attributes hide the plumbing members from the debugger and the editor.
		/// </summary>
		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Base-class invocation helpers read this to use this class's Java members rather than
			// LinearLayout's.
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Together with ThresholdType, lets the runtime tell whether an instance is exactly
			// this bound type or a managed subclass when it dispatches calls.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Exposes the managed type recorded in _members.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. transfer says whether the wrapper takes ownership of
		/// javaReference.
		/// </summary>
		protected ChannelViewWithTitle (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
	}
}
