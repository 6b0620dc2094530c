// Stand-in of the Unity engine API (UnityEngine): Time, Application, AsyncOperation and the
// coroutine wait objects. The clock and the level loading live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled seconds since start.</summary>
        public static float time { get { return (float)Engine.time; } }

        /// <summary>Scaled seconds of this frame (fixedDeltaTime inside a fixed step).</summary>
        public static float deltaTime { get { return Engine.inFixedStep ? Engine.fixedDeltaTime : Engine.FrameStep * Engine.timeScale; } }

        public static float smoothDeltaTime { get { return Engine.smoothDeltaTime; } }

        public static float timeSinceLevelLoad { get { return (float)Engine.levelTime; } }

        /// <summary>Unscaled seconds since start (frames times FrameStep).</summary>
        public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }

        public static float fixedDeltaTime
        {
            get { return Engine.fixedDeltaTime; }
            set { Engine.fixedDeltaTime = Math.Max(0.0001f, value); }
        }

        public static float timeScale
        {
            get { return Engine.timeScale; }
            set { Engine.timeScale = Math.Max(0f, value); }
        }
    }

    public static class Application
    {
        public static int loadedLevel { get { return Engine.loadedLevel; } }

        public static string loadedLevelName { get { return Engine.loadedLevelName; } }

        /// <summary>PERSISTENT_DATA_PATH, else ./persistent in the working folder; created on demand.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>Loads the level at the end of this frame.</summary>
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }

        public static AsyncOperation LoadLevelAsync(string levelName) { return Engine.RequestLoadAsync(levelName); }

        /// <summary>
        /// Only writes the URL to the log, unlike Unity, which hands the URL to the system to open,
        /// for example in the default browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL(" + url + ")"); }

        public static void Quit() { Engine.Quit(); }
    }

    public class YieldInstruction
    {
    }

    public sealed class AsyncOperation : YieldInstruction
    {
        internal readonly string sceneName;

        internal AsyncOperation(string sceneName)
        {
            this.sceneName = sceneName;
            allowSceneActivation = true;
        }

        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, Seconds, Until, EndOfFrame, FixedUpdate }

        internal readonly MonoBehaviour owner;
        internal readonly string name;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Wait wait;
        internal double resumeAt;
        internal object waitOn;
        internal int yieldFrame;
        internal long yieldTick;

        internal Coroutine(MonoBehaviour owner, string name)
        {
            this.owner = owner;
            this.name = name;
        }
    }
}
