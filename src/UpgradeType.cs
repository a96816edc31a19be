/// <summary>
/// The kind of upgrade a CharUpgradeItem row performs.
/// </summary>
public enum UpgradeType
{
    Evolve,
    Transcend,
}
