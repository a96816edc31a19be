/*
 * Switches a puzzle trail effect's look to match the kind of point it carries. Each of the five
 * listed point types picks its own sprite name and one trail colour, which is applied to both ends
 * of the trail. Any other type leaves the sprite and the trail as they were.
 */
using UnityEngine;
using System.Text;

public class PuzzleTrailEff : MonoBehaviour {
    public UISprite effSprite;

    public TrailRenderer effTrail;

    /// <summary>
    /// Reused builder: each case appends a name, takes the string, then sets Length to 0 so the
    /// next call starts from an empty buffer.
    /// </summary>
    StringBuilder _sb = new StringBuilder();


    public void UpdateSprite(PuzzlePointType type) {
        switch (type) {
            case PuzzlePointType.MP: {
                    effSprite.spriteName = _sb.Append("img_puzzle_01").ToString();
                    _sb.Length = 0;

                    // Start and end colours get the same value, so the trail keeps one colour
                    // along its whole length.
                    effTrail.startColor = MySprites.HexToColor("0000FFFF");
                    effTrail.endColor = MySprites.HexToColor("0000FFFF");
                }
                break;
            case PuzzlePointType.SP: {
                    effSprite.spriteName = _sb.Append("img_puzzle_02").ToString();
                    _sb.Length = 0;

                    effTrail.startColor = MySprites.HexToColor("FF56ECFF");
                    effTrail.endColor = MySprites.HexToColor("FF56ECFF");
                }
                break;
            case PuzzlePointType.AP: {
                    effSprite.spriteName = _sb.Append("img_puzzle_03").ToString();
                    _sb.Length = 0;

                    effTrail.startColor = MySprites.HexToColor("56FF57FF");
                    effTrail.endColor = MySprites.HexToColor("56FF57FF");
                }
                break;
            case PuzzlePointType.Atk: {
                    effSprite.spriteName = _sb.Append("img_puzzle_04").ToString();
                    _sb.Length = 0;

                    effTrail.startColor = MySprites.HexToColor("FF5656FF");
                    effTrail.endColor = MySprites.HexToColor("FF5656FF");
                }
                break;
            case PuzzlePointType.Gold: {
                    effSprite.spriteName = _sb.Append("img_puzzle_05").ToString();
                    _sb.Length = 0;

                    effTrail.startColor = MySprites.HexToColor("DAFF56FF");
                    effTrail.endColor = MySprites.HexToColor("DAFF56FF");
                }
                break;
        }                
    }
}
