/// <summary>
/// Colour and outline style applied by CommonData.ChangeLabel.
/// </summary>
public enum LabelType
{
    Normal,
    Point,
    Point2,
    Disable,
    TabNormal,
    TabPoint,
    Info,
    Title,
    Mana,
    Cost,
}
