// Stand-in for Unity's bridge to the Android runtime (AndroidJavaClass, AndroidJavaObject, AndroidJavaException),
// as BrivirixApp calls it: the current activity and its package manager, which knows which apps are installed.
// None is, unless a test's own call adds one to installedPackages; getPackageInfo for an app that is not installed
// throws AndroidJavaException, as Android's NameNotFoundException reaches Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }

    public class AndroidJavaObject
    {
        public static List<string> installedPackages = new List<string>();

        private string className;

        /// <summary>
        /// Any class name is accepted here and no Java object is made, unlike Unity, which throws
        /// when the class cannot be found.
        /// </summary>
        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity")
            {
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            }
            throw new AndroidJavaException("java.lang.NoSuchFieldError: " + className + "." + fieldName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "getPackageManager")
            {
                return (T)(object)new AndroidJavaObject("android.content.pm.PackageManager");
            }
            if (methodName == "getPackageInfo" && installedPackages.Contains((string)args[0]))
            {
                return (T)(object)new AndroidJavaObject("android.content.pm.PackageInfo");
            }
            if (methodName == "getPackageInfo")
            {
                throw new AndroidJavaException("android.content.pm.PackageManager$NameNotFoundException: " + args[0]);
            }
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + className + "." + methodName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
