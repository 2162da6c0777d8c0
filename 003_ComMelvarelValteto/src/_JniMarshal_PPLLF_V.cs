using System;

// JNI marshalling shape of the handlers (env, this, object, object, float).
delegate void _JniMarshal_PPLLF_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, float p2);
