/*
 * Sets the attached camera's vertical field of view from the screen aspect ratio rounded to one
 * decimal, narrowing it as screens widen.
 */
using UnityEngine;

public class cam_ratio : MonoBehaviour {
    private Camera camera;
    private float aspectRatioDecimal;
    // Use this for initialization
    void Start () {
        camera = GetComponent<Camera>();
        aspectRatioDecimal = (float)Screen.width / Screen.height;
        // A 1920x1080 screen gives 1.777, which rounds to 1.8 and picks 57.2. Ratios with no
        // entry, such as 1.4 or any portrait ratio, fall back to 60.
        aspectRatioDecimal = Mathf.Round(aspectRatioDecimal * 10) / 10;
        if (aspectRatioDecimal ==1.3f)
        camera.fieldOfView = 65f;
        else if(aspectRatioDecimal==1.5f)
            camera.fieldOfView = 61.6f;
        else if(aspectRatioDecimal==1.6f)
            camera.fieldOfView = 60f;
        else if(aspectRatioDecimal==1.7f)
            camera.fieldOfView = 59f;
        else if(aspectRatioDecimal==1.8f)
            camera.fieldOfView = 57.2f;
        else if(aspectRatioDecimal==1.9f)
            camera.fieldOfView = 55.5f;
        else if(aspectRatioDecimal==2f)
            camera.fieldOfView = 54.2f;
        else if(aspectRatioDecimal>=2.1f)
            camera.fieldOfView = 53f;
        else
            camera.fieldOfView = 60f;
    }
}
