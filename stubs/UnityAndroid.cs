// Stand-in for UnityEngine's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaRunnable). There is no
// Java VM off Android, so making a Java object fails, as it does in Unity on other platforms; the game checks the
// platform first and never gets here.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) => throw NoJava();
        public void Call(string methodName, params object[] args) => throw NoJava();
        public T Call<T>(string methodName, params object[] args) => throw NoJava();
        public T CallStatic<T>(string methodName, params object[] args) => throw NoJava();
        public T GetStatic<T>(string fieldName) => throw NoJava();
        static Exception NoJava() => new PlatformNotSupportedException("Android Java objects exist only on Android");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
