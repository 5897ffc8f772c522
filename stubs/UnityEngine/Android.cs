// Stand-in for Unity's Android bridge with no device behind it: a Java object is its class name
// and the arguments it was made with; calls answer with plain objects or defaults, and
// Call("startActivity", intent) logs the intent with its arguments.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : System.IDisposable
    {
        public string className { get; }
        public object[] args { get; }

        /// <summary>Intents handed to startActivity, newest last.</summary>
        public static readonly List<AndroidJavaObject> StartedActivities = new List<AndroidJavaObject>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        static T Answer<T>(string owner, string name, object[] args) =>
            typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(owner + "." + name, args) : default;

        public T GetStatic<T>(string fieldName) => Answer<T>(className, fieldName, new object[0]);
        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(className, methodName, args);
        public T Get<T>(string fieldName) => Answer<T>(className, fieldName, new object[0]);
        public T Call<T>(string methodName, params object[] args) => Answer<T>(className, methodName, args);

        public void Call(string methodName, params object[] args)
        {
            if (methodName != "startActivity") return;
            StartedActivities.Add((AndroidJavaObject)args[0]);
            Debug.Log("startActivity " + args[0]);
        }

        public void Dispose() { }

        public override string ToString() =>
            className + "(" + string.Join(", ", args.Select(a => a?.ToString())) + ")";
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
