using System;

// JNI marshalling shape of the handlers (env, this, int, object).
delegate void _JniMarshal_PPIL_V (IntPtr jnienv, IntPtr klass, int p0, IntPtr p1);
