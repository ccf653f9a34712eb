/*
 * Drives the prototype scene one frame per input line through Program.Play, then checks the
 * objects' positions, the log and the on-screen text. xUnit makes a new instance for each test, so
 * the constructor rebuilds the scene every time; LoadLevel clears the scene list before building
 * it. Play sends Console output to a StringWriter, so whatever Debug.Log prints during those
 * frames comes back as a string. At finds objects by name, and copies carry the "(Clone)" suffix
 * that Instantiate adds.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	public GameTests ()
	{
		Program.Register ();
		Application.LoadLevel ("prototype");
	}

	// Plays one frame per line and returns what the log said
	static string Play (params string[] lines)
	{
		var log = new StringWriter ();
		// Each call installs a new writer, so the returned text covers only this call's frames;
		// the writer stays installed after it returns.
		Console.SetOut (log);
		foreach (var line in lines)
			Program.Play (line);
		return log.ToString ();
	}

	/// <summary>
	/// Positions come from Vector3.ToString with two decimals in the invariant culture, for example
	/// "(2.50, 0.50, 0.00)", and they keep the order of the scene list.
	/// </summary>
	static string[] At (string name) => GameObject.scene.Where (g => g.name == name).Select (g => g.transform.localPosition.ToString ()).ToArray ();

	static readonly string[] Enemies = { "(0.00, 0.00, 0.00)", "(2.00, 0.00, 0.00)", "(4.00, 0.00, 0.00)", "(6.00, 0.00, 0.00)" };

	/// <summary>
	/// An empty line is a frame with no button held and no touch.
	/// </summary>
	static string[] Frames (int count) => Enumerable.Repeat ("", count).ToArray ();

	[Fact]
	public void EnemiesLineUp ()
	{
		Play ("");
		Assert.Equal (Enemies, At ("Enemy(Clone)"));
	}

	[Fact]
	public void SlashIsDrawnAndStruck ()
	{
		// The camera maps a screen point to ((x-400)/100, (y-300)/100), so these four points are
		// (0,0), (0.5,0), (2,0) and (3,1) in the world.
		Assert.Equal ("radian=-90\nradian=-45\n", Play ("m 400 300", "m 450 300", "m 600 300", "m 700 400"));
		var lines = new[] { "(0.00, 0.00, 0.00)", "(1.00, 0.00, 0.00)", "(2.50, 0.50, 0.00)" };
		Assert.Equal (lines, At ("Line(Clone)"));
		var last = GameObject.scene.Last ().transform;
		Assert.Equal ("(1.41, 1.00, 1.00)", last.localScale.ToString ());
		Assert.Equal ("(0.00, 0.00, -45.00)", last.eulerAngles.ToString ());
		Assert.Contains ("リセットしました", Play (""));
		Assert.Empty (At ("Line(Clone)"));
		Assert.Equal (lines, At ("Zangeki(Clone)"));
	}

	[Fact]
	public void SlashHasTwentyLinesAtMost ()
	{
		// The x value alternates between 100 and 200 for 25 frames, which is more than the limit
		// of 20.
		Play (Enumerable.Range (0, 25).Select (i => "m " + (100 + i % 2 * 100) + " 300").ToArray ());
		Assert.Equal (20, At ("Line(Clone)").Length);
	}

	[Fact]
	public void TapFiresAndSwipeDoesNot ()
	{
		Play ("t 500 400", "");
		Assert.Equal (new[] { "(1.00, 1.00, 0.00)" }, At ("Zyuu(Clone)"));
		var text = GameObject.Find ("Text").GetComponent<Text> ();
		Assert.Equal ("0=nagasa  touchLength=10タップです", text.text);
		Play ("t 100 100", "t 200 100", "");
		Assert.Single (At ("Zyuu(Clone)"));
		Assert.EndsWith ("スワイプです", text.text);
	}

	[Fact]
	public void SlashEffectPassesOnItsNinthFrame ()
	{
		Play ("m 400 300", "");
		Play (Frames (8));
		Assert.Single (At ("Zangeki(Clone)"));
		Play ("");
		Assert.Empty (At ("Zangeki(Clone)"));
	}

	[Fact]
	public void PlayerRunsAndGroundIsRenewed ()
	{
		Play (Frames (25));
		Assert.Null (GameObject.Find ("Ground"));
		Assert.Equal (new[] { "(8.00, 0.00, 0.00)" }, At ("Stage2(Clone)"));
		Play (Frames (40));
		Assert.Empty (At ("Stage2(Clone)"));
		Assert.Equal (new[] { "(16.00, 0.00, 0.00)" }, At ("Stage1(Clone)"));
	}

	[Fact]
	public void SlashAcrossAnEnemyDestroysIt ()
	{
		Assert.Contains ("通ってます", Play ("m 100 300", "m 200 300", "m 300 300", "m 400 300", "m 500 300", "", ""));
		Assert.Equal (new[] { "(2.00, 0.00, 0.00)", "(4.00, 0.00, 0.00)", "(6.00, 0.00, 0.00)" }, At ("Enemy(Clone)"));
	}

	[Fact]
	public void ShotLeavesWhenItsAnimationEnds ()
	{
		Play ("t 400 300", "");
		Play (Frames (9));
		Assert.Single (At ("Zyuu(Clone)"));
		Play ("");
		Assert.Empty (At ("Zyuu(Clone)"));
	}

	[Fact]
	public void RestartLoadsThePrototypeSceneAfresh ()
	{
		Play (Frames (30));
		Play ("m 100 300", "m 300 300", "", "restart");
		Assert.Equal (new[] { "(0.00, 0.00, 0.00)" }, At ("Ground"));
		Assert.Empty (At ("Stage2(Clone)"));
		// Program.Play still runs a Frame after LoadScene on the restart line, so this position
		// comes after one frame.
		Assert.Equal (new[] { "(0.20, 0.00, 0.00)" }, At ("Player"));
		Assert.Equal (Enemies, At ("Enemy(Clone)"));
		Assert.Empty (At ("Line(Clone)").Concat (At ("Zangeki(Clone)")));
	}
}
