/// <summary>
/// Font size applied by CommonData.ChangeLabel.
/// </summary>
public enum LabelSize
{
    Small,
    Normal,
    Large,
    XLarge,
}
