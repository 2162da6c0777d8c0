// Stand-in for the Java callable wrappers the Android build generates: the Java side of a
// managed object (JniNatives, for the wrappers written out as Java classes) and, made on the fly,
// of a managed Java.Lang.Object subclass that implements a Java interface. Both forward each Java
// call to the handler that the member's Register connector names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Runtime;

namespace Java.Interop
{
    public static class JniNatives
    {
        static readonly Dictionary<(Type, string), (string Signature, Delegate Handler)> natives = new Dictionary<(Type, string), (string, Delegate)>();

        // methods: "n_name:signature:connector" lines, as a Java callable wrapper lists them.
        public static void Register(Type javaClass, string managedTypeName, string methods)
        {
            Type managed = Type.GetType(managedTypeName, true);
            foreach (var line in methods.Split('\n', StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = line.Split(':', 3);
                var handler = JavaVm.Connector(parts[2], managed);
                lock (natives)
                    natives[(javaClass, parts[0])] = (parts[1], handler);
            }
        }

        // A call of a Java "native" method of javaThis, with Java values.
        public static object Invoke(object javaThis, string name, params object[] args)
        {
            for (Type t = javaThis.GetType(); t != null; t = t.BaseType)
            {
                (string Signature, Delegate Handler) native;
                bool found;
                lock (natives)
                    found = natives.TryGetValue((t, name), out native);
                if (found)
                    return JavaVm.CallNative(native.Handler, javaThis, native.Signature, args);
            }
            throw new MissingMethodException("java.lang.UnsatisfiedLinkError: " + javaThis.GetType().FullName + "." + name);
        }
    }

    internal class CallableWrapper : DispatchProxy
    {
        Java.Lang.Object peer;
        Type managedInterface;

        internal static object Create(Type javaInterface, Java.Lang.Object peer)
        {
            string javaName = javaInterface.FullName.Replace('.', '/').Replace('+', '$');
            var managed = peer.GetType().GetInterfaces().FirstOrDefault(i => i.GetCustomAttribute<RegisterAttribute>()?.Name == javaName);
            if (managed == null)
                throw new InvalidCastException("java.lang.ClassCastException: " + peer.GetType().FullName + " cannot be cast to " + javaName);
            var acw = (CallableWrapper)DispatchProxy.Create(javaInterface, typeof(CallableWrapper));
            acw.peer = peer;
            acw.managedInterface = managed;
            return acw;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            var member = managedInterface.GetMethods()
                .Select(m => m.GetCustomAttribute<RegisterAttribute>())
                .FirstOrDefault(r => r != null && r.Name == targetMethod.Name && r.Signature != null
                    && JavaVm.Parameters(r.Signature, out _).Count == args.Length);
            if (member == null)
                throw new MissingMethodException("java.lang.AbstractMethodError: " + managedInterface.FullName + "." + targetMethod.Name);
            var handler = JavaVm.Connector(member.Connector, managedInterface);
            return JavaVm.CallNative(handler, JavaVm.Target(peer.Handle), member.Signature, args);
        }
    }
}
