using System;

// JNI marshalling shape of the handlers (env, this, object, object) returning boolean.
delegate bool _JniMarshal_PPLL_Z (IntPtr jnienv, IntPtr klass, IntPtr p0, IntPtr p1);
