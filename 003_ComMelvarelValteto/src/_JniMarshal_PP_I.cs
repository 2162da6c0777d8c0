using System;

// JNI marshalling shape of the handlers (env, this) returning int.
delegate int _JniMarshal_PP_I (IntPtr jnienv, IntPtr klass);
