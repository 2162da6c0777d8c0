/*
 * Wraps the Java class com/melvarel/valteto/SnapshotIO so managed code can call its
 * checkExternalStorage and saveExternal methods, and so managed subclasses can override them.
 * Calls from managed code go out through the static _members table, which finds each Java method
 * by a name-and-signature string and invokes it on the Java object behind this peer. Calls coming
 * from Java land in the static n_ methods, which the runtime finds through the connector names in
 * each Register attribute. Those methods rebuild the managed peer and its arguments from raw JNI
 * handles, then call the virtual C# method. Each connector builds its delegate once and keeps it
 * in a static field.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Melvarel.Valteto
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='SnapshotIO']"
	[Register ("com/melvarel/valteto/SnapshotIO", DoNotGenerateAcw=true)]
	public class SnapshotIO : global::Java.Lang.Object {
		/// <summary>
		/// Raw JNI handle of the Java class, read from the same _members table that every call in
		/// this class uses.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object code this class's member table, so lookups are made
		/// against the SnapshotIO Java class and not a base class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType both come from _members, so a managed subclass still
		/// reports the SnapshotIO Java class and managed type here.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime when a Java object reaches managed code and needs a peer; transfer
		/// says whether this peer takes over the given JNI reference.
		/// </summary>
		protected SnapshotIO (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Cache for the connector delegate, filled on the first request and reused after that.
		/// </summary>
		static Delegate cb_checkExternalStorage;
#pragma warning disable 0169
		/// <summary>
		/// Named as the connector in the Register attribute of CheckExternalStorage; the runtime
		/// calls it by that name when it registers native methods, so no managed code refers to it
		/// directly.
		/// </summary>
		static Delegate GetCheckExternalStorageHandler ()
		{
			// There is no lock here; two threads racing may each build a delegate, and either one
			// is an equivalent handler.
			if (cb_checkExternalStorage == null)
				cb_checkExternalStorage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_CheckExternalStorage);
			return cb_checkExternalStorage;
		}

		/// <summary>
		/// Runs when Java calls checkExternalStorage on an object that has a managed peer. It finds
		/// the existing peer without taking ownership of the handle, then calls the virtual C#
		/// method so that any managed override runs.
		/// </summary>
		static bool n_CheckExternalStorage (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<Com.Melvarel.Valteto.SnapshotIO> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).CheckExternalStorage ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='SnapshotIO']/method[@name='checkExternalStorage' and count(parameter)=0]"
		[Register ("checkExternalStorage", "()Z", "GetCheckExternalStorageHandler")]
		public virtual unsafe bool CheckExternalStorage ()
		{
			const string __id = "checkExternalStorage.()Z";
			// There is no argument list because the Java method takes none. The id must match the
			// Java name and JNI signature exactly; ()Z means no parameters and a boolean result.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		/// <summary>
		/// Cache for the saveExternal connector delegate, filled lazily like the one above.
		/// </summary>
		static Delegate cb_saveExternal_Landroid_graphics_Bitmap_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetSaveExternal_Landroid_graphics_Bitmap_Ljava_lang_String_Handler ()
		{
			if (cb_saveExternal_Landroid_graphics_Bitmap_Ljava_lang_String_ == null)
				cb_saveExternal_Landroid_graphics_Bitmap_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_SaveExternal_Landroid_graphics_Bitmap_Ljava_lang_String_);
			return cb_saveExternal_Landroid_graphics_Bitmap_Ljava_lang_String_;
		}

		/// <summary>
		/// This is the Java-to-managed path for saveExternal. Each handle is wrapped with
		/// DoNotTransfer because the references belong to the Java caller, and JNI releases them
		/// when the call returns.
		/// </summary>
		static bool n_SaveExternal_Landroid_graphics_Bitmap_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_saveImg, IntPtr native_fileName)
		{
			global::Com.Melvarel.Valteto.SnapshotIO __this = global::Java.Lang.Object.GetObject<global::Com.Melvarel.Valteto.SnapshotIO> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Graphics.Bitmap saveImg = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_saveImg, JniHandleOwnership.DoNotTransfer);
			string fileName = JNIEnv.GetString (native_fileName, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.SaveExternal (saveImg, fileName);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='SnapshotIO']/method[@name='saveExternal' and count(parameter)=2 and parameter[1][@type='android.graphics.Bitmap'] and parameter[2][@type='java.lang.String']]"
		[Register ("saveExternal", "(Landroid/graphics/Bitmap;Ljava/lang/String;)Z", "GetSaveExternal_Landroid_graphics_Bitmap_Ljava_lang_String_Handler")]
		public virtual unsafe bool SaveExternal (global::Android.Graphics.Bitmap saveImg, string fileName)
		{
			// Creates a JNI local reference to a Java copy of fileName, which the finally block
			// must free, because each native frame can hold only a limited number of local
			// references.
			IntPtr native_fileName = JNIEnv.NewString (fileName);
			// Two argument slots on the stack, in the order of the Java signature: first the
			// Bitmap, then the String.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// A null Bitmap is passed as a null Java reference instead of being dereferenced.
			__args [0] = new JniArgumentValue (saveImg == null ? IntPtr.Zero : ((global::Java.Lang.Object) saveImg).Handle);
			__args [1] = new JniArgumentValue (native_fileName);
			const string __id = "saveExternal.(Landroid/graphics/Bitmap;Ljava/lang/String;)Z";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Runs whether the Java call returns or throws, so the string reference is always
				// freed.
				JNIEnv.DeleteLocalRef (native_fileName);
				// Keeps the managed Bitmap reachable until the Java call has finished, so a
				// collection cannot release its handle while Java is still using it.
				GC.KeepAlive (saveImg);
			}
		}

		/// <summary>
		/// Member table shared by every call above. It ties the JNI class name to the managed type
		/// and caches method lookups by their id strings.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/melvarel/valteto/SnapshotIO", typeof (global::Com.Melvarel.Valteto.SnapshotIO));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.melvarel.valteto']/class[@name='SnapshotIO']/constructor[@name='SnapshotIO' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SnapshotIO () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already non-zero when the Java side created the object first and this
			// constructor is building its managed peer; in that case no second Java instance is
			// made.
			if (Handle != IntPtr.Zero)
				return;

			// The runtime type is passed so that a managed subclass gets an instance of its own
			// Java counterpart instead of a plain SnapshotIO.
			var __rm = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			// The three steps must run in this order: create the Java object, attach it to this
			// peer, then finish construction with the same ()V signature.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

	}
}
