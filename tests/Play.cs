using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// The stand-in's world is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scene as the example does: frames, held keys, calls and contacts.</summary>
static class Play
{
    public static void Scene(string name = "Gameplay")
    {
        Host.Reset();
        Program.BuildScene(name);
        Host.Frame();
    }

    public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static void Hold(string keys, float seconds)
    {
        Host.Keys.UnionWith(keys.Split('+'));
        Host.Run(seconds);
        Host.Keys.Clear();
    }

    /// <summary>The contact message, as the host delivers it: OnTriggerEnter, OnTriggerStay or OnTriggerExit.</summary>
    public static void Touch(string name, string message, string other) =>
        GameObject.Find(name).SendMessage(message, GameObject.Find(other).GetComponent<Collider>());

    /// <summary>Whether some text on screen, a floating one included, reads this.</summary>
    public static bool Shows(string text) => Object.FindObjectsOfType<TextMeshProUGUI>().Any(t => t.text == text);
}
