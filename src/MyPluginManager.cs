/// <summary>
/// Calls into the native plugin. There is none here, so the country is unknown.
/// </summary>
public static class MyPluginManager
{
    /// <summary>
    /// The device's country code, or "empty" when it is unknown.
    /// </summary>
    public static string GetCountryCode()
    {
        return "empty";
    }
}
