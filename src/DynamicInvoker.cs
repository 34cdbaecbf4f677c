/// <summary>
/// Keeps the k passed to its constructor in a read-only field and offers no other members.
/// </summary>
internal class DynamicInvoker
{
    private readonly k target;

    public DynamicInvoker(k target)
    {
        this.target = target;
    }
}
