/*
 * Exposes a Java geometry helper class to .NET: angle, distance and midpoint calculations on float
 * coordinates, PointF values or a MotionEvent, plus an overridable rotate. Each static method
 * packs its arguments into a stack-allocated JniArgumentValue array, turning object arguments into
 * JNI handles and null into a zero handle. It then invokes the Java method named by a
 * name-plus-signature key. Object arguments are kept alive with GC.KeepAlive until the call
 * returns. Rotate is the only one of these Java calls made on an instance, and Java reaches a .NET
 * override of it through the cached handler delegate.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Melvarel.Valteto
{
	/// <java-name>
	/// com/melvarel/valteto/MathUtils
	/// </java-name>
	[global::Android.Runtime.Register ("com/melvarel/valteto/MathUtils", DoNotGenerateAcw=true)]
	public class MathUtils : global::Java.Lang.Object {
		/// <summary>
		/// JNI member table for the Java class; every static and instance call below resolves its
		/// method through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/melvarel/valteto/MathUtils", typeof (MathUtils));

		/// <summary>
		/// Handle of the Java class, shared across the type and available to other code in the
		/// assembly.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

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
		/// Wraps an existing Java reference; transfer says whether this wrapper takes over the
		/// reference or leaves it with the caller.
		/// </summary>
		protected MathUtils (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Cached delegate for Java-to-.NET calls of rotate, created on first request by the
		/// handler getter below.
		/// </summary>
		static Delegate cb_rotate_Landroid_graphics_PointF_Landroid_graphics_PointF_F;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='MathUtils']/constructor[@name='MathUtils' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe MathUtils () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already attached, no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			// Two-phase creation: allocate the Java object, let this wrapper own the returned
			// local reference, then run the Java no-argument constructor; passing GetType() lets
			// the runtime pick the Java type registered for a .NET subclass.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='MathUtils']/method[@name='angle' and count(parameter)=2 and parameter[1][@type='android.graphics.PointF'] and parameter[2][@type='android.graphics.PointF']]"
		[Register ("angle", "(Landroid/graphics/PointF;Landroid/graphics/PointF;)F", "")]
		public static unsafe float Angle (global::Android.Graphics.PointF p1, global::Android.Graphics.PointF p2)
		{
			// The key is the Java method name, a dot, and its JNI signature; here two PointF
			// arguments and a float return (F).
			const string __id = "angle.(Landroid/graphics/PointF;Landroid/graphics/PointF;)F";
			try {
				// stackalloc puts the arguments on the stack for this call only, so nothing is
				// heap-allocated and the pointer must not outlive the method.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null PointF becomes a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [1] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				var __rm = _members.StaticMethods.InvokeSingleMethod (__id, __args);
				return __rm;
			} finally {
				// Keeps both managed wrappers, and so their Java references, alive until the JNI
				// call has finished.
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p2);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='MathUtils']/method[@name='angle' and count(parameter)=4 and parameter[1][@type='float'] and parameter[2][@type='float'] and parameter[3][@type='float'] and parameter[4][@type='float']]"
		[Register ("angle", "(FFFF)F", "")]
		public static unsafe float Angle (float x1, float y1, float x2, float y2)
		{
			// Only primitive floats are passed here, so no handle conversion or KeepAlive is
			// needed.
			const string __id = "angle.(FFFF)F";
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (x1);
			__args [1] = new JniArgumentValue (y1);
			__args [2] = new JniArgumentValue (x2);
			__args [3] = new JniArgumentValue (y2);
			// InvokeSingleMethod calls the static Java method and returns its float result
			// directly.
			var __rm = _members.StaticMethods.InvokeSingleMethod (__id, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='MathUtils']/method[@name='distance' and count(parameter)=2 and parameter[1][@type='android.graphics.PointF'] and parameter[2][@type='android.graphics.PointF']]"
		[Register ("distance", "(Landroid/graphics/PointF;Landroid/graphics/PointF;)F", "")]
		public static unsafe float Distance (global::Android.Graphics.PointF p1, global::Android.Graphics.PointF p2)
		{
			// Same packing as Angle with PointF arguments; only the method name in the key
			// differs.
			const string __id = "distance.(Landroid/graphics/PointF;Landroid/graphics/PointF;)F";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [1] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				var __rm = _members.StaticMethods.InvokeSingleMethod (__id, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p2);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='MathUtils']/method[@name='distance' and count(parameter)=1 and parameter[1][@type='android.view.MotionEvent']]"
		[Register ("distance", "(Landroid/view/MotionEvent;)F", "")]
		public static unsafe float Distance (global::Android.Views.MotionEvent e)
		{
			// One-argument overload: only the MotionEvent handle is passed, so it alone needs
			// KeepAlive.
			const string __id = "distance.(Landroid/view/MotionEvent;)F";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (e == null ? IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
				var __rm = _members.StaticMethods.InvokeSingleMethod (__id, __args);
				return __rm;
			} finally {
				global::System.GC.KeepAlive (e);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='MathUtils']/method[@name='distance' and count(parameter)=4 and parameter[1][@type='float'] and parameter[2][@type='float'] and parameter[3][@type='float'] and parameter[4][@type='float']]"
		[Register ("distance", "(FFFF)F", "")]
		public static unsafe float Distance (float x1, float y1, float x2, float y2)
		{
			const string __id = "distance.(FFFF)F";
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (x1);
			__args [1] = new JniArgumentValue (y1);
			__args [2] = new JniArgumentValue (x2);
			__args [3] = new JniArgumentValue (y2);
			var __rm = _members.StaticMethods.InvokeSingleMethod (__id, __args);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='MathUtils']/method[@name='midpoint' and count(parameter)=2 and parameter[1][@type='android.view.MotionEvent'] and parameter[2][@type='android.graphics.PointF']]"
		[Register ("midpoint", "(Landroid/view/MotionEvent;Landroid/graphics/PointF;)V", "")]
		public static unsafe void Midpoint (global::Android.Views.MotionEvent e, global::Android.Graphics.PointF point)
		{
			// Signature ends in V, so the call goes through InvokeVoidMethod and nothing is
			// returned to the caller; the PointF is the only object passed besides the event.
			const string __id = "midpoint.(Landroid/view/MotionEvent;Landroid/graphics/PointF;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (e == null ? IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
				__args [1] = new JniArgumentValue (point == null ? IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (e);
				global::System.GC.KeepAlive (point);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='MathUtils']/method[@name='midpoint' and count(parameter)=5 and parameter[1][@type='float'] and parameter[2][@type='float'] and parameter[3][@type='float'] and parameter[4][@type='float'] and parameter[5][@type='android.graphics.PointF']]"
		[Register ("midpoint", "(FFFFLandroid/graphics/PointF;)V", "")]
		public static unsafe void Midpoint (float x1, float y1, float x2, float y2, global::Android.Graphics.PointF point)
		{
			// Mixes four floats with one object; only point needs a handle and a KeepAlive.
			const string __id = "midpoint.(FFFFLandroid/graphics/PointF;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (x1);
				__args [1] = new JniArgumentValue (y1);
				__args [2] = new JniArgumentValue (x2);
				__args [3] = new JniArgumentValue (y2);
				__args [4] = new JniArgumentValue (point == null ? IntPtr.Zero : ((global::Java.Lang.Object) point).Handle);
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (point);
			}
		}

		/// <summary>
		/// Named in Rotate's Register attribute so the runtime can route Java calls of rotate to
		/// .NET; the delegate is built once and reused.
		/// </summary>
		static Delegate GetRotate_Landroid_graphics_PointF_Landroid_graphics_PointF_FHandler ()
		{
			if (cb_rotate_Landroid_graphics_PointF_Landroid_graphics_PointF_F == null)
				cb_rotate_Landroid_graphics_PointF_Landroid_graphics_PointF_F = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLF_V) n_Rotate_Landroid_graphics_PointF_Landroid_graphics_PointF_F);
			return cb_rotate_Landroid_graphics_PointF_Landroid_graphics_PointF_F;
		}

		/// <summary>
		/// Resolves the Java receiver and both point handles to managed wrappers without taking
		/// ownership, then calls the virtual Rotate so a .NET override runs.
		/// </summary>
		static void n_Rotate_Landroid_graphics_PointF_Landroid_graphics_PointF_F (IntPtr jnienv, IntPtr native__this, IntPtr native_p1, IntPtr native_p2, float angle)
		{
			global::Com.Melvarel.Valteto.MathUtils __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.MathUtils> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.PointF p1 = global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.PointF p2 = global::Java.Lang.Object.GetObject<global::Android.Graphics.PointF> (native_p2, JniHandleOwnership.DoNotTransfer);
			__this.Rotate (p1, p2, angle);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='MathUtils']/method[@name='rotate' and count(parameter)=3 and parameter[1][@type='android.graphics.PointF'] and parameter[2][@type='android.graphics.PointF'] and parameter[3][@type='float']]"
		[Register ("rotate", "(Landroid/graphics/PointF;Landroid/graphics/PointF;F)V", "GetRotate_Landroid_graphics_PointF_Landroid_graphics_PointF_FHandler")]
		public virtual unsafe void Rotate (global::Android.Graphics.PointF p1, global::Android.Graphics.PointF p2, float angle)
		{
			// InvokeVirtualVoidMethod dispatches virtually when this is exactly MathUtils and
			// calls the Java implementation non-virtually for a .NET subclass, so base.Rotate
			// inside an override does not loop back into it.
			const string __id = "rotate.(Landroid/graphics/PointF;Landroid/graphics/PointF;F)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [1] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				__args [2] = new JniArgumentValue (angle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both points stay alive until the Java call returns; angle is a float and needs
				// no handle.
				global::System.GC.KeepAlive (p1);
				global::System.GC.KeepAlive (p2);
			}
		}

	}
}
