/*
 * Only exposes a sprite and a count label; it has no logic.
 */
using UnityEngine;

public class GetStageGold : MonoBehaviour 
{
  public UISprite goldSprite;
  public UILabel countLabel;
}
