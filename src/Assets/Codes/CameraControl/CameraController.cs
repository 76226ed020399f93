/*
 * Moves the camera between the pose recorded in Start and a set zoom-in pose. Zoom picks a
 * direction and turns the motion on. LateUpdate then eases the position toward the target each
 * frame while stepping the field of view, and stops once the height reaches the target.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Camera cam;
    public Vector3 zoomInPos;
    Vector3 zoomOutPos;
    public float zoomInFoV;
    float zoomOutFoV;
    bool zoom;
    bool zoomedIn, zoomedOut;
    public float zoomSpeed;

    private void Start()
    {
        zoomOutPos = transform.position;
        zoomOutFoV = cam.fieldOfView;
    }

    /// <summary>
    /// True zooms in and false zooms out, and the two direction flags never hold the same value.
    /// </summary>
    public void Zoom(bool inout)
    {
        if (inout)
        {
            zoomedIn = true;
            zoomedOut = false;
            zoom = true;
        }
        else
        {
            zoomedOut = true;
            zoomedIn = false;
            zoom = true;
        }
    }

    private void LateUpdate()
    {
        if (zoom)
        {
            if (zoomedIn)
            {
                // Zooming in is treated as gaining height, so the motion goes on only while the
                // camera is below the target y.
                if (transform.position.y < zoomInPos.y)
                {
                    transform.position = Vector3.Lerp(transform.position, zoomInPos, zoomSpeed * Time.deltaTime);
                    if(cam.fieldOfView > zoomInFoV)
                    {
                        // The field of view changes by a fixed 0.4 each frame, whatever the frame
                        // time, and only while the position is still moving.
                        cam.fieldOfView -= 0.4f;
                    }
                }
                else
                {
                    zoom = false;
                }
            }
            else if (zoomedOut)
            {
                if (transform.position.y > zoomOutPos.y)
                {
                    transform.position = Vector3.Lerp(transform.position, zoomOutPos, zoomSpeed * Time.deltaTime);
                    if (cam.fieldOfView < zoomOutFoV)
                    {
                        cam.fieldOfView += 0.4f;
                    }
                }
                else
                {
                    zoom = false;
                }
            }
        }
    }

    public void Captured(float w, float h, Texture2D tex)
    {

    }
}
