/// <summary>
/// An abstract base whose subclasses each supply an ObjectHandler through GetHandler.
/// </summary>
internal abstract class ProcessSource
{
    protected ProcessSource()
    {
    }

    public abstract ObjectHandler GetHandler();
}
