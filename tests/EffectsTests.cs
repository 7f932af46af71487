/*
 * Checks effect, reel, mesh and tool components one at a time on the menu scene. Objects are built
 * and wired through harness commands. "new Name Components" creates an object, "set
 * Object.Component.field value" sets a field, and "frames n" steps the engine; after that, rates,
 * positions and flags are read back. The screenshot test runs from a scratch working directory so
 * that the picture lands in its own Assets folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests : Harness
{
	/// <summary>
	/// Two frames let the menu scene finish starting before each test builds on it.
	/// </summary>
	public EffectsTests() { Do("frames 2"); }

	static T On<T>(string name) => GameObject.Find(name).GetComponent<T>();

	[Fact]
	public void EffectsTurnScalePlayAndMoveAtTheirRates()
	{
		Assert.Equal(6.4f * 0.2f, GameObject.Find("Background").transform.localScale.x, 3);
		Do("new Rot ActRotatorExample", "new Beam GUIBeamSpinner", "set Beam.GUIBeamSpinner.speed 2",
			"new Beam2 PrizeBeamSpinController", "set Beam2.PrizeBeamSpinController.spinSpeed 90",
			"new Anim tk2dSpriteAnimator CharAnimationController", "new Cube MeshRenderer", "new Demo SimpleTween",
			"set Demo.SimpleTween.cube Cube", "frames 30");
		Assert.Equal(5, GameObject.Find("Rot").transform.eulerAngles.y, 1);
		Assert.Equal(60, GameObject.Find("Beam").transform.eulerAngles.z, 1);
		Assert.Equal(90, GameObject.Find("Beam2").transform.eulerAngles.z, 1);
		// Play is the menu object that is clicked to start; its sprite pulses between 1.8 and 2.1,
		// and not sitting at 1.8 shows that it has moved.
		var pulse = On<tk2dSprite>("Play").scale.x;
		Assert.InRange(pulse, 1.8f, 2.1f);
		Assert.NotEqual(1.8f, pulse);
		var anim = On<CharAnimationController>("Anim");
		int clip = anim.currentAnimation;
		// The clip must hold for 55 frames in a row, so the controller must not switch animations
		// within that span.
		for (int i = 0; i < 55; i++)
		{
			Do("frames 1");
			Assert.Equal(clip, anim.currentAnimation);
		}
		Assert.True(anim.isAnimation);
		var cube = GameObject.Find("Cube");
		// The tween has moved the cube along x and lowered the red channel of its material colour.
		Assert.InRange(cube.transform.position.x, 0.1f, 9);
		Assert.True(cube.GetComponent<Renderer>().material.color.r < 1);
	}

	[Fact]
	public void AReelWrapsItsPositionAndStopsOnItsPrize()
	{
		Do("new Reel MachineLine", "set Reel.MachineLine.Prize 7", "frames 90");
		var reel = On<MachineLine>("Reel");
		Assert.False(reel.IsRunning);
		// Setting Prize on a stopped reel jumps straight to that symbol without spinning again.
		reel.Prize = 2;
		Assert.Equal(2, reel.current);
		Assert.False(reel.IsRunning);
		// The rotations are compared by where they send the up vector, so equal orientations
		// written with different Euler angles still match.
		Assert.True((reel.transform.rotation * Vector3.up - Quaternion.Euler(144, 0, 90) * Vector3.up).magnitude < 1e-3f);
	}

	[Fact]
	public void WavesDeformAndPullBackAndTheInspectorFlagsFireOnce()
	{
		Do("new Drop MeshFilter Rigidbody2D DribController", "new Drop/Particles ParticleSystem",
			"set Drop.DribController.isAutoVelocity True", "set Drop.DribController.mul 0.5", "frames 10");
		var drop = On<DribController>("Drop");
		// With automatic velocity, the first vertex is offset opposite to the body's vertical
		// velocity.
		Assert.Equal(-drop.vel.y, drop.mesh.vertices[0].y, 3);
		var go = new GameObject("Wave");
		// The fields are set while the object is inactive, so they are in place before the wave
		// component is first enabled.
		go.SetActive(false);
		go.AddComponent<MeshFilter>();
		var wave = go.AddComponent<MeshWaveDeform>();
		wave.isVertexMorphing = true;
		wave.scale = 1;
		go.SetActive(true);
		Do("frames 1");
		var mesh = go.GetComponent<MeshFilter>().mesh;
		var vertices = mesh.vertices;
		// Vertex 60 is raised by one unit; 15 frames later the wave has pulled it most of the way
		// back, to between 0.1 and 0.5.
		vertices[60] += new Vector3(0, 1, 0);
		mesh.vertices = vertices;
		Do("frames 15");
		Assert.InRange(mesh.vertices[60].y, 0.1f, 0.5f);
		// The one-shot inspector flags are set together; after one frame each has cleared itself,
		// morphPoints has produced 3 poles, and the period set here is kept.
		wave.check.vertex = 5;
		wave.check.dimension = 2;
		wave.check.period = 3;
		wave.isNotRenew = true;
		wave.isWriteVertex = true;
		wave.morphPoints = 3;
		wave.isResetPoints = true;
		Do("frames 1");
		Assert.Equal(3, wave.poles.Length);
		Assert.False(wave.isWriteVertex || wave.isNotRenew || wave.isResetPoints);
		Assert.Equal(3, wave.check.period);
		// An index of 999 and then one of 500 both end up clamped to the mesh's last vertex.
		wave.check.vertex = 999;
		Do("frames 1");
		wave.isNotRenew = true;
		wave.check.vertex = 500;
		wave.isWriteVertex = true;
		Do("frames 1");
		Assert.Equal(mesh.vertexCount - 1, wave.check.vertex);
		Assert.DoesNotContain("exception", Printed);
	}

	[Fact]
	public void ToolsShowTasksResetValuesAndReportMoney()
	{
		// Tasks are separated by "|" and fields by ";"; only the task with isShow=True is drawn as
		// a box.
		Do("new Todo tool_TodoList", "set Todo.tool_TodoList.tasks setName=Art;text=Moles;isShow=True|setName=Code;text=Fix;isShow=False", "frames 1", "look");
		Assert.Contains("box: Art / Moles", Printed);
		Assert.DoesNotContain("box: Code", Printed);
		Soomla.Store.StoreInventory.GiveItem("bestScore_Id", 40);
		// Watching the ad through the shells button leaves 20 shells stored, and the wallet
		// reports them.
		Do("click ShellsButton", "click ViewAds", "new Reset SoomlaValueReset", "new Wallet GAMEMoneyController", "frames 2");
		Assert.Equal(40, On<SoomlaValueReset>("Reset").bestScore);
		Assert.Equal("Stored: 20, in catch: 0", On<GAMEMoneyController>("Wallet").moneyOnCatch);
		// Each reset flag gets its own frame; afterwards shells and best score are both 0.
		Do("set Reset.SoomlaValueReset.resetMoney True", "frames 1", "set Reset.SoomlaValueReset.resetBestScore True", "frames 1");
		Assert.Equal(0, Balance("currency_shell") + Balance("bestScore_Id"));
		PlayerPrefs.SetInt("tutorialIsDone", 1);
		// clearAll also deletes the PlayerPrefs keys and shows its message in ErrorText.
		Do("set Reset.SoomlaValueReset.clearAll True", "frames 1");
		Assert.False(PlayerPrefs.HasKey("tutorialIsDone"));
		Assert.Equal("ALL DATA CLEARED", GameObject.Find("ErrorText").GetComponent<tk2dTextMesh>().text);
	}

	[Fact]
	public void TheKillersSpotIsCaptured()
	{
		// The screenshot is written under Assets in the working directory, so the test moves into
		// a fresh temp folder and restores the old directory in finally.
		var folder = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(folder, "Assets"));
		var cwd = Directory.GetCurrentDirectory();
		Directory.SetCurrentDirectory(folder);
		try
		{
			Do("click Play");
			Assert.True(Until(() => Engine.sceneName == "Game"));
			// The tap starts the run, and the screenshot camera is switched on before the ghost is
			// placed on the character.
			Do("frames 3", "press 360 200", "release", "set ScreenshotCamera.GAMEScreenshotCamera.enabled True");
			Spawn<GhostObstacle>(Player.transform.position);
			Do("frames 3");
			var png = File.ReadAllBytes(Path.Combine(folder, "Assets", "screenShot111.png"));
			// The first four bytes are the PNG signature; bytes 16 to 19 hold the big-endian
			// width, and its low two bytes give 512.
			Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
			Assert.Equal(512, png[19] | png[18] << 8);
			Assert.DoesNotContain("out of bounds", Printed);
		}
		finally { Directory.SetCurrentDirectory(cwd); }
	}
}
