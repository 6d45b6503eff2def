// Stand-in for Unity's UI and scene modules (UnityEngine.UI, UnityEngine.SceneManagement): labels,
// images and scene loading, with no drawing.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>Destroys each object that DontDestroyOnLoad did not keep and records the name.</summary>
        public static void LoadScene(string sceneName)
        {
            Debug.Log("LoadScene " + sceneName);
            Engine.ClearScene();
            active.name = sceneName;
        }
    }
}
