using UnityEngine;

/// <summary>
/// This is an extended version of tk2dSpriteAnimator that ignores Time.timeScale
/// </summary>

[AddComponentMenu("2D Toolkit/UI/Core/tk2dUISpriteAnimator")]
public class tk2dUISpriteAnimator : tk2dSpriteAnimator
{
	/// <summary>
	/// Advances by tk2dUITime.deltaTime rather than scaled time, so the animation keeps playing
	/// while Time.timeScale is 0.
	/// </summary>
	public override void LateUpdate()
	{
		UpdateAnimation( tk2dUITime.deltaTime );
	}
}
