/* Pomocne skripte za android */
using UnityEngine;

/// <summary>
/// Each CallMethod overload looks up the current Unity Android activity and calls the named Java
/// method on it with zero, one or two arguments. Any exception from the lookup or the call is
/// caught and reported only as a false result.
/// </summary>
public class AndroidExtension
{
    /// <summary>
    /// Calls the activity method with no arguments and returns true if nothing threw.
    /// </summary>
    public static bool CallMethod(string methodName)
    {
        try
        {
            // The activity is read from the static field each time, so a call always reaches
            // whichever activity is current at that moment.
            using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call(methodName);
                }
            }
            return true;
        }
        catch
        {
            // The catch takes every exception type, so a missing method, wrong signature or failed
            // lookup all give the same false with no logging.
            return false;
        }
    }

    /// <summary>
    /// Passes one string argument, so the Java method must accept a single string.
    /// </summary>
    public static bool CallMethod(string methodName, string value)
    {
        try
        {
            using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call(methodName, value);
                }
            }
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Passes two strings in order, so the Java method must take two string parameters.
    /// </summary>
    public static bool CallMethod(string methodName, string value, string value2)
    {
        try
        {
            using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call(methodName, value, value2);
                }
            }
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// An int argument picks this overload, so the value reaches the Java side as an integer.
    /// </summary>
    public static bool CallMethod(string methodName, int value)
    {
        try
        {
            using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call(methodName, value);
                }
            }
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Taken for arguments that match none of the typed overloads; the value goes to the Java call
    /// as a single argument.
    /// </summary>
    public static bool CallMethod(string methodName, object value)
    {
        try
        {
            using (AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = activityClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call(methodName, value);
                }
            }
            return true;
        }
        catch
        {
            return false;
        }
    }
}
