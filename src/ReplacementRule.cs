/// <summary>
/// Find and replacement text. Both start empty, and empty find strings are skipped when rules are
/// applied.
/// </summary>
internal sealed class ReplacementRule
{
    // Fields
    private string SearchSyntax = string.Empty;
    private string ColorSyntax = string.Empty;

    // Methods
    public string GetFind()
    {
        return this.SearchSyntax;
    }

    public void SetFind(string value)
    {
        this.SearchSyntax = value;
    }

    public string GetReplacement()
    {
        return this.ColorSyntax;
    }

    public void SetReplacement(string value)
    {
        this.ColorSyntax = value;
    }
}
