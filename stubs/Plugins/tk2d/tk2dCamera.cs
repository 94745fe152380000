// Stand-in for 2D Toolkit's tk2dCamera: a camera whose world unit is a screen pixel, measured from
// the screen's lower left, where the camera stands. ZoomFactor scales the view of the engine
// Camera on the same object (twice the zoom shows half the height); CameraSettings keeps the
// viewport rectangle, in fractions of the screen.
using System;
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    [SerializeField] private float zoomFactor = 1f;
    [SerializeField] private tk2dCameraSettings cameraSettings = new tk2dCameraSettings();

    private void Awake()
    {
        Camera cam = GetComponent<Camera>();
        if (cam != null)
            cam.positionOnScreen = Vector2.zero;
    }

    public float ZoomFactor
    {
        get { return zoomFactor; }
        set
        {
            Camera cam = GetComponent<Camera>();
            if (cam != null)
                cam.orthographicSize = cam.orthographicSize * zoomFactor / value;
            zoomFactor = value;
        }
    }

    public tk2dCameraSettings CameraSettings
    {
        get { return cameraSettings; }
    }
}

[Serializable]
public class tk2dCameraSettings
{
    public Rect rect = new Rect(0f, 0f, 1f, 1f);
}
