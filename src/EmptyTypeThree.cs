/// <summary>
/// Class with no members beyond an empty constructor.
/// </summary>
public sealed class EmptyTypeThree
{
    // Methods
    public EmptyTypeThree()
    {
    }
}
