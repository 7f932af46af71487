using System.IO;
using UnityEngine;

public class GAMEScreenshotCamera : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

	public void TakeScreenshot(Vector3 poz)
    {
        if (!enabled) return;
        // A z of -10 keeps the camera in front of the scene at the given x and y.
        transform.position = new Vector3(poz.x, poz.y, -10);
        var cam = GetComponent<Camera>();
        cam.enabled = true;
		cam.Render();

		Texture2D screenShot = new Texture2D(512, 512, TextureFormat.RGB24, false);
		// Reads the 512x512 area around the centre of the camera's pixel rect, where the killer is.
		Vector3 corner = correctPoz(new Vector3(cam.pixelRect.center.x - 256, cam.pixelRect.center.y - 256, 0));
		screenShot.ReadPixels(new Rect(corner.x, corner.y, 512, 512), 0, 0);
		screenShot.Apply();

		byte[] bytes = screenShot.EncodeToPNG();
		Destroy(screenShot);
        string filename = "Assets/" + "screenShot111" + ".png";
        File.WriteAllBytes(filename, bytes);
    }

	private Vector3 correctPoz(Vector3 t)
    {
		// Limits the position so that a 512-pixel area stays on screen.
		t.x = Mathf.Min(Screen.width - 512, t.x);
		t.y = Mathf.Min(Screen.height - 512, t.y);
        return t;
    }
}
