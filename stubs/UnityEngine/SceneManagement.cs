// The stand-in for Unity's UI slider and scene manager, not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene's objects; build is the host's part that loads a scene.
        public static List<GameObject> objects = new List<GameObject>();
        public static Action<string> build;

        /// <summary>
        /// Builds at once; Unity loads the scene on the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            objects.Clear();
            build(sceneName);
        }
    }
}
