using System;

// JNI marshalling shape of the handlers (env, this).
delegate void _JniMarshal_PP_V (IntPtr jnienv, IntPtr klass);
