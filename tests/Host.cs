// The hosts' part for the tests: the model store replacement on a loopback port, reached through
// the default proxy as http_proxy reaches it, the activity's calls, and a fresh scene and data
// folder for each test.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
    public static readonly List<string> calls = new List<string>();

    static Host()
    {
        HttpClient.DefaultProxy = new WebProxy(ModelStore.Start(new[] { "--urls=http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" }).Urls.First());
        AndroidJavaClass.statics["com.unity3d.player.UnityPlayer.currentActivity"] = new AndroidJavaObject(calls.Add);
    }

    public static void Load(string scene)
    {
        calls.Clear();
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Scenes.Load(scene);
        Frames(1);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Player.Frame();
        }
    }

    public static void Send(string objectName, string methodName, object value = null)
    {
        GameObject.Find(objectName).SendMessage(methodName, value);
    }

    // The app's message for a model: the model store's URL templates and the id.
    public static void Init(string id)
    {
        Send("RayControl", "init", "http://ar.modelstore.example/api/ModelInfo?id=${id}&type=${type}#http://ar.modelstore.example/api/ModelFile?id=${id}&os=${os}&type=${type}#" + id);
    }

    public static T Find<T>(string objectName)
    {
        return GameObject.Find(objectName).GetComponent<T>();
    }

    public static string Tips => Find<UnityEngine.UI.Text>("Tips").text;

    public static byte[] Data(string file)
    {
        return File.ReadAllBytes(Path.Combine(System.AppContext.BaseDirectory, "data", file));
    }

    public static void Touch(float x, float y, float dx = 0, float dy = 0, TouchPhase phase = TouchPhase.Moved)
    {
        Input.Feed(new Vector3(x, y, 0), true, new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase });
        Frames(1);
    }

    public static void Click(float x, float y)
    {
        Input.Feed(new Vector3(x, y, 0), true);
        Frames(2);
    }

    public static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);
    }
}
