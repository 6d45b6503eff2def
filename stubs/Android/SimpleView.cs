// Stand-in for the Android mask-logo view (com.lt.simpleimage.SimpleView): it prints what the
// device would show.
using android.app;
using android.view;

namespace com.lt.simpleimage
{
    public class SimpleView
    {
        public SimpleView(Activity context) { }

        public void Show(Window window)
        {
            System.Console.WriteLine("[device] mask logo shown");
        }

        public void Hide(Window window)
        {
            System.Console.WriteLine("[device] mask logo hidden");
        }
    }
}
