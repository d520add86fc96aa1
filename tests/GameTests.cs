using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game as the example joins it, played through the engine stand-in's frame loop as a player would.
// One class: the engine is static, so the tests run one at a time, each from a fresh start.
public class GameTests {

	/// <summary>
	/// Collects everything the game prints: sound names, log lines and opened URLs.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	readonly string prefs = Path.GetTempFileName();

	public GameTests(){
		Console.SetOut(output);
		Engine.Start(prefs, Program.Scenes());
	}

	// what was printed (sounds, logs, URLs) since the last call
	string Heard(){
		string heard = output.ToString();
		// Clearing the buffer here means each call returns only the output printed since the
		// previous call.
		output.GetStringBuilder().Clear();
		return heard;
	}

	string[] Sounds(){
		// Substring(6) drops the "sound " prefix, and Trim removes any carriage return left over
		// from splitting on '\n'.
		return Heard().Split('\n').Where(l => l.StartsWith("sound ")).Select(l => l.Substring(6).Trim()).ToArray();
	}

	// the screen's line of that object, in the row y when one is given
	string Line(string name, string y = null){
		// First throws when no line matches, so asking for an object that is not on screen fails
		// the test at this point.
		return Engine.Show().Split('\n').First(l => l.StartsWith("object " + name + " ") && (y == null || l.EndsWith(" " + y)));
	}

	void ClickOn(string name, string y = null){
		string line = Line(name, y);
		Engine.Click(X(line), Y(line));
	}

	// a tap on the tile of the row to play, then the time its row takes to slide down
	void Tap(string tile){
		// Tiles are played in the row at y -1.25. Waiting 0.15 s lets that row finish sliding down
		// before the next tap.
		ClickOn(tile + "(Clone)", "-1.25");
		Engine.Wait(0.15f);
	}

	static float X(string line){
		// Screen lines look like "object name x y". Object names contain no spaces, so index 2 is
		// always x.
		return float.Parse(line.Split(' ')[2], CultureInfo.InvariantCulture);
	}

	static float Y(string line){
		return float.Parse(line.Split(' ').Last(), CultureInfo.InvariantCulture);
	}

	// how far the rows slid down in a quarter of a second
	float Scrolled(){
		float before = Y(Engine.Show().Split('\n').First(l => l.StartsWith("object button")));
		Engine.Wait(0.25f);
		float after = Y(Engine.Show().Split('\n').First(l => l.StartsWith("object button")));
		// Rows are 2.5 apart, so the first button line may belong to a different row after the
		// wait. Taking the difference modulo 2.5 gives the slide within a single row, for example
		// -1.25 then 1.15 gives -2.4, which becomes 0.1. This only works if the rows move less
		// than one row in a quarter second.
		return ((before - after) % 2.5f + 2.5f) % 2.5f;
	}

	void Play(string mode){
		// Waits 3.1 s for the splash screen to hand over to the menu, then 1.5 s for the stage to
		// appear. The sounds printed along the way are discarded.
		Engine.Wait(3.1f);
		ClickOn(mode);
		Engine.Wait(1.5f);
		Heard();
	}

	// the end screen, once the camera is on it: the mode's title, then the score or time
	string EndScreen(string title, string score){
		string screen = Engine.Show();
		Assert.Contains("text \"" + title + "\" 6 2", screen);
		// The score is matched as a regular expression, so callers can pass patterns such as
		// "1[0-9]". The title is matched as plain text.
		Assert.Matches("text \"" + score + "\" 6 1", screen);
		return screen;
	}

	void Lose(){
		Tap("buttonWhite");
		Engine.Wait(2f);
	}

	[Fact]
	public void SplashOpensTheSponsorOnClickThenLoadsTheMenu(){
		Engine.Click(0f, 0f);
		Assert.Contains("url https://sponsor.example.com", Heard());
		Assert.DoesNotContain("object Classic", Engine.Show());
		Engine.Wait(3.1f);
		Assert.Contains("object Classic", Engine.Show());
	}

	[Fact]
	public void MenuStartsTheStageInTheChosenModeAndEscapeQuits(){
		Play("Relay");
		Assert.Contains("text \"10''\" 0 4.2", Engine.Show());
		// Restarting the engine on the same prefs file checks that Escape in the menu sets
		// Engine.quit in a new run.
		Engine.Start(prefs, Program.Scenes());
		Engine.Wait(3.1f);
		Engine.Key(KeyCode.Escape);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void MoreSwitchesASongAndTheTileAnimationOff(){
		Engine.Wait(3.1f);
		ClickOn("More");
		Engine.Wait(1f);
		Engine.Toggle("Frere Jacques");
		Engine.Toggle("Tile Pressed Animation");
		// Toggles are listed in the order they were drawn. A switched-off song or animation shows
		// [ ].
		Assert.EndsWith("toggle [ ] Frere Jacques\ntoggle [x] Ode to Joy\ntoggle [x] Twinkle Twinkle\ntoggle [ ] Tile Pressed Animation\n\n", Engine.Show());
		ClickOn("Back");
		Engine.Wait(1f);
		Assert.StartsWith("camera 0 0\n", Engine.Show());
		ClickOn("Classic");
		Engine.Wait(1.5f);
		Heard();
		for(int i = 0; i < 3; i++){
			Tap("buttonBlack");
		}
		// With Frere Jacques switched off, the notes no longer follow the three-note sequence that
		// the song test expects.
		Assert.NotEqual(new[] { "ComboSound1", "ComboSound2", "ComboSound3" }, Sounds());
		Engine.Wait(1f);
		Assert.Matches("object buttonBlack\\(Clone\\) [-.0-9]+ -3.75", Engine.Show());

		// with every song switched off, a game still starts and plays
		Engine.Key(KeyCode.Escape);
		Engine.Wait(0.1f);
		ClickOn("More");
		Engine.Wait(1f);
		Engine.Toggle("Ode to Joy");
		Engine.Toggle("Twinkle Twinkle");
		ClickOn("Back");
		Engine.Wait(1f);
		Play("Classic");
		Tap("buttonBlack");
		Assert.Single(Sounds());
	}

	[Fact]
	public void ClassicEndsAtTheFinishLineWithTheTimeAndAKeptBest(){
		Play("Classic");
		// Classic ends at the finish line after 61 black taps, and the time shown must be 10 or 11
		// whole seconds.
		for(int i = 0; i < 61; i++){
			Tap("buttonBlack");
		}
		Engine.Wait(2f);
		string screen = EndScreen("YOUR SCORE", "1[01][.0-9]*''");
		// Rounded to two decimals so the value matches the best time printed on the end screen.
		float best = (float)Math.Round(PlayerPrefs.GetFloat("BestTime"), 2);
		Assert.InRange(best, 10f, 12f);
		Assert.Contains("text \"Best " + best + "''\" 6 0", screen);
		Assert.Contains("object bgRed", screen);

		// the next run keeps the best, and a lost game doesn't lower it
		Engine.Start(prefs, Program.Scenes());
		Play("Classic");
		Lose();
		Assert.Contains("text \"Best " + best + "''\" 6 0", Engine.Show());
	}

	[Fact]
	public void ArcadeScrollsByItselfFromTheFirstTapAndEndsWhenABlackTileLeaves(){
		Play("Arcade");
		Engine.Wait(1f);
		Assert.Contains("object buttonStart(Clone) 0 -3.73", Engine.Show());
		Tap("buttonBlack");
		float first = Scrolled();
		for(int i = 0; i < 40; i++){
			// Always takes the lowest black tile that is still above y -2, as a player would, to
			// keep Arcade going while it scrolls by itself.
			string black = Engine.Show().Split('\n').Where(l => l.StartsWith("object buttonBlack") && Y(l) > -2f).OrderBy(Y).First();
			Engine.Click(X(black), Y(black));
			Engine.Wait(0.1f);
		}
		// After 40 taps the rows must slide 0.1 to 0.2 further per quarter second than they did
		// after the first tap.
		Assert.InRange(Scrolled() - first, 0.1f, 0.2f);
		Engine.Wait(3f);
		Assert.Contains("sound ErrorSound", Heard());
		EndScreen("YOUR SCORE", "1[0-9]");
	}

	[Fact]
	public void FreeScoresEachBlackTapWithNoClock(){
		Play("Free");
		for(int i = 0; i < 3; i++){
			Tap("buttonBlack");
		}
		// Forty seconds pass with no effect on the score, which shows Free mode has no clock.
		Engine.Wait(40f);
		Assert.Contains("text \"3\" 0 4.2", Engine.Show());
		Lose();
		EndScreen("Free Play", "3");
	}

	[Fact]
	public void ZenEnds30SecondsAfterTheFirstTap(){
		Play("Zen");
		Engine.Wait(5f);
		Tap("buttonBlack");
		Engine.Wait(29.5f);
		// Half a second before the 30 seconds run out, the timer text starts with "0.".
		Assert.Contains("text \"0.", Engine.Show());
		Engine.Wait(2f);
		EndScreen("Zen Mode", "1");
	}

	[Fact]
	public void RelayGives10SecondsMoreForEvery50Tiles(){
		Play("Relay");
		for(int i = 0; i < 50; i++){
			Tap("buttonBlack");
		}
		// Reads the timer text drawn at (0, 4.2) and strips its trailing seconds marks.
		string timer = Engine.Show().Split('\n').First(l => l.EndsWith(" 0 4.2")).Split('"')[1].TrimEnd('\'');
		Assert.InRange(float.Parse(timer, CultureInfo.InvariantCulture), 10f, 11f);
		Engine.Wait(13f);
		EndScreen("Relay Mode", "50");
	}

	[Fact]
	public void AWhiteTapEndsTheGameWithTheRedTileAndLevelFailed(){
		Play("Classic");
		// Keeps the white tile's x so the check below can find the red tile at that exact spot.
		string white = Line("buttonWhite(Clone)", "-1.25").Split(' ')[2];
		Tap("buttonWhite");
		Assert.Equal(new[] { "ErrorSound" }, Sounds());
		Assert.Contains("object buttonWrong(Clone) " + white + " -1.25", Engine.Show());
		Engine.Wait(2f);
		EndScreen("YOUR SCORE", "Level Failed");
	}

	[Fact]
	public void EachBlackTapPlaysTheNextNoteOfTheSong(){
		Play("Classic");
		for(int i = 0; i < 4; i++){
			Tap("buttonBlack");
		}
		Assert.Equal(new[] { "ComboSound1", "ComboSound2", "ComboSound3", "ComboSound1" }, Sounds());
	}

	[Fact]
	public void EndScreenShowsTheBestRetriesExitsAndShowsAnAdEveryThirdTime(){
		Play("Free");
		Tap("buttonBlack");
		Lose();
		string screen = EndScreen("Free Play", "1");
		Assert.Contains("text \"BEST 1\" 6 0", screen);
		Assert.DoesNotContain("object bgRed", screen);
		Assert.Equal(1f, PlayerPrefs.GetFloat("HighScoreFree"));

		ClickOn("Retry");
		Engine.Wait(1.5f);
		Heard();
		Tap("buttonBlack");
		Assert.Equal(new[] { "ComboSound1" }, Sounds());
		Lose();
		ClickOn("Exit");
		Engine.Wait(1f);
		Assert.Contains("object Classic", Engine.Show());
		// Heard was cleared after Retry, so this only covers the second end screen, which shows no
		// ad. The third end screen, checked below, prints the ad.
		Assert.DoesNotContain("full-screen ad", Heard());

		ClickOn("Free");
		Engine.Wait(1.5f);
		Lose();
		screen = EndScreen("Free Play", "0");
		Assert.Contains("text \"BEST 1\" 6 0", screen);
		Assert.Contains("object bgRed", screen);
		Assert.Contains("full-screen ad shows", Heard());
	}

	[Fact]
	public void EscapeGoesBackToTheMenuFromTheStageAndTheEndScreen(){
		Play("Arcade");
		Engine.Key(KeyCode.Escape);
		Engine.Wait(0.1f);
		Assert.Contains("object Classic", Engine.Show());
		ClickOn("Free");
		Engine.Wait(1.5f);
		Lose();
		Engine.Key(KeyCode.Escape);
		Engine.Wait(0.1f);
		Assert.Contains("object Classic", Engine.Show());
	}

	[Fact]
	public void ClassicIgnoresTapsAboveTheMiddle(){
		Play("Classic");
		// Taps in the row at 1.25, above the middle, must produce no sound and leave the score at
		// 0.
		ClickOn("buttonBlack(Clone)", "1.25");
		ClickOn("buttonWhite(Clone)", "1.25");
		Engine.Wait(2f);
		Assert.Empty(Sounds());
		Assert.Contains("text \"0\" 0 4.2", Engine.Show());
	}

	[Fact]
	public void NeutralAndPressedTilesDoNothing(){
		Play("Free");
		ClickOn("buttonStart(Clone)");
		Tap("buttonBlack");
		// The tile just tapped has slid down to -3.75. Tapping it again, or tapping the start
		// tile, changes neither the score nor the sounds.
		ClickOn("buttonBlack(Clone)", "-3.75");
		Engine.Wait(1f);
		Assert.Single(Sounds());
		Assert.Contains("text \"1\" 0 4.2", Engine.Show());
	}
}
