namespace PRIVITOR
{
    /// <summary>
    /// Provides an interface for a Name property
    /// </summary>
    public interface IName
    {
        string Name { get; }
    }
}
