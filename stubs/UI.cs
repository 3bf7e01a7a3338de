// Stand-in for the Unity engine: UI graphics, scene loading and Standard Assets'
// FirstPersonController.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        /// <summary>The host's builder that makes the scene of that name.</summary>
        public static void Register(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        // At the end of the frame the current scene's objects go and the new scene is built.
        public static void LoadScene(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
        }
    }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    /// <summary>The scripts call none of its members; the host moves the player.</summary>
    public class FirstPersonController : MonoBehaviour
    {
    }
}
