/*
 * The choice the channel list hands back: nothing, one channel, all, or none.
 */
namespace ValteTo.Models
{
    public enum ChannelSelectionResult
    {
        Non,
        SelectChannel,
        SelectAll,
        UnselectAll,
    }
}
