/// <summary>
/// The shield a stage enemy or boss spawns with, read by name from the stage table.
/// </summary>
public enum CharShieldType
{
    None,
    PhyShield,
    MagShield,
}
