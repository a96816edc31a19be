/// <summary>
/// Variant of the GDPR consent popup, passed to PopupGDPR_velrovo.Init.
/// </summary>
public enum GDPRPopupType
{
}
