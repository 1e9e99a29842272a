/*
 * Drives scenes through the host frame by frame and checks short-lived effects: explosions,
 * shells, pickups, the timer and rain light, a frame animator, and the orbiting camera. Most tests
 * load a level with Level, call Calm, place prefab clones with At, then advance game time with Run
 * or Until before asserting on what remains. The animator test registers and starts its own scene
 * 5 instead. The camera test runs Program.Main over scripted console commands and reads the camera
 * numbers back from the printed text.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectTests : Play
{
	static GameObject At(GameObject prefab, Vector3 position) => (GameObject)Object.Instantiate(prefab, position, Quaternion.identity);

	[Fact]
	public void ExplosionsFlashesAndShellsPlayTheirPartAndGo()
	{
		Pcar p = Level();
		Calm();
		GameObject boom = At(p.die_bomb, p.transform.position), health = At(p.hit_utility[0], p.transform.position), coin = At(p.hit_utility[1], p.transform.position);
		GameObject shell = At(p.bullet_hole, p.transform.position);
		// Parenting the shell to the player makes its later unparenting visible: the parent must
		// still be the player at 0.2 s and null by 0.6 s.
		shell.transform.parent = p.transform;
		Run(0.2f);
		Assert.True(boom.audio.isPlaying && boom.audio.clip.name.StartsWith("boom"));
		Assert.True(shell.renderer.material.color.b < 0.8f);
		Assert.Same(p.transform, shell.transform.parent);
		Run(0.4f);
		Assert.Null(shell.transform.parent);
		Run(0.5f);
		// These == checks use the Object operator, so a destroyed object equals null even though
		// the variable still holds it; everything here must be gone 1.1 s after it was placed.
		Assert.True(boom == null && health == null && coin == null && shell == null);
	}

	[Fact]
	public void PickupsEaseSpinAndPulseTimersScrollAndRainFlashesWithThunder()
	{
		Pcar p = Level();
		Calm();
		// The pickup starts 8 to the right, 5 up and 30 ahead of the player; within 0.5 s it must
		// drop, move ahead in z, turn, and scale to between 1.01 and 1.5.
		GameObject pickup = At(Prefab(0, 0).GetComponent<enemy_car1>().coin[1], p.transform.position + new Vector3(8, 5, 30));
		Vector3 start = pickup.transform.position;
		Quaternion turn = pickup.transform.rotation;
		Run(0.5f);
		Assert.True(pickup.transform.position.y < start.y && pickup.transform.position.z > start.z);
		Assert.NotEqual(turn, pickup.transform.rotation);
		Assert.InRange(pickup.transform.localScale.x, 1.01f, 1.5f);
		pickup.GetComponent<coin>().coin_hit = true;
		// 0.04 s is two steps of Time.fixedDeltaTime, and the pickup must be gone within them once
		// coin_hit is set.
		Run(0.04f);
		Assert.True(pickup == null);
		Assert.True(Find("timer").renderer.material.mainTextureOffset.y < 0);
		Light rain = Find("Rain").GetComponent<Light>();
		// The rain light must reach intensity 1.5 with its audio playing inside the limit given to
		// Until, then fall back to about 0.6 after another 1.5 s.
		Assert.True(Until(() => rain.intensity >= 1.5f, 15) && rain.audio.isPlaying);
		Run(1.5f);
		Assert.InRange(rain.intensity, 0.59f, 0.61f);
	}

	[Fact]
	public void AnimatiorStepsFramesOnAMeshAndLogsAGifOutOfRange()
	{
		// Scene 5 holds a mesh whose animator has one gif of two frames, so the texture changes
		// between the two 0.1 s checks.
		Host.Register(5, "gifs", () =>
		{
			var mesh = new GameObject("mesh");
			mesh.AddComponent<MeshRenderer>().sharedMaterial = new Material("screen");
			mesh.AddComponent<animatior>().gifs.Add(new animatior.Gifs { frames = new Texture[] { new Texture2D("f0"), new Texture2D("f1") } });
			// This animator has no gifs, yet currnetPlay points at index 2, so the test expects
			// its log line.
			new GameObject("none").AddComponent<animatior>().currnetPlay = 2;
		});
		Host.Start(5);
		Run(0.1f);
		Material screen = Find("mesh").renderer.sharedMaterial;
		Texture frame = screen.mainTexture;
		Run(0.1f);
		Assert.NotEqual(frame, screen.mainTexture);
		Assert.Contains("Currnet Gif is Null!", Host.log);
	}

	// Plays typed commands through the host program; returns the numbers of each camera line that show printed.
	float[][] Cameras(string commands)
	{
		// The commands go in as standard input and what Main prints is captured; the console
		// writer is put back in finally even if Main throws.
		System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		TextWriter console = System.Console.Out;
		var output = new StringWriter();
		System.Console.SetIn(new StringReader(commands));
		System.Console.SetOut(output);
		try { Program.Main(); }
		finally { System.Console.SetOut(console); }
		string[] lines = output.ToString().Split('\n');
		// Exactly one line may start with "commands:", so a second printing of it fails the test.
		Assert.Single(lines, l => l.StartsWith("commands:"));
		// Each camera line becomes the signed decimals it contains, so a line such as "  camera 1
		// 2.5 -3" gives 1, 2.5 and -3.
		return lines.Where(l => l.StartsWith("  camera")).Select(l =>
			System.Text.RegularExpressions.Regex.Matches(l, @"-?\d+(\.\d+)?").Select(m => float.Parse(m.Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray()).ToArray();
	}

	[Fact]
	public void CameraAroundOrbitsTheCarAndZoomsInWhileDragged()
	{
		// Four show commands give four camera lines: after 15 s, after 1 more s, after 2 s of
		// dragging with Mouse X at 2, and 3 s after the release.
		float[][] cams = Cameras("run 15\nshow\nrun 1\nshow\nhold mouse0\naxis Mouse X 2\nrun 2\nshow\nrelease mouse0\nrun 3\nshow\n");
		Vector3 target = Find("CreateCar").transform.position;
		Vector3[] at = cams.Select(n => new Vector3(n[0], n[1], n[2])).ToArray();
		Assert.NotEqual(at[0], at[1]);
		// The first two positions differ but lie at the same distance from the car, within 0.02,
		// so the camera has circled it.
		Assert.Equal(Vector3.Distance(at[0], target), Vector3.Distance(at[1], target), 0.02f);
		// The seventh number must drop below 55 while mouse0 is held and rise above 59 three
		// seconds after the release.
		Assert.True(cams[2][6] < 55 && cams[3][6] > 59);
	}
}
