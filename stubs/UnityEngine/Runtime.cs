// Stand-in for the Unity engine's runtime services: Time (the host loop's frame time), Debug
// (stdout), Application (the save folder) and the fixed screen the camera draws to.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static float _DeltaTime;

        /// <summary>
        /// Seconds of the current frame, as the host passed to StandInHost.RunFrame.
        /// </summary>
        public static float deltaTime { get { return _DeltaTime; } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        internal const string DATA_PATH_VARIABLE = "IDLEMAYOR_DATA_PATH";

        /// <summary>
        /// The folder named by the IDLEMAYOR_DATA_PATH environment variable, else a per-user folder
        /// under local application data; created if missing.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable(DATA_PATH_VARIABLE);
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Talletor", "Idlemayor");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    /// <summary>
    /// A fixed portrait screen, in pixels.
    /// </summary>
    internal static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }
}
