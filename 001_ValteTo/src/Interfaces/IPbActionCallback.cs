namespace ValteTo.Interfaces
{
    public interface IPbActionCallback
    {
    }
}
