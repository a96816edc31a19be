/// <summary>
/// Variant of the GDPR consent popup, passed to PopupGDPR_velrovo.Init.
/// </summary>
public enum GDPRPopupType
{
    Setting,        // opened from the settings window
}
