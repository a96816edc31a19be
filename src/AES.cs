// Stand-in for the game's table cipher. There is no working decoder here and nothing is decoded:
// Decrypt hands back the text it is given, so the tables ship as plain '|'-separated text.

/// <summary>
/// The cipher the tables' text passes through; keys are placeholders and Decrypt returns its input.
/// </summary>
public class AES
{
    public AES(string key, string iv)
    {
    }

    public string Decrypt(string text)
    {
        return text;
    }
}
