/*
 * Once a second, resets the assigned camera to its default projection, renders it, and moves this
 * object by half the camera's pixel size plus the offsets.
 */
using UnityEngine;

public class LandscapePos : MonoBehaviour
{
    public Camera camera;
    public UICamera uiCamera;
    public UIPanel uiPanel;

    public float widthOffset;
    public float heightOffset;

    void Start()
    {
        InvokeRepeating("DumpPos", 1f, 1f);
    }

    void DumpPos()
    {       
        camera.ResetAspect();
        camera.ResetFieldOfView();
        camera.ResetCullingMatrix();
        camera.ResetProjectionMatrix();
        camera.ResetWorldToCameraMatrix();
        
        
        camera.Render();
        
        // With a 1920x1080 camera and zero offsets this gives a local position of (540, 960, 0).
        transform.localPosition = new Vector3((float)(camera.pixelHeight /2f + heightOffset), (float)(camera.pixelWidth / 2f + widthOffset) , 0f);
    }
}
