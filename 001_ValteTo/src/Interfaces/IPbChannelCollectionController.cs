using ValteTo.Views;

namespace ValteTo.Interfaces
{
    public interface IPbChannelCollectionController
    {
        void AddPbChannelCollectionsView(PbChannelCollectionsView pccv);
    }
}
