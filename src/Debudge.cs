/*
 * Logging helpers: warnings get their tag in brackets in front, e.g. "[Flow] text", while
 * LogException logs the exception without the tag.
 */
using System;
using UnityEngine;

public static class Debudge
{
    public static void LogWarningFormat(string tag, string format, params object[] args)
    {
        Debug.LogWarning("[" + tag + "] " + string.Format(format, args));
    }

    public static void LogException(string tag, Exception exception)
    {
        Debug.LogException(exception);
    }
}
