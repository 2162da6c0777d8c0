/*
 * A carousel layout type that holds an indicator-style enum whose only value is None.
 */
namespace ValteTo.Views
{
    public class CarouselLayout
    {
        public enum IndicatorStyleEnum
        {
            None,
        }
    }
}
