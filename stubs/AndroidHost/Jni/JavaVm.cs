// Stand-in for the Java VM behind JNI: Java objects live in memory as plain C# objects (the
// Java side's classes are C# classes named like the Java ones), references are entries of a
// table, and calls, constructors and fields are reached by their JNI name and signature.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using Android.Runtime;

namespace Java.Interop
{
    // A java.lang.Class: the Java type behind a JNI name.
    internal sealed class JavaClass
    {
        internal JavaClass(string name, Type type)
        {
            Name = name;
            Type = type;
        }

        internal string Name { get; }
        internal Type Type { get; }
    }

    internal static class JavaVm
    {
        static readonly object gate = new object();
        static readonly Dictionary<IntPtr, object> refs = new Dictionary<IntPtr, object>();
        static readonly Dictionary<object, Java.Lang.Object> peers = new Dictionary<object, Java.Lang.Object>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<string, JavaClass> classes = new Dictionary<string, JavaClass>();
        static readonly Dictionary<Type, JavaClass> classesByType = new Dictionary<Type, JavaClass>();
        static readonly Dictionary<string, MethodBase> members = new Dictionary<string, MethodBase>();
        static readonly List<(MethodBase Method, string Signature)> methodIds = new List<(MethodBase, string)>();
        static Dictionary<string, Type> managedPeers;
        static int scanned;
        static long next = 0x1000;

        internal static IntPtr NewRef(object target)
        {
            if (target == null)
                return IntPtr.Zero;
            lock (gate)
            {
                var handle = new IntPtr(next);
                next += 8;
                refs[handle] = target;
                return handle;
            }
        }

        internal static object Target(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return null;
            lock (gate)
            {
                if (refs.TryGetValue(handle, out var target))
                    return target;
            }
            throw new ArgumentException("JNI reference 0x" + handle.ToString("x") + " is not valid (deleted or never made).");
        }

        internal static void DeleteRef(IntPtr handle)
        {
            lock (gate)
                refs.Remove(handle);
        }

        internal static Java.Lang.Object PeerOf(object target)
        {
            lock (gate)
                return target != null && peers.TryGetValue(target, out var peer) ? peer : null;
        }

        internal static void AddPeer(object target, Java.Lang.Object peer)
        {
            lock (gate)
                peers.TryAdd(target, peer);
        }

        internal static void RemovePeer(object target, Java.Lang.Object peer)
        {
            lock (gate)
            {
                if (peers.TryGetValue(target, out var known) && known == peer)
                    peers.Remove(target);
            }
        }

        internal static JavaClass FindClass(string name)
        {
            lock (gate)
            {
                if (classes.TryGetValue(name, out var known))
                    return known;
            }
            string clrName = name.Replace('/', '.').Replace('$', '+');
            Type type = null;
            for (int pass = 0; pass < 2 && type == null; pass++)
            {
                if (pass == 1)
                    LoadReferences();
                type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(clrName, false)).FirstOrDefault(t => t != null);
            }
            if (type == null)
                throw new TypeLoadException("Java class " + name + " not found (java.lang.NoClassDefFoundError).");
            lock (gate)
            {
                if (!classes.TryGetValue(name, out var cls))
                    classes[name] = cls = new JavaClass(name, type);
                return cls;
            }
        }

        // The class of an object: a Java-side class by its name, a host stand-in by its Register name.
        internal static JavaClass ClassOf(Type type)
        {
            var register = type.GetCustomAttribute<RegisterAttribute>(false);
            string name = register != null ? register.Name : type.FullName.Replace('.', '/').Replace('+', '$');
            lock (gate)
            {
                if (!classesByType.TryGetValue(type, out var cls))
                    classesByType[type] = cls = new JavaClass(name, type);
                return cls;
            }
        }

        // Java classes live in the app's own assemblies (as a JAR ships inside its binding), which
        // may not be loaded yet.
        static void LoadReferences()
        {
            var loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
            string paths = AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES") as string ?? "";
            foreach (var path in paths.Split(System.IO.Path.PathSeparator))
            {
                if (!path.StartsWith(AppContext.BaseDirectory, StringComparison.Ordinal) || loaded.Contains(System.IO.Path.GetFileNameWithoutExtension(path)))
                    continue;
                try
                {
                    Assembly.LoadFrom(path);
                }
                catch (BadImageFormatException)
                {
                }
            }
        }

        static bool Uses(Assembly a)
        {
            return a == typeof(JavaVm).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == typeof(JavaVm).Assembly.GetName().Name);
        }

        // The managed peer type bound to a Java class name ([Register] on a class), if any.
        internal static Type ManagedPeerType(string javaName)
        {
            lock (gate)
            {
                int loaded = AppDomain.CurrentDomain.GetAssemblies().Length;
                if (managedPeers == null || scanned != loaded)
                {
                    scanned = loaded;
                    managedPeers = new Dictionary<string, Type>();
                    foreach (var a in AppDomain.CurrentDomain.GetAssemblies().Where(Uses))
                    {
                        Type[] types;
                        try
                        {
                            types = a.GetTypes();
                        }
                        catch (ReflectionTypeLoadException e)
                        {
                            types = e.Types.Where(t => t != null).ToArray();
                        }
                        foreach (var t in types.Where(t => t.IsClass && !t.IsAbstract))
                        {
                            var r = t.GetCustomAttribute<RegisterAttribute>(false);
                            if (r != null && r.Signature == null)
                                managedPeers.TryAdd(r.Name, t);
                        }
                    }
                }
                return managedPeers.TryGetValue(javaName, out var type) ? type : null;
            }
        }

        internal static object Allocate(JavaClass cls)
        {
            // As Java's AllocObject, the class is initialized first.
            RuntimeHelpers.RunClassConstructor(cls.Type.TypeHandle);
            return RuntimeHelpers.GetUninitializedObject(cls.Type);
        }

        // "(ILjava/lang/String;)V" -> ["I", "Ljava/lang/String;"], and the return descriptor.
        internal static List<string> Parameters(string signature, out string returns)
        {
            var list = new List<string>();
            int i = signature.IndexOf('(') + 1;
            while (signature[i] != ')')
            {
                int start = i;
                while (signature[i] == '[')
                    i++;
                i = signature[i] == 'L' ? signature.IndexOf(';', i) + 1 : i + 1;
                list.Add(signature.Substring(start, i - start));
            }
            returns = signature.Substring(i + 1);
            return list;
        }

        static Type Primitive(string descriptor)
        {
            switch (descriptor)
            {
                case "Z": return typeof(bool);
                case "B": return typeof(sbyte);
                case "C": return typeof(char);
                case "S": return typeof(short);
                case "I": return typeof(int);
                case "J": return typeof(long);
                case "F": return typeof(float);
                case "D": return typeof(double);
                default: return null;
            }
        }

        /// <summary>
        /// Object and array descriptors match any parameter that is not a value type. A JNI method
        /// ID names one exact signature, but here overloads that differ only in their reference
        /// parameter types resolve to whichever candidate reflection lists first.
        /// </summary>
        static bool Matches(ParameterInfo[] ps, List<string> descriptors)
        {
            if (ps.Length != descriptors.Count)
                return false;
            for (int i = 0; i < ps.Length; i++)
            {
                var primitive = Primitive(descriptors[i]);
                if (primitive != null ? ps[i].ParameterType != primitive : ps[i].ParameterType.IsValueType)
                    return false;
            }
            return true;
        }

        // A method ("name") or constructor (name null) of a Java class, by its JNI signature.
        internal static MethodBase Find(Type type, string name, string signature, bool isStatic)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + signature + "|" + isStatic;
            lock (gate)
            {
                if (members.TryGetValue(key, out var known))
                    return known;
            }
            var descriptors = Parameters(signature, out _);
            var flags = BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            IEnumerable<MethodBase> candidates = name == null
                ? type.GetConstructors(flags)
                : type.GetMethods(flags).Where(m => m.Name == name).Concat(type.GetInterfaces().SelectMany(t => t.GetMethods()).Where(m => m.Name == name));
            var found = candidates.FirstOrDefault(m => Matches(m.GetParameters(), descriptors));
            if (found == null)
                throw new MissingMethodException("java.lang.NoSuchMethodError: " + type.FullName + "." + (name ?? "<init>") + signature);
            lock (gate)
                members[key] = found;
            return found;
        }

        /// <summary>
        /// Field ids here are "name.descriptor" strings, looked up on the object's runtime type,
        /// where JNI's GetFieldID gives an ID from a class. As in Matches, a reference descriptor
        /// accepts any field that is not a value type.
        /// </summary>
        internal static FieldInfo Field(object target, string id)
        {
            int dot = id.IndexOf('.');
            var field = target.GetType().GetField(id.Substring(0, dot), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            var primitive = Primitive(id.Substring(dot + 1));
            if (field == null || (primitive != null ? field.FieldType != primitive : field.FieldType.IsValueType))
                throw new MissingFieldException("java.lang.NoSuchFieldError: " + target.GetType().FullName + "." + id);
            return field;
        }

        internal static IntPtr MethodId(MethodBase method, string signature)
        {
            lock (gate)
            {
                int known = methodIds.IndexOf((method, signature));
                if (known < 0)
                {
                    methodIds.Add((method, signature));
                    known = methodIds.Count - 1;
                }
                return new IntPtr(known + 1);
            }
        }

        internal static (MethodBase Method, string Signature) Method(IntPtr id)
        {
            lock (gate)
                return methodIds[(int)id - 1];
        }

        // Runs a Java method or constructor body on its arguments, already Java values.
        internal static object Run(MethodBase method, object target, object[] args)
        {
            var ps = method.GetParameters();
            for (int i = 0; i < args.Length; i++)
                args[i] = ToParameter(args[i], ps[i].ParameterType);
            try
            {
                return method is ConstructorInfo ctor && target != null ? ctor.Invoke(target, args) : method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // An exception from the called body reaches the caller as the same managed
                // exception with its stack kept. JNI would instead leave it pending for the caller
                // to check.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        // A managed object handed to a Java interface parameter is reached through its callable wrapper.
        static object ToParameter(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value) || !type.IsInterface || !(value is Java.Lang.Object peer))
                return value;
            object acw = CallableWrapper.Create(type, peer);
            AddPeer(acw, peer);
            return acw;
        }

        // Resolves a Register connector "GetXHandler[:Type, Assembly]" to the handler's delegate.
        internal static Delegate Connector(string connector, Type declaring)
        {
            int colon = connector.IndexOf(':');
            string handler = colon < 0 ? connector : connector.Substring(0, colon);
            Type type = colon < 0 ? declaring : Type.GetType(connector.Substring(colon + 1).Replace('/', '+'), true);
            var getter = type.GetMethod(handler, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (getter == null)
                throw new MissingMethodException(type.FullName + "." + handler);
            return (Delegate)getter.Invoke(null, null);
        }

        // A Java "native" method call: the registered managed handler gets (env, this, args) as JNI values.
        internal static object CallNative(Delegate handler, object javaThis, string signature, object[] args)
        {
            var made = new List<IntPtr>();
            IntPtr Local(object o)
            {
                var h = NewRef(o);
                made.Add(h);
                return h;
            }
            var descriptors = Parameters(signature, out string returns);
            var jni = new object[args.Length + 2];
            // The environment pointer handed to the handler is always zero here, where JNI passes
            // the calling thread's JNIEnv.
            jni[0] = IntPtr.Zero;
            jni[1] = Local(javaThis);
            for (int i = 0; i < args.Length; i++)
                jni[i + 2] = Primitive(descriptors[i]) != null ? args[i] : Local(args[i]);
            try
            {
                object result = handler.DynamicInvoke(jni);
                if (Primitive(returns) == null && result is IntPtr h && returns != "V")
                {
                    made.Add(h);
                    return Target(h);
                }
                return result;
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            finally
            {
                foreach (var h in made)
                    DeleteRef(h);
            }
        }
    }
}
