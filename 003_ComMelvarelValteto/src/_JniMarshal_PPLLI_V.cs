using System;

// JNI marshalling shape of the handlers (env, this, object, object, int).
delegate void _JniMarshal_PPLLI_V (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1, int p2);
