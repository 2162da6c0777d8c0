/*
 * Exposes settable view and page counts, and the page index used by select-all.
 */
namespace ValteTo.Interfaces
{
    public interface IPageOperationCallback
    {
        int ExistCount { get; set; }
        int AvailableViewCount { get; set; }
        int TotalPageCount { get; set; }
        int PageIndexWhenSelectAll { get; set; }
    }
}
