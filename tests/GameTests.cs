/*
 * Drives a Player through timed frames of clicks and touches, then checks the score reader's
 * fields, panel colours, the texts in GUI.drawn and the model's transform. Frame only runs
 * forward, so each test passes rising seconds, and GUI.drawn holds just the texts of the last
 * frame run.
 */
using UnityEngine;
using Xunit;

// Each test plays the scene of example/ as a player would, at screen points:
// Play (160,50), Reset (640,50); panels 0..3 at (340,180) (340,300) (460,180) (460,300).
// With Play clicked at 1.0, note 0's beat falls at about 1.52, note k's after it at 1.02+k.
public class GameTests {
	/// <summary>
	/// The lines after the title name panels by x,y; through x*2+y they are panels 0, 1, 2 and 3 in
	/// order.
	/// </summary>
	const string Score = "; test\nSong\n1,0,0\n1,0,1\n1,1,0\n1,1,1\n";

	static Player Playing() {
		Player p = new Player(Score, 0.5f);
		p.Frame(1.0f, "click", 160, 50);
		return p;
	}

	[Fact]
	public void LoadsTitleAndNotesInBothModes() {
		string score = ";comment\nSong\n1.0,0,1\nx,0,0\n2.0,1,0,1,1\n";
		Player p = new Player(score, 0.5f);
		// The first frame runs Start, which loads the score; the line x,0,0 is dropped, leaving
		// two notes.
		p.Frame(0, "");
		Assert.Equal("Song", p.reader.title);
		Assert.Equal(2, p.reader.notes.Length);
		Note n = p.reader.notes[1];
		Assert.Equal(new[] { 0.5f, 0.5f, 2f }, new[] { n.playTime, n.flashTime, (float)n.playPanels.Length });
		Assert.Equal(new Vector2(1, 0), p.reader.notes[0].playPanels[0]);
		Assert.Equal(new Vector2(1, 1), n.playPanels[1]);

		p = new Player(score, 0);
		p.Frame(0, "");
		n = p.reader.notes[1];
		Assert.Equal(new[] { -1f, 2f }, new[] { n.playTime, n.flashTime });
	}

	[Fact]
	public void PlayLightsThePanelsBeforeTheBeatOnce() {
		Player p = new Player(Score, 0.5f);
		p.Frame(0.9f, "");
		Assert.Equal(1f, p.panels[0].renderer.material.color.r);
		p.Frame(1.0f, "click", 160, 50);
		// A second Play click leaves the song's start at 1.0, so at 1.4 its time is 1.4-1.0 = 0.4.
		p.Frame(1.4f, "click", 160, 50);
		Color c = p.panels[0].renderer.material.color;
		Assert.True(c.r == 0 && c.b > 0.5f);
		Assert.Equal(0.4f, p.reader.source.time, 2);
	}

	[Fact]
	public void TappingALitPanelScoresOnce() {
		Player p = Playing();
		// Screen (340,180) maps to world ((340-400)/100, (180-240)/100) = (-0.6,-0.6), panel 0's
		// centre.
		p.Frame(1.52f, "click", 340, 180);
		p.Frame(1.55f, "click", 340, 180);
		Assert.Equal(new[] { 110, 1 }, new[] { p.reader.gamePoint, p.reader.combo });
		Assert.Equal("wave", p.kuma.animation.clip);
		p.Frame(2.02f, "touch", 460, 180, 0, 0);
		// This frame directly follows the last, so the finger counts as Moved, not Began, and adds
		// nothing.
		p.Frame(2.04f, "touch", 460, 180, 0, 0);
		Assert.Contains("Perfect!", GUI.drawn);
		// The second Perfect adds 120, against 110 for the first.
		Assert.Equal(new[] { 230, 2 }, new[] { p.reader.gamePoint, p.reader.combo });
		Assert.Equal("bow", p.kuma.animation.clip);
		// A finger that lands on panel 1 before note 2 lights it, and rests there, grades nothing.
		for (int f=148; f<156; f++) {
			p.Frame(f/60f, "touch", 340, 300, 0, 0);
		}
		Assert.Equal(new[] { 230, 2 }, new[] { p.reader.gamePoint, p.reader.combo });
	}

	[Fact]
	public void GradesByOffsetFromTheBeat() {
		Player p = Playing();
		// The beats fall at 1.52, 2.02, 3.02 and 4.02, so these taps are off by 0, 0.10, 0.20 and
		// -0.40.
		p.Frame(1.52f, "click", 340, 180);
		Assert.Contains("Perfect!", GUI.drawn);
		p.Frame(2.12f, "click", 460, 180);
		Assert.Contains("Great!", GUI.drawn);
		p.Frame(3.22f, "click", 340, 300);
		Assert.Contains("Good!", GUI.drawn);
		p.Frame(3.62f, "click", 460, 300);
		Assert.Contains("Bad!", GUI.drawn);
		Assert.Equal(110 + 90 + 70 + 50, p.reader.gamePoint);
	}

	[Fact]
	public void AMissedBeatTurnsRedAndBreaksTheCombo() {
		Player p = Playing();
		p.Frame(1.52f, "click", 340, 180);
		// Note 1's beat at 2.02 has passed untapped.
		p.Frame(2.1f, "");
		Color c = p.panels[2].renderer.material.color;
		Assert.True(c.r > 0 && c.b == 0);
		Assert.Equal(1, p.reader.combo);
		p.Frame(2.3f, "");
		Assert.Equal(1f, p.panels[2].renderer.material.color.b);
		Assert.Equal(0, p.reader.combo);
	}

	[Fact]
	public void ResetClearsAndReplaysFromTheFirstNote() {
		Player p = Playing();
		p.Frame(1.52f, "click", 340, 180);
		p.Frame(2.0f, "click", 640, 50);
		Assert.Equal(new[] { 0, 0 }, new[] { p.reader.gamePoint, p.reader.combo });
		Assert.False(p.reader.source.isPlaying);
		p.Frame(3.0f, "click", 160, 50);
		p.Frame(3.3f, "");
		// Note 0, due near 3.52, lights again while panel 2 stays unlit.
		Assert.Equal(0f, p.panels[0].renderer.material.color.r);
		Assert.Equal(1f, p.panels[2].renderer.material.color.r);
	}

	[Fact]
	public void HudShowsPointsAndCombosFromTwo() {
		Player p = Playing();
		p.Frame(1.52f, "click", 340, 180);
		Assert.Contains("110 Point", GUI.drawn);
		Assert.DoesNotContain("1 Combo!", GUI.drawn);
		p.Frame(2.02f, "click", 460, 180);
		Assert.Contains("2 Combo!", GUI.drawn);
	}

	[Fact]
	public void DraggingTurnsTheModelAndTwoFingersFaceTheOrigin() {
		Player p = Playing();
		p.Frame(1.1f, "touch", 100, 300, 10, 5);
		p.Frame(1.2f, "touch", 100, 40, 10, 5);
		Assert.Equal(new Vector3(-5, 10, 0), p.kuma.transform.eulerAngles);
		// Facing (0,0,0) from the model at (0,2,2) gives dx 0, dy -2, dz -2, so LookAt yields x 45
		// and y 180.
		p.Frame(1.3f, "touch", 100, 300, 0, 0, 700, 300, 0, 0);
		Vector3 e = p.kuma.transform.eulerAngles;
		Assert.Equal(new[] { 45f, 180f }, new[] { (float)System.Math.Round(e.x), e.y });
	}
}
