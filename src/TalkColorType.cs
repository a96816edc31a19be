/// <summary>
/// Text colour of a talk line, mapped to a colour by MySprites.GetTalkColor.
/// </summary>
public enum TalkColorType
{
    Normal,
    Emphasis,
    GameCode,
    GameTip,
    Meme,
    Special,
}
