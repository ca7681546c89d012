// Stand-in for the Unity engine's WWW and WWWForm: a real HTTP request. The setting
// GAME_STUDIO_HOST (host[:port]) points the studio's host name at this machine; without it the
// request fails the way a phone without network does. Also SceneManager: loading a scene
// destroys the current objects and asks the host's registered builder for the named scene.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class WWW : IDisposable
    {
        public const string StudioHost = "www.gamestudio.example";
        static readonly HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        Task<string> m_Task;
        string m_Error;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            var uri = new UriBuilder(url);
            string host = Environment.GetEnvironmentVariable("GAME_STUDIO_HOST");
            if (uri.Host == StudioHost)
            {
                if (string.IsNullOrEmpty(host)) { m_Error = "Cannot resolve destination host"; return; }
                string[] hp = host.Split(':');
                uri.Host = hp[0];
                uri.Port = hp.Length > 1 ? int.Parse(hp[1]) : 80;
            }
            else { m_Error = "Cannot resolve destination host"; return; }
            m_Task = Send(uri.Uri, form);
        }

        static async Task<string> Send(Uri uri, WWWForm form)
        {
            HttpResponseMessage r = form == null ? await s_Client.GetAsync(uri)
                : await s_Client.PostAsync(uri, new FormUrlEncodedContent(form.m_Fields));
            r.EnsureSuccessStatusCode();
            return await r.Content.ReadAsStringAsync();
        }

        public bool isDone { get { return m_Task == null || m_Task.IsCompleted; } }
        public string error
        {
            get
            {
                if (m_Error != null || m_Task == null || !m_Task.IsCompleted) return m_Error;
                return m_Task.IsFaulted ? m_Task.Exception.GetBaseException().Message : null;
            }
        }
        public string text { get { return m_Task != null && m_Task.IsCompletedSuccessfully ? m_Task.Result : ""; } }
        public void Dispose() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public bool isLoaded { get; internal set; }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class SceneManager
    {
        static HashSet<string> s_Additive = new HashSet<string>();
        static object s_Pending;
        static AsyncOperation s_Operation;

        /// <summary>Host-facing: builds the scene of that build index or name (Unity reads the scene file).</summary>
        public static Action<object> Builder;

        public static Scene GetSceneByName(string name) { return new Scene { name = name, isLoaded = s_Additive.Contains(name) }; }

        public static void LoadScene(int sceneBuildIndex) { s_Pending = sceneBuildIndex; }
        public static void LoadScene(string sceneName) { s_Pending = sceneName; }
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            // An additive load only records the name for GetSceneByName and builds nothing, unlike
            // Unity, which loads that scene's objects beside the current ones.
            if (mode == LoadSceneMode.Additive) s_Additive.Add(sceneName); else s_Pending = sceneName;
        }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { s_Pending = sceneBuildIndex; return s_Operation = new AsyncOperation(); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { s_Pending = sceneName; return s_Operation = new AsyncOperation(); }

        internal static void LoadPending()
        {
            if (s_Pending == null) return;
            object scene = s_Pending;
            s_Pending = null;
            if (s_Operation != null) { s_Operation.isDone = true; s_Operation = null; }
            Engine.ClearScene();
            Engine.BeginScene();
            if (Builder != null) Builder(scene);
            Engine.EndScene();
        }
    }
}
