// Stand-in for the Unity engine: Screen, Application, Debug, Gizmos and RenderSettings (nothing is drawn; messages print one line).
using System;
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
    }
    public sealed class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static float dpi { get; private set; } = 160f;
        public static Resolution currentResolution => new Resolution { width = width };
        public static void Set(int width, int height, float dpi) { Screen.width = width; Screen.height = height; Screen.dpi = dpi; }
    }
    public sealed class Application
    {
        public static void Quit() { Console.WriteLine("Application.Quit"); PlayerLoop.QuitRequested = true; }
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }
    public sealed class Debug
    {
        /// <summary>
        /// Fixed at false here, while Unity gives true in the Editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => false;
        public static void Log(object message) => Console.WriteLine("Log: " + message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }
    public sealed class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
    public sealed class RenderSettings
    {
        public static float fogEndDistance { get; set; }
    }
}
