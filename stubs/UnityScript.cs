// Stand-in for UnityScript.Lang.Array: a growable list of objects.
using System.Collections;

namespace UnityScript.Lang
{
    public class Array : ArrayList
    {
        public Array() { }
        public Array(params object[] items) : base(items) { }
        public int length { get { return Count; } }
        public void Push(object o) { Add(o); }
        public System.Array ToBuiltin(System.Type t) { return ToArray(t); }
    }
}
