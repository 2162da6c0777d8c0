using System;

// JNI marshalling shape of the handlers (env, this, object).
delegate void _JniMarshal_PPL_V (IntPtr jnienv, IntPtr klass, IntPtr p0);
