/*
 * Saves a square screenshot around the player as a PNG in the persistent data folder. take renders
 * the given camera into an offscreen texture sized to the screen times multiply, and places an
 * overlay canvas near the crop's corner. It then reads back a square crop around the player. When
 * the sample pixel at (16,16) is pure black, the stored bsod texture is written instead. The
 * static Take methods forward to the scene's instance, and Awake sets up ScreenUtil from this
 * camera if needed.
 */
using UnityEngine;
using System;
using System.IO;

public class ScreenshotController : MonoBehaviour
{
    public int shotWidth = 512;
    public int shotHeight = 512;

    public float screenSizeMultiplier = 2;
    [SerializeField] private GameObject canvas;

    [SerializeField] private Texture2D bsod;

	void Awake()
	{
		if(!ScreenUtil.IsInit)
            ScreenUtil.Init(GetComponent<Camera>());
	}

    public static string ScreenShotName()
    {
        Debug.Log("SaveScreenshot:" + String.Format("{0}/dig-or-die.png",Application.persistentDataPath));
        return String.Format("{0}/dig-or-die.png", Application.persistentDataPath);
    }

    public static void Take(Vector3 player)
    {
        FindObjectOfType<ScreenshotController>().take(player);
    }

    public static void Take(Vector3 player, Camera camera, GameObject canvas, float multiply)
    {
        FindObjectOfType<ScreenshotController>().take(player, camera, canvas, multiply);
    }

    /// <summary>
    /// Converts a world offset from the camera so that ±ScreenUtil.Screen size maps to ±half the
    /// render size; the result is relative to the render's centre.
    /// </summary>
    Vector3 toScreenSpace(Vector3 position, float multiply)
    {
        var width = Screen.width * multiply;
        var height = Screen.height * multiply;
        var scr = ScreenUtil.Screen;
        position -= GetComponent<Camera>().transform.position;
        position.x /= scr.width;
        position.y /= scr.height;
        position.x *= width * 0.5f;
        position.y *= height * 0.5f;
        return position;
    }

    /// <summary>
    /// Converts the other way, but its input is measured from the render's bottom-left corner; z is
    /// kept.
    /// </summary>
    Vector3 fromScreenSpace(Vector3 position, float multiply)
    {
        var width = Screen.width * multiply;
        var height = Screen.height * multiply;
        var z = position.z;
        var scr = ScreenUtil.Screen;
        position.x -= width * 0.5f;
        position.y -= height * 0.5f;
        position.x /= width * 0.5f;
        position.y /= height * 0.5f;
        position.x *= scr.width;
        position.y *= scr.height;
        position += GetComponent<Camera>().transform.position;
        position.z = z;
        return position;
    }

    void take(Vector3 player, Camera camera, GameObject canvaz, float multiply)
    {
        bool scoreCanvaz = false;
        bool isDustmite = true;
        if (FindObjectOfType<PlayerController>() == null)
            isDustmite = false;

        var width = Screen.width * multiply;
        var height = Screen.height * multiply;

        // The crop is square with side min(shotWidth, render width): a 1080-wide screen at
        // multiply 2 renders 2160 wide and crops 512.
        var pixels = (int)Mathf.Min(shotWidth, width);
        var shotHeight = pixels;

        // A canvas with a Score child shows the current points, rebuilt now so the render includes
        // them.
        if (canvaz.transform.Find("Score") != null)
        {
            var score = canvaz.transform.Find("Score").GetComponent<tk2dTextMesh>();
            score.text = PlayerController.Points.ToString();
            score.ForceBuild();
            scoreCanvaz = true;
        }

        var scr = ScreenUtil.Screen;
        canvaz.SetActive(true);
        canvaz.transform.localScale = new Vector3(1f / width * pixels * scr.width * 0.5f, 1f / width * pixels * scr.width * 0.5f, 1);

        // With a player present and no score, the position passed in is taken as camera-relative.
        if (isDustmite && !scoreCanvaz)
            player += GetComponent<Camera>().transform.position;
        
        player = toScreenSpace(player, multiply);
        // Centres the crop on the player, converting from centre-relative to corner coordinates.
        var screenSize = new Rect ((width * 0.5f) + player.x - pixels * 0.5f, (height * 0.5f) + player.y - pixels * 0.5f, pixels, pixels);

        // Keeps the crop inside the render: with 2160 and 512, x = -100 becomes 0 and x = 1800
        // becomes 1648.
        screenSize.x = Mathf.Max(0, Mathf.Min(width - pixels, screenSize.x));
        screenSize.y = Mathf.Max(0, Mathf.Min(height - pixels, screenSize.y));

        if (isDustmite && !scoreCanvaz)
        {
            // The canvas corner goes 16 pixels inside the crop's corner.
            canvaz.transform.position = fromScreenSpace(new Vector3(screenSize.x + 16, screenSize.y + 16, 0), multiply);
            canvaz.transform.position -= GetComponent<Camera>().transform.position;
        }
        else
        {
            canvaz.transform.position = fromScreenSpace(new Vector3(screenSize.x + 16, screenSize.y + 16, 0), multiply);
            canvaz.transform.position += new Vector3(0, 0, 10);
        }

        var shot = new RenderTexture((int)width, (int)height, 24);
        camera.targetTexture = shot;
        camera.Render();

        var screenshot = new Texture2D(pixels, shotHeight, TextureFormat.RGB24, false);
        // ReadPixels copies from the active render texture into the texture's origin.
        RenderTexture.active = shot;
        screenshot.ReadPixels(screenSize, 0, 0);

        // Clearing both lets the camera draw to the screen again.
        camera.targetTexture = null;
        RenderTexture.active = null;
        canvaz.SetActive(false);

        Destroy(shot);

		Color color = screenshot.GetPixel(16, 16);
		if(color.r == 0 && color.g == 0 && color.b == 0)
		{
			// The analytics label is "Death" when a score canvas was filled, "Prize" otherwise.
			AnalyticsManager.BSOD(scoreCanvaz ? "Death" : "Prize");
			write(bsod);
		}
		else
		{
        	write(screenshot);
		}
		Destroy(screenshot);
    }

    /// <summary>
    /// Each shot overwrites the same file name.
    /// </summary>
    void write(Texture2D texture)
    {
        var bytes = texture.EncodeToPNG();
        var filename = ScreenShotName();

        File.WriteAllBytes(filename, bytes);
    }

    void take(Vector3 player)
    {        
        take(player, GetComponent<Camera>(), canvas, screenSizeMultiplier);
    }
}
