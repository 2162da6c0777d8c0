/*
 * Gives C# access to a Java object of class com/melvarel/valteto/ViewInfo. Each property reads or
 * writes one Java instance field through the shared static _members table, and the constructors
 * create the Java object over JNI. The string and Long properties convert values across the
 * boundary and release the temporary local references they make. Equal goes both ways: C# calls
 * reach Java through InvokeVirtualBooleanMethod, and the handler named in its Register attribute
 * supplies the delegate that routes Java calls back into the C# Equal.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Melvarel.Valteto {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ViewInfo']"
	[global::Android.Runtime.Register ("com/melvarel/valteto/ViewInfo", DoNotGenerateAcw=true)]
	public class ViewInfo : global::Java.Lang.Object, global::Java.IO.ISerializable {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ViewInfo']/field[@name='RTSP_port']"
		[Register ("RTSP_port")]
		public int RTSPPort {
			get {
				// The key joins the Java field name and its JNI type signature ("I" is int); if
				// either does not match the Java class, the field lookup fails at run time.
				return _members.InstanceFields.GetInt32Value ("RTSP_port.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("RTSP_port.I", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ViewInfo']/field[@name='RealIP']"
		[Register ("RealIP")]
		public string RealIP {
			get {
				// GetObjectValue returns a local reference, and TransferLocalRef lets GetString
				// release it after copying the characters into a C# string.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("RealIP.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// NewString makes a Java string as a local reference. The finally block deletes it
				// after SetValue so that repeated sets do not fill the JNI local reference table,
				// while the Java field keeps its own reference to the string.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("RealIP.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ViewInfo']/field[@name='ch']"
		[Register ("ch")]
		public int Ch {
			get {
				return _members.InstanceFields.GetInt32Value ("ch.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("ch.I", this, value);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ViewInfo']/field[@name='id']"
		[Register ("id")]
		public global::Java.Lang.Long Id {
			get {
				// The field holds a boxed java.lang.Long rather than a primitive. GetObject wraps
				// the returned local reference in a Java.Lang.Long peer and takes ownership of it.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Long> (_members.InstanceFields.GetObjectValue ("id.Ljava/lang/Long;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// ToLocalJniHandle makes a new local reference to the value's Java object, and the
				// finally block deletes it once the field holds it.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("id.Ljava/lang/Long;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ViewInfo']/field[@name='name']"
		[Register ("name")]
		public string Name {
			get {
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("name.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("name.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ViewInfo']/field[@name='type']"
		[Register ("type")]
		public int Type {
			get {
				return _members.InstanceFields.GetInt32Value ("type.I", this);
			}
			set {
				_members.InstanceFields.SetValue ("type.I", this, value);
			}
		}

		/// <summary>
		/// Every member uses this table, which resolves the Java class by its JNI name and looks up
		/// fields and methods by the key strings used here, so each key must match the Java class
		/// exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/melvarel/valteto/ViewInfo", typeof (ViewInfo));

		internal static IntPtr class_ref {
			get {
				// Handle of the Java class object for this type, for code that needs the raw class
				// reference.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Points the base Java.Lang.Object at this type's member table, so that calls made
			// through the base use ViewInfo's field and method lookups.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// ThresholdClass and ThresholdType let the base class tell whether an instance is
			// exactly ViewInfo or a C# subclass of it.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object handle; transfer decides whether this peer takes ownership
		/// of that reference.
		/// </summary>
		protected ViewInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ViewInfo']/constructor[@name='ViewInfo' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ViewInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An instance created from the Java side may already have a handle when this runs, and
			// returning then keeps a second Java object from being made.
			if (Handle != IntPtr.Zero)
				return;

			// Creation runs in three steps. StartCreateInstance returns the new object's reference
			// for the runtime type, SetHandle binds this peer to it and takes the local reference,
			// and FinishCreateInstance completes construction with the same signature; keep this
			// order.
			var __result = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ViewInfo']/constructor[@name='ViewInfo' and count(parameter)=6 and parameter[1][@type='java.lang.Long'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='java.lang.String'] and parameter[5][@type='java.lang.String'] and parameter[6][@type='int']]"
		[Register (".ctor", "(Ljava/lang/Long;IILjava/lang/String;Ljava/lang/String;I)V", "")]
		public unsafe ViewInfo (global::Java.Lang.Long rid, int chIdx, int streamType, string chName, string rip, int rtsp_port) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Ljava/lang/Long;IILjava/lang/String;Ljava/lang/String;I)V";

			if (Handle != IntPtr.Zero)
				return;

			// The finally block deletes both converted strings whether construction succeeds or
			// throws.
			IntPtr native_chName = JNIEnv.NewString (chName);
			IntPtr native_rip = JNIEnv.NewString (rip);
			try {
				// There are six slots, one per parameter in the order of the signature: Long, int,
				// int, String, String, int. A null rid is passed as a null Java reference.
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (rid == null ? IntPtr.Zero : ((global::Java.Lang.Object) rid).Handle);
				__args [1] = new JniArgumentValue (chIdx);
				__args [2] = new JniArgumentValue (streamType);
				__args [3] = new JniArgumentValue (native_chName);
				__args [4] = new JniArgumentValue (native_rip);
				__args [5] = new JniArgumentValue (rtsp_port);
				var __result = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__result.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_chName);
				JNIEnv.DeleteLocalRef (native_rip);
				// Keeps rid's peer, and so its handle, alive until construction no longer needs
				// the raw handle stored in __args.
				global::System.GC.KeepAlive (rid);
			}
		}

		/// <summary>
		/// Holds the delegate built on the first request so that later lookups reuse it.
		/// </summary>
		static Delegate cb_Equal_Lcom_melvarel_valteto_ViewInfo_Lcom_melvarel_valteto_ViewInfo_;
#pragma warning disable 0169
		static Delegate GetEqual_Lcom_melvarel_valteto_ViewInfo_Lcom_melvarel_valteto_ViewInfo_Handler ()
		{
			if (cb_Equal_Lcom_melvarel_valteto_ViewInfo_Lcom_melvarel_valteto_ViewInfo_ == null)
				cb_Equal_Lcom_melvarel_valteto_ViewInfo_Lcom_melvarel_valteto_ViewInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_Z) n_Equal_Lcom_melvarel_valteto_ViewInfo_Lcom_melvarel_valteto_ViewInfo_);
			return cb_Equal_Lcom_melvarel_valteto_ViewInfo_Lcom_melvarel_valteto_ViewInfo_;
		}

		/// <summary>
		/// Java calls into Equal arrive here. The three handles are wrapped without taking
		/// ownership because the references belong to the calling Java frame, and the call
		/// dispatches virtually, so an override in a C# subclass runs.
		/// </summary>
		static bool n_Equal_Lcom_melvarel_valteto_ViewInfo_Lcom_melvarel_valteto_ViewInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_v1, IntPtr native_v2)
		{
			global::Com.Melvarel.Valteto.ViewInfo __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ViewInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Melvarel.Valteto.ViewInfo v1 = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ViewInfo> (native_v1, JniHandleOwnership.DoNotTransfer);
			global::Com.Melvarel.Valteto.ViewInfo v2 = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.ViewInfo> (native_v2, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.Equal (v1, v2);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='ViewInfo']/method[@name='Equal' and count(parameter)=2 and parameter[1][@type='com.melvarel.valteto.ViewInfo'] and parameter[2][@type='com.melvarel.valteto.ViewInfo']]"
		[Register ("Equal", "(Lcom/melvarel/valteto/ViewInfo;Lcom/melvarel/valteto/ViewInfo;)Z", "GetEqual_Lcom_melvarel_valteto_ViewInfo_Lcom_melvarel_valteto_ViewInfo_Handler")]
		public virtual unsafe bool Equal (global::Com.Melvarel.Valteto.ViewInfo v1, global::Com.Melvarel.Valteto.ViewInfo v2)
		{
			const string __id = "Equal.(Lcom/melvarel/valteto/ViewInfo;Lcom/melvarel/valteto/ViewInfo;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (v1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) v1).Handle);
				__args [1] = new JniArgumentValue (v2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) v2).Handle);
				// Calls the Java Equal on this object. Null arguments reach Java as null
				// references, and the Java code decides what happens to them.
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps v1 and v2 reachable until the Java call returns, so the handles stored in
				// __args stay valid.
				global::System.GC.KeepAlive (v1);
				global::System.GC.KeepAlive (v2);
			}
		}

	}
}
