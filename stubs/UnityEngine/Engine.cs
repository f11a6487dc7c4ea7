// Stand-in for the Unity engine's host (UnityEngine): the frame loop with Start, Update, coroutines
// and end-of-frame destroys, the back key, Application, Screen, PlayerPrefs kept in a file, and WWW
// making a real HTTP POST of its WWWForm.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>The host's part: what Unity's player loop does for a scene.</summary>
    public static class Engine
    {
        class Coroutine
        {
            public IEnumerator routine;
            public double resumeAt;
            public MonoBehaviour owner;
        }

        public static readonly List<GameObject> scene = new();
        internal static readonly List<GameObject> toDestroy = new();
        static readonly List<Coroutine> coroutines = new();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        internal static int frame;
        internal static int backFrame = -1;
        public static bool quit;

        public static void Reset()
        {
            scene.Clear();
            toDestroy.Clear();
            coroutines.Clear();
            quit = false;
        }

        /// <summary>The active objects of the scene, parents before their children.</summary>
        public static IEnumerable<GameObject> Active() => scene.ToList().Where(o => o.active).SelectMany(ActiveTree);

        static IEnumerable<GameObject> ActiveTree(GameObject obj) =>
            new[] { obj }.Concat(obj.transform.Cast<Transform>().Where(t => t.gameObject.active).SelectMany(t => ActiveTree(t.gameObject)));

        /// <summary>Calls a method, public or private, if the target has one that takes these arguments.</summary>
        public static object Call(object target, string methodName, params object[] args)
        {
            var method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            try
            {
                return method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
                return null;
            }
        }

        /// <summary>Runs the coroutine at once up to its first yield.</summary>
        internal static void StartCoroutine(IEnumerator routine, MonoBehaviour owner)
        {
            if (routine != null)
                Step(new Coroutine { routine = routine, owner = owner });
        }

        static void Step(Coroutine coroutine)
        {
            coroutines.Remove(coroutine);
            try
            {
                if (!coroutine.routine.MoveNext())
                    return;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                return;
            }
            if (coroutine.routine.Current is WaitForSeconds wait)
                coroutine.resumeAt = clock.Elapsed.TotalSeconds + wait.seconds;
            coroutines.Add(coroutine);
        }

        static bool Ready(Coroutine coroutine) => coroutine.routine.Current is WWW download
            ? download.isDone
            : clock.Elapsed.TotalSeconds >= coroutine.resumeAt;

        public static void Frame()
        {
            frame++;
            var behaviours = Active().SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in behaviours.Where(b => b.gameObject.activeInHierarchy))
                Call(behaviour, "Update");
            // As in Unity, a coroutine stops when its behaviour's object is deactivated.
            coroutines.RemoveAll(coroutine => !coroutine.owner.gameObject.activeInHierarchy);
            foreach (var coroutine in coroutines.Where(Ready).ToList())
                Step(coroutine);
            foreach (var obj in toDestroy)
                obj.transform.parent = null;
            toDestroy.Clear();
        }

        /// <summary>Frames until no coroutine is waiting (at most a minute), then one more for what they built.</summary>
        public static void RunUntilIdle()
        {
            var end = clock.Elapsed.TotalSeconds + 60;
            do
            {
                Frame();
                Thread.Sleep(coroutines.Count > 0 ? 5 : 0);
            } while (coroutines.Count > 0 && !quit && clock.Elapsed.TotalSeconds < end);
            Frame();
        }

        /// <summary>The phone's back key: Escape is down during the next frame.</summary>
        public static void PressBack() => backFrame = frame + 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && Engine.frame == Engine.backFrame;
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public static class Screen
    {
        public static int width => 1080;
    }

    /// <summary>Kept in a file (setting AUTOBOOK_PREFS) so that a stored value survives a restart.</summary>
    public static class PlayerPrefs
    {
        static string Path => Environment.GetEnvironmentVariable("AUTOBOOK_PREFS") ?? "autobook-prefs.json";

        static Dictionary<string, string> Load() => File.Exists(Path)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Path))
            : new Dictionary<string, string>();

        public static string GetString(string key) => Load().GetValueOrDefault(key, "");

        public static void SetString(string key, string value)
        {
            var prefs = Load();
            prefs[key] = value;
            File.WriteAllText(Path, JsonSerializer.Serialize(prefs));
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new();

        public void AddField(string fieldName, string value) => fields.Add(new(fieldName, value));
    }

    /// <summary>Starts a form-urlencoded POST at once; a coroutine that yields it waits for the reply.</summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new();
        readonly Task<string> reply;

        public WWW(string url, WWWForm form) => reply = Post(url, form);

        static async Task<string> Post(string url, WWWForm form)
        {
            using var response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }

        public bool isDone => reply.IsCompleted;
        public string text => reply.IsCompletedSuccessfully ? reply.Result : "";
        public string error => reply.IsFaulted ? reply.Exception.InnerException.Message : null;

        public void Dispose() { }
    }
}
