using UnityEngine;
using UnityEngine.UI;

namespace MyUtility
{
    /// <summary>
    /// The scene's full-screen fade. Made with its own Image the first time a scene asks for it,
    /// and gone with that scene, so a new scene starts clear.
    /// </summary>
    public class ScreenFadeManager : ItemFead
    {
        private static ScreenFadeManager instance;

        public static ScreenFadeManager Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject obj = new GameObject("ScreenFade");
                    instance = obj.AddComponent<ScreenFadeManager>();
                    instance.image = obj.AddComponent<Image>();
                    instance.image.color = Color.clear;
                }
                return instance;
            }
        }
    }
}
