// Stand-in for the Android pay SDK (pay.unity.UnityPayAbsorb): every charge is answered unpaid,
// "0,payid,product", on the handler's handleResult. Only a test's own call of AnswerPaid makes it
// answer "1,payid,product".
using android.app;
using com.unity3d.player;

namespace pay.unity
{
    public static class UnityPayAbsorb
    {
        public static string handleName;
        private static bool paid;

        public static void AnswerPaid(bool value)
        {
            paid = value;
        }

        public static void onCreate(Activity context)
        {
            System.Console.WriteLine("[pay SDK] created with the " + context);
        }

        public static void setHandleName(string name)
        {
            handleName = name;
            System.Console.WriteLine("[pay SDK] handler: " + name);
        }

        public static void doCharge(int payid)
        {
            doCharge(payid, "");
        }

        public static void doCharge(int payid, string product)
        {
            System.Console.WriteLine("[pay SDK] charge " + payid + " " + product + ": " + (paid ? "paid" : "unpaid"));
            UnityPlayer.UnitySendMessage(handleName, "handleResult", (paid ? "1," : "0,") + payid + "," + product);
        }
    }
}
