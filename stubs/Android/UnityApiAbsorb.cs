// Stand-in for the Android ad SDK (com.sdkUnity.UnityApiAbsorb): it prints what the device would
// show, keeps the video icon's rectangle, and answers a tap on the icon by playing the video and
// sending "1" to the handler's handleResult.
using android.app;
using com.unity3d.player;

namespace com.sdkUnity
{
    public static class UnityApiAbsorb
    {
        public static Activity activity;
        public static string handleName;
        private static string iconPosition;
        private static float iconX, iconY, iconWidth, iconHeight;

        public static void init(Activity context)
        {
            activity = context;
            System.Console.WriteLine("[ad SDK] init with the " + context);
        }

        public static void setHandleName(Activity context, string name)
        {
            handleName = name;
            System.Console.WriteLine("[ad SDK] handler: " + name);
        }

        public static void showExitDialog(Activity context, string message)
        {
            System.Console.WriteLine("[ad SDK] exit dialog: " + message);
        }

        public static void toast(string message)
        {
            System.Console.WriteLine("[ad SDK] toast: " + message);
        }

        public static void showAlertDialog(string message)
        {
            System.Console.WriteLine("[ad SDK] alert dialog: " + message);
        }

        public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
        {
            iconPosition = position;
            iconX = x;
            iconY = y;
            iconWidth = w;
            iconHeight = h;
            System.Console.WriteLine("[ad SDK] video icon " + imgName + " at " + x + "," + y + " size " + w + "x" + h);
        }

        public static void hiddenVideoIcon()
        {
            iconPosition = null;
            System.Console.WriteLine("[ad SDK] video icon hidden");
        }

        public static bool checkVideoIconClick(float x, float y)
        {
            bool inIcon = iconPosition != null && x >= iconX && x < iconX + iconWidth && y >= iconY && y < iconY + iconHeight;
            if (inIcon)
            {
                System.Console.WriteLine("[ad SDK] video " + iconPosition + " played to the end");
                UnityPlayer.UnitySendMessage(handleName, "handleResult", "1");
            }
            return inIcon;
        }
    }
}
