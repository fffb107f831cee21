/*
 * Does the same aspect-ratio fitting as MainCameraScale with its own sizes and positions: Awake
 * stores width over height in GlobalClass.GameClass.f_screenScale, and Start picks the camera's
 * orthographic size and local position by band.
 */
using UnityEngine;

public class MainCameraScale2 : MonoBehaviour
{
    void Awake()
    {
        GlobalClass.GameClass.f_screenScale = (float)Screen.width / (float)Screen.height;
    }

    void Start()
    {
        if (GlobalClass.GameClass.f_screenScale > 1.7)
        {
            this.GetComponent<Camera>().orthographicSize = 3.2f;
            this.GetComponent<Transform>().localPosition = new Vector3(0.82f, -0.06f, -10);
        }
        else if (GlobalClass.GameClass.f_screenScale > 1.61f && GlobalClass.GameClass.f_screenScale < 1.7f)
        {
            this.GetComponent<Camera>().orthographicSize = 3.2f;
            this.GetComponent<Transform>().localPosition = new Vector3(0.82f, -0.06f, -10);
        }
        else if (GlobalClass.GameClass.f_screenScale > 1.59f && GlobalClass.GameClass.f_screenScale < 1.61f)
        {
            // This band is tested before the 1.4 to 1.6 one, so it takes every ratio above 1.59
            // and below 1.61; a 16:10 screen, exactly 1.6, gets size 3.29.
            this.GetComponent<Camera>().orthographicSize = 3.29f;
            this.GetComponent<Transform>().localPosition = new Vector3(0.82f, -0.06f, -10);
        }
        else if (GlobalClass.GameClass.f_screenScale > 1.4f && GlobalClass.GameClass.f_screenScale < 1.6f)
        {
            // Reached for ratios above 1.4 up to 1.59, such as 3:2 at 1.5.
            this.GetComponent<Camera>().orthographicSize = 3.5f;
            this.GetComponent<Transform>().localPosition = new Vector3(0.82f, -0.08f, -10);
        }
        else if (GlobalClass.GameClass.f_screenScale < 1.4f)
        {
            this.GetComponent<Camera>().orthographicSize = 4;
            this.GetComponent<Transform>().localPosition = new Vector3(0.82f, -0.09f, -10);
        }
    }
}
