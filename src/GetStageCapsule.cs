/*
 * Only exposes a sprite and a count label; it has no logic.
 */
using UnityEngine;

public class GetStageCapsule : MonoBehaviour 
{
  public UISprite capsuleSprite;
  public UILabel countLabel;
}
