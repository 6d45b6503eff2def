// Stand-in for the Android device under the Unity player: com.unity3d.player.UnityPlayer (the
// activity and UnitySendMessage), the activity and its window, and android.os.Build.VERSION.
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static readonly android.app.Activity currentActivity = new android.app.Activity();

        /// <summary>Java's way back into the game: the message reaches the object in the next frame.</summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            System.Console.WriteLine("[device] UnitySendMessage " + objectName + "." + methodName + "(" + message + ")");
            Engine.QueueMessage(objectName, methodName, message);
        }
    }
}

namespace android.app
{
    public class Activity
    {
        private readonly android.view.Window window = new android.view.Window();

        public android.view.Window getWindow()
        {
            return window;
        }

        public void runOnUiThread(AndroidJavaRunnable action)
        {
            action();
        }

        public override string ToString()
        {
            return "activity";
        }
    }
}

namespace android.view
{
    public class Window { }
}

namespace android.os
{
    public static class Build
    {
        public static class VERSION
        {
            public static int SDK_INT = 28;
        }
    }
}
