// Stand-in for the phone's Android activity (the ad, billing, review, redeem-code and exit services
// behind UnityPlayer.currentActivity). It prints and records each call and never answers: nothing is
// ever paid, shown or redeemed by it. The answers are Service's Get...Callback methods, which only the
// host's own calls make.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Every call made to the activity, as "method(arg, ...)".</summary>
        public static readonly List<string> Calls = new List<string>();

        public void Call(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args) + ")";
            Calls.Add(call);
            Console.WriteLine("[activity] " + call);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaClass(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject();
            throw new InvalidOperationException("no Java field " + className + "." + fieldName);
        }
    }
}
