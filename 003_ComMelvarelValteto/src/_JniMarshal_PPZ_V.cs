using System;

// JNI marshalling shape of the handlers (env, this, boolean).
delegate void _JniMarshal_PPZ_V (IntPtr jnienv, IntPtr klass, bool p0);
