/*
 * Places a best-score marker at the height matching the stored best score and fades it away when
 * the current points come within 2 of it. Restart also marks the tutorial done on first run and
 * plays it. Update checks the points every frame and fires the animation once per Restart. Play
 * lets other code fire the animation on the scene's instance.
 */
using UnityEngine;

public class BestScore : MonoBehaviour
{
	tk2dTextMesh text;
	tk2dTiledSprite line;
	int best;
	bool active;
	
	void Awake()
	{
		text = transform.GetComponentInChildren<tk2dTextMesh>();
		line = transform.GetComponentInChildren<tk2dTiledSprite>();
		text.text = I2.Loc.ScriptLocalization.Get("NewHighscore");
	}
	
	public void Restart()
	{
		if (PlayerPrefs.GetInt("tutorialIsDone") == 0) {
			PlayerPrefs.SetInt("tutorialIsDone", 1);
			PlayerPrefs.Save();

			var anim = FindObjectOfType<AnimationTutorial>();
			if (anim != null)
				anim.Play();
		}

		best = Soomla.Store.StoreInventory.GetItemBalance("bestScore_Id");
		// Scores of 10 or less hide the marker by moving it to y=1000, and Update stays idle.
		if(best > 10)
		{
			transform.position = new Vector3(0, PlayerController.PointsToDistance(best) , 0);
			// Undoes the offsets and transparency left by the previous animation.
			text.transform.localPosition = new Vector3();
			line.transform.localPosition = new Vector3();
			text.color = Color.white;
			line.color = Color.white;
			active = true;
		}
		else
		{
			active = false;
			transform.position = new Vector3(0, 1000, 0);
		}
	}
	
	void Update()
	{
		// With best 50, this fires once Points is above 48, and clearing active stops it from
		// firing again.
		if(active && best - PlayerController.Points < 2)
		{
			Animation();
			active = false;
		}
	}

	public void Animation()
	{
			var flow = new GoTweenFlow();
			flow.insert(0, Go.to(text.transform, 0.25f, new GoTweenConfig().localPosition(new Vector3(0,  1, 0))))
			.insert(0, Go.to(text, 0.22f, new GoTweenConfig().colorProp("color", new Color(1,1,1, 0))))
			.insert(0, Go.to(line.transform, 0.25f, new GoTweenConfig().localPosition(new Vector3(0,  - 1, 0))))
			.insert(0, Go.to(line, 0.22f, new GoTweenConfig().colorProp("color", new Color(1,1,1, 0))));
			flow.autoRemoveOnComplete = true;
			flow.restart();
		GetComponent<GAMESfxPlayer>().PlaySFX();
	}

	public static void Play()
	{
		var component = FindObjectOfType<BestScore>();
		if (component != null)
			component.Animation();
	}
}
