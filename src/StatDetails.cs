/// <summary>
/// A value with the team buffs of one BuffType applied (BuffUtils.GetTotalStatDetails): the value
/// given, the buff percent summed, and the result.
/// </summary>
public struct StatDetails
{
    public double org;
    public double buffPercent;
    public double total;
}
