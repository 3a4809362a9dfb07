// Stand-in for Unity's Resources, SceneManager and WWW. Prefabs and scenes are plain-text layouts
// under Resources/ (see Layout.cs); art and sound files there are blank placeholders that load as
// named, empty assets; a path with no file loads as null. WWW is a real HTTP request.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Resources
    {
        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static string FindFile(string path, string ext = ".*")
        {
            string szDir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
            return Directory.Exists(szDir) ? Directory.GetFiles(szDir, Path.GetFileName(path) + ext).FirstOrDefault() : null;
        }

        public static Object Load(string path) => Load(path, null);

        public static Object Load(string path, Type systemTypeInstance)
        {
            string szFile = FindFile(path);
            if (szFile == null) return null;
            switch (Path.GetExtension(szFile))
            {
                case ".layout": return new GameObject(Path.GetFileName(path), false) { m_oLayout = Layout.Load(path) };
                case ".wav": systemTypeInstance = typeof(AudioClip); break;
            }
            var o = (Object)Activator.CreateInstance(systemTypeInstance ?? typeof(Sprite));
            o.name = Path.GetFileName(path);
            return o;
        }

        /// <summary>A sheet file lists its sprites' names, one a line.</summary>
        public static T[] LoadAll<T>(string path) where T : Object, new() =>
            File.ReadAllLines(FindFile(path, ".sheet")).Select(n => new T { name = n }).ToArray();
    }

    public class WWW
    {
        private static readonly HttpClient s_oClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        private readonly Task<string> _oRequest;

        public WWW(string url) { _oRequest = s_oClient.GetStringAsync(url); }

        public bool isDone => _oRequest.IsCompleted;
        public string error => !_oRequest.IsCompleted || _oRequest.IsCompletedSuccessfully ? null : _oRequest.Exception?.InnerException?.Message ?? "request timed out";
        public string text => _oRequest.IsCompletedSuccessfully ? _oRequest.Result : "";
        internal void Wait() { try { _oRequest.Wait(); } catch (AggregateException) { } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is replaced at the end of the frame by Resources/scenes/scene{i}.layout.</summary>
        public static void LoadScene(int sceneBuildIndex) => EngineHost.s_iPendingScene = sceneBuildIndex;
    }
}

namespace UnityEngine.Networking
{
    /// <summary>NetworkCheck names this namespace but calls nothing of it.</summary>
    public class UnityWebRequest { }
}
