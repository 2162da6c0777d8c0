// Stand-in for the Java callable wrappers the Android build generates for the binding's listener
// implementors: each Java call goes to the managed implementor through the native method
// registered from the connector (the invoker's handler).
using Android.Graphics;
using com.melvarel.valteto;
using Java.Interop;

namespace mono.com.melvarel.valteto
{
    /// <summary>
    /// Unlike the Java wrappers that the Android build generates, these implementors keep no
    /// reference list for the garbage-collection bridge: they have no monodroidAddReference or
    /// monodroidClearReferences.
    /// </summary>
    public class IChannelViewListenerImplementor : IChannelViewListener
    {
        static IChannelViewListenerImplementor()
        {
            JniNatives.Register(typeof(IChannelViewListenerImplementor), "Com.Melvarel.Valteto.IChannelViewListenerImplementor, ValteTo_Android_JAR_BindingLibrary",
                "n_onGetFirstImage:(ILandroid/graphics/Bitmap;)V:GetOnGetFirstImage_ILandroid_graphics_Bitmap_Handler:Com.Melvarel.Valteto.IChannelViewListenerInvoker, ValteTo_Android_JAR_BindingLibrary\n");
        }

        public void onGetFirstImage(int index, Bitmap image)
        {
            JniNatives.Invoke(this, "n_onGetFirstImage", index, image);
        }
    }

    public class IClickViewListenerImplementor : IClickViewListener
    {
        static IClickViewListenerImplementor()
        {
            JniNatives.Register(typeof(IClickViewListenerImplementor), "Com.Melvarel.Valteto.IClickViewListenerImplementor, ValteTo_Android_JAR_BindingLibrary",
                "n_onClick:(Landroid/view/View;)V:GetOnClick_Landroid_view_View_Handler:Com.Melvarel.Valteto.IClickViewListenerInvoker, ValteTo_Android_JAR_BindingLibrary\n"
                + "n_onLongClick:(Landroid/view/View;)V:GetOnLongClick_Landroid_view_View_Handler:Com.Melvarel.Valteto.IClickViewListenerInvoker, ValteTo_Android_JAR_BindingLibrary\n");
        }

        public void onClick(object view)
        {
            JniNatives.Invoke(this, "n_onClick", view);
        }

        public void onLongClick(object view)
        {
            JniNatives.Invoke(this, "n_onLongClick", view);
        }
    }

    public class IScaleViewListenerImplementor : IScaleViewListener
    {
        static IScaleViewListenerImplementor()
        {
            JniNatives.Register(typeof(IScaleViewListenerImplementor), "Com.Melvarel.Valteto.IScaleViewListenerImplementor, ValteTo_Android_JAR_BindingLibrary",
                "n_onScaleStart:()V:GetOnScaleStartHandler:Com.Melvarel.Valteto.IScaleViewListenerInvoker, ValteTo_Android_JAR_BindingLibrary\n"
                + "n_onScaleEnd:()V:GetOnScaleEndHandler:Com.Melvarel.Valteto.IScaleViewListenerInvoker, ValteTo_Android_JAR_BindingLibrary\n");
        }

        public void onScaleStart()
        {
            JniNatives.Invoke(this, "n_onScaleStart");
        }

        public void onScaleEnd()
        {
            JniNatives.Invoke(this, "n_onScaleEnd");
        }
    }
}
