/*
 * Fits the camera on this object to the screen shape. Awake stores width divided by height in the
 * shared GlobalClass.GameClass.f_screenScale, and Start reads it back to pick an orthographic size
 * and local position by band of that ratio.
 */
using UnityEngine;

public class MainCameraScale : MonoBehaviour
{
	void Awake ()
	{
        GlobalClass.GameClass.f_screenScale = (float)Screen.width / (float)Screen.height;
	}

    void Start()
    {
        // A 1920 by 1080 screen gives about 1.78 and lands here; the next band sets the same
        // values.
        if (GlobalClass.GameClass.f_screenScale > 1.7)
        {
            this.GetComponent<Camera>().orthographicSize = 3.15f;
            this.GetComponent<Transform>().localPosition = new Vector3(0.92f, 0.10f, -10);
        }
        else if (GlobalClass.GameClass.f_screenScale > 1.61f && GlobalClass.GameClass.f_screenScale < 1.7f)
        {
            this.GetComponent<Camera>().orthographicSize = 3.15f;
            this.GetComponent<Transform>().localPosition = new Vector3(0.92f, 0.10f, -10);
        }
        else if (GlobalClass.GameClass.f_screenScale > 1.4f && GlobalClass.GameClass.f_screenScale < 1.6f)
        {
            this.GetComponent<Camera>().orthographicSize = 3.46f;
            this.GetComponent<Transform>().localPosition = new Vector3(0.92f, 0.09f, -10);
        }
        else if (GlobalClass.GameClass.f_screenScale > 1.59f && GlobalClass.GameClass.f_screenScale < 1.61f)
        {
            // Ratios from 1.59 up to 1.6 are taken by the band above, so this one is reached only
            // above 1.6 and below 1.61.
            this.GetComponent<Camera>().orthographicSize = 3.26f;
            this.GetComponent<Transform>().localPosition = new Vector3(0.92f, 0.09f, -10);
        }
        else if (GlobalClass.GameClass.f_screenScale < 1.4f)
        {
            this.GetComponent<Camera>().orthographicSize = 3.8f;
            this.GetComponent<Transform>().localPosition = new Vector3(0.92f, 0.03f, -10);
        }
    }
}
