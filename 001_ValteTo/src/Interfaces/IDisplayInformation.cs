/*
 * Platform service that gives the screen's width and height in pixels.
 */
namespace ValteTo.Interfaces
{
    public interface IDisplayInformation
    {
        int GetScreenWidthPixels();
        int GetScreenHeightPixels();
    }
}
