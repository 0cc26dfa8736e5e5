// Stand-in for the Unity engine's Android bridge, not the bridge: Java objects and classes keep
// the calls made on them, so the host can read, say, the intent the current activity was given.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public readonly string className;
        public readonly List<(string method, object[] args)> calls = new List<(string, object[])>();

        public AndroidJavaObject(string className, params object[] args) => this.className = className;

        public void Call(string methodName, params object[] args) => calls.Add((methodName, args));

        // The intent's setters return the intent itself, as Java's do.
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return this is T self ? self : default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");

        static readonly Dictionary<string, object> constants = new Dictionary<string, object>
        {
            ["ACTION_SEND"] = "android.intent.action.SEND",
            ["EXTRA_TEXT"] = "android.intent.extra.TEXT",
        };

        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) => (T)(fieldName == "currentActivity" ? currentActivity : constants[fieldName]);
    }
}
