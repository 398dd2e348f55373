/*
 * Thin wrappers over Unity's Debug logging that emit only in DEV builds; in any other build type
 * every message, warning, error and exception is dropped. Each passes the optional context object
 * through so the editor can highlight it.
 */
using UnityEngine;
using System;

public static class Log
{
    public static void Msg(System.Object sMessage, UnityEngine.Object context = null)
    {
        if (AppConfig.GetBuildType() == AppConfig.EBuildType.DEV)
        {
            // A null context uses the overload without one, giving the same output as calling
            // Debug directly.
            if (context == null)
            {
                Debug.Log(sMessage);
            }
            else
            {
                Debug.Log(sMessage, context);
            }
        }
    }

    public static void Msg_Warning(System.Object sMessage, UnityEngine.Object context = null)
    {
        if (AppConfig.GetBuildType() == AppConfig.EBuildType.DEV)
        {
            if (context == null)
            {
                Debug.LogWarning(sMessage);
            }
            else
            {
                Debug.LogWarning(sMessage, context);
            }
        }
    }

    public static void Msg_Error(System.Object sMessage, UnityEngine.Object context = null)
    {
        if (AppConfig.GetBuildType() == AppConfig.EBuildType.DEV)
        {
            if (context == null)
            {
                Debug.LogError(sMessage);
            }
            else
            {
                Debug.LogError(sMessage, context);
            }
        }
    }


    public static void Msg_Exception(Exception exception, UnityEngine.Object context = null)
    {
        if (AppConfig.GetBuildType() == AppConfig.EBuildType.DEV)
        {
            if (context == null)
            {
                // Exceptions are only logged, never rethrown, and outside DEV they vanish
                // completely.
                Debug.LogException(exception);
            }
            else
            {
                Debug.LogException(exception, context);
            }
        }
    }


}
