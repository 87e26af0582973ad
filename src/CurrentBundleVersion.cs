/*
 * Holds the app's version string as a read-only static field.
 */
using UnityEngine;

public static class CurrentBundleVersion
{
    public readonly static string version = "1.7.1";
}
