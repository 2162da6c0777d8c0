// Stand-in for Mono.Android's Java.Lang and Java.IO types that the bindings name. Each is a host
// stand-in: its own Java object.
using System;

namespace Java.Lang
{
    public class Long : Object
    {
        readonly long value;

        public Long(long value)
        {
            this.value = value;
        }

        public long LongValue()
        {
            return value;
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }

    public class Throwable : Object
    {
        public Throwable(string message)
        {
            Message = message;
        }

        public string Message { get; }

        public override string ToString()
        {
            return "java.lang.Throwable: " + Message;
        }
    }
}

namespace Java.IO
{
    public interface ISerializable : Android.Runtime.IJavaObject
    {
    }
}
