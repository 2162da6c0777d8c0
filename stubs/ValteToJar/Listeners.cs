// Stand-in for the Java listener interfaces of com.melvarel.valteto (in the JAR). Parameters of
// Java type android.view.View are plain objects: the Java views here are plain stand-ins.
using Android.Graphics;

namespace com.melvarel.valteto
{
    public interface IChannelViewListener
    {
        void onGetFirstImage(int index, Bitmap image);
    }

    public interface IClickViewListener
    {
        void onClick(object view);
        void onLongClick(object view);
    }

    public interface IScaleViewListener
    {
        void onScaleStart();
        void onScaleEnd();
    }
}
