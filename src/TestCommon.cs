/// <summary>
/// Holds fixed test values: two gold amounts, a static and writable array of three ascending clear
/// times, and a sample user ID string.
/// </summary>
public class TestCommon {

    //--------------------------------------------------------------------------------
    // const
    //--------------------------------------------------------------------------------  
    public const int LavelUpCharNeedGold = 30;
    public const int GachaCharNeedGold = 50;
    public static int[] testStarByClearTime = new int[] { 120, 150, 180 };
    public const string TestUserId = "sample_player";
}
