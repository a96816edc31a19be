/// <summary>
/// A character's attribute, shown as an icon by MySprites.GetAttributeImageName.
/// </summary>
public enum CharAttribute
{
    Light,
    Dark,
}
