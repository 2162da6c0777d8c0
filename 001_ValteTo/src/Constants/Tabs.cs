namespace ValteTo.Constants
{
    // In the order of the main tabbed page's children.
    public enum Tabs
    {
        Bookmark = 0,
        LiveView = 1,
        Playback = 2,
        EventPB = 3,
    }
}
