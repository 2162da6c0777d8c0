namespace ValteTo.Interfaces
{
    public interface IPbActionCallback
    {
        // A playback tile was tapped; viewID is its Id.
        void OnPbViewSelected(int viewID);
    }
}
