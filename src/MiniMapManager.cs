using UnityEngine;

/// <summary>
/// The minimap's scale: how a world x along the stage maps onto the minimap strip and back, and how
/// far the camera frame (miniMapCameraSprite) may slide; set up for each stage.
/// </summary>
public class MiniMapManager : MonoBehaviour
{
    public static MiniMapManager instance;

    public UISprite miniMapSprite;
    public UISprite miniMapCameraSprite;

    // frame x on the strip = world x * MiniMapRatio + CameraCenterModify;
    // world x = frame x / MiniMapRatio + CameraCenterDragModify.
    public float MiniMapRatio = 1f;
    public float CameraCenterModify = 0f;
    public float CameraCenterDragModify = 0f;
    // The width of the UI root in UI units: pointer pixels times this over Screen.width.
    public float UIRootContentWidth = 720f;
    // The furthest the frame's centre goes to the right.
    public float MiniMapDistance = 0f;
    public float MiniMapRightMargin = 0f;
    public float MiniMapRightDragMargin = 0f;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    /// <summary>
    /// The strip stands for the stage from leftX over battleLength; the frame is as wide on the
    /// strip as the camera's view (viewWidth) is in the world.
    /// </summary>
    public void InitMiniMap(float leftX, float battleLength, float viewWidth)
    {
        UIRootContentWidth = Screen.width * UIRoot.GetPixelSizeAdjustment(gameObject);

        MiniMapRatio = battleLength > 0f ? miniMapSprite.width / battleLength : 1f;
        CameraCenterModify = -leftX * MiniMapRatio;
        CameraCenterDragModify = leftX;

        miniMapCameraSprite.width = Mathf.Max(2, Mathf.RoundToInt(viewWidth * MiniMapRatio));

        MiniMapDistance = miniMapSprite.width - miniMapCameraSprite.width / 2f;
        MiniMapRightMargin = miniMapCameraSprite.width / 2f;
        MiniMapRightDragMargin = miniMapCameraSprite.width / 2f;
    }
}
