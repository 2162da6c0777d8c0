using System;

// JNI marshalling shape of the handlers (env, this) returning boolean.
delegate bool _JniMarshal_PP_Z (IntPtr jnienv, IntPtr klass);
