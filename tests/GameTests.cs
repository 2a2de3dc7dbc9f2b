/*
 * Plays the built Example.dll in a child dotnet process once per call to Run, feeding it a script
 * of text commands on standard input and asserting on the transcript it prints and on the
 * PlayerPrefs.txt it leaves in the test's folder. The scripts are built by concatenating the
 * command constants and Hits, each ending in a newline. Ordered and Count read the transcript, and
 * Prefs reads the saved file. Because xUnit makes a new instance for each test, every test starts
 * from an empty folder, and only tests that call Run more than once carry saved data across runs.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Each test plays the example host as a user would, with its own commands in its own fresh folder,
/// and reads what it prints.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Two button sends that lead from the main menu through mode selection into a game; Challenge
	/// differs only in the mode button.
	/// </summary>
	const string Arcade = "send MainMenu PlayButtonClicked\nsend ModeSelectionMenu ArcadeButtonPressed\n";
	const string Challenge = "send MainMenu PlayButtonClicked\nsend ModeSelectionMenu ChallengeButtonPressed\n";
	/// <summary>
	/// Horizontally centred on the 1080-wide stub screen and low on its 1920-high side.
	/// </summary>
	const string Fire = "touch 540 1500\n";
	/// <summary>
	/// Escape opens the end-game confirmation and the yes line answers it.
	/// </summary>
	const string EndGame = "key Escape\nyes\n";
	const string PlayAgain = "send FinishMenu PlayAgainClicked\n";
	readonly string folder = Directory.CreateTempSubdirectory("game").FullName;

	string Run(string commands, string options = "")
	{
		// Options go after the dll path as command-line arguments, such as --debug or
		// --clear-data. The working folder is where the host writes PlayerPrefs.txt.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll") + " " + options)
		{
			WorkingDirectory = folder,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		using Process process = Process.Start(start);
		process.StandardInput.Write(commands);
		// Closing standard input marks the end of the script for the host.
		process.StandardInput.Close();
		// Output is read to the end before waiting, so a full output pipe cannot block the child
		// while the test waits for it to exit.
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();
		return output;
	}

	string Prefs()
	{
		// Throws if the host never wrote the file.
		return File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt"));
	}

	static string Hits(int count)
	{
		return string.Concat(Enumerable.Repeat("hit Bullet Enemy(Clone)\n", count));
	}

	static int Count(string output, string part)
	{
		// Splitting gives one more piece than there are non-overlapping matches: "x a x" split on
		// "x" gives three pieces, so a count of 2.
		return output.Split(part).Length - 1;
	}

	/// <summary>Each part must be found after the one before it.</summary>
	static void Ordered(string output, params string[] parts)
	{
		int at = 0;
		foreach (string part in parts)
		{
			int found = output.IndexOf(part, at, StringComparison.Ordinal);
			Assert.True(found >= 0, "not found in order: " + part + "\n" + output);
			// Searching resumes past the end of the match, so a repeated part needs a separate
			// occurrence, as with the three enemy spawns below.
			at = found + part.Length;
		}
	}

	[Fact]
	public void MainMenuAtStart()
	{
		Ordered(Run(""), "[Audio] play MenuBGSound", "MainMenu shown", "SoundToggle: on", "MusicToggle: on");
	}

	[Fact]
	public void ArcadeGameStarts()
	{
		string output = Run(Arcade + "wait 10.5\n");
		Ordered(output, "[Scene] + Enemy(Clone)", "[Scene] + Enemy(Clone)", "[Scene] + Enemy(Clone)", "[Audio] play InGameBGSound1", "HUDMenu shown", "ScoreText: 0", "LevelText: Tap and Hold", "LevelText: wave 1");
		Assert.Contains("TotalGamesPlayed=1", Prefs());
	}

	[Fact]
	public void ShootingScoresWithTheComboUntilAWall()
	{
		// The checked scores fit hits that add 1, 2, 3, 4, 5 and then 5 again, with the multiplier
		// capped at x5 (15 then 20). After the wall hit the combo resets, so the next hit adds 1
		// and gives 21.
		string output = Run(Arcade + Fire + Hits(6) + "hit Bullet Wall\n" + Fire + Hits(1));
		Ordered(output, "Bullet shown", "[Audio] play BulletFire", "[Audio] play BulletTargetHit", "ScoreText: 1", "ComboText: x2", "ScoreText: 3", "ComboText: x5", "ScoreText: 15", "ScoreText: 20",
			"[Audio] play BulletWallHit", "[Audio] play BulletDestroy", "ComboPanel hidden", "Bullet hidden", "ScoreText: 21");
	}

	[Fact]
	public void WavesFollowTheScore()
	{
		// With the same cap, twelve hits give 1+2+3+4+5×8 = 50 points, enough to pass wave 5.
		string output = Run(Arcade + Fire + Hits(12) + "hit Bullet Wall\nwait 1\n" + Fire + "hit Bullet Wall\n");
		Ordered(output, "LevelText: wave 2", "[Audio] play InGameBGSound2", "LevelText: wave 3", "[Audio] play InGameBGSound3", "LevelText: wave 4", "[Audio] play InGameBGSound4", "LevelText: wave 5");
		// The player stands still until level 4, then moves.
		Assert.Equal(1, Count(output, "HitWallParticles(Clone) at (0, 0, 0)"));
		Assert.Equal(2, Count(output, "HitWallParticles(Clone) at"));
		Assert.Contains("HighestLevel=4", Prefs());
	}

	[Fact]
	public void ChallengeRunsOnItsOwnLevel()
	{
		// Challenge hits add one each with no combo, so two hits give 2, and that best is saved
		// apart from the arcade best.
		string output = Run(Challenge + "wait 11\n" + Fire + Hits(2) + "hit Bullet Wall\n" + EndGame);
		Ordered(output, "Level Upgraded: 99", "[Audio] play InGameBGSound4", "HUDMenu shown", "ScoreText: 1", "ScoreText: 2", "BestScoreText: 2");
		Assert.DoesNotContain("ComboText", output);
		Assert.DoesNotContain("wave", output);
		// Level 99 is past level 3, so the player moves.
		Assert.DoesNotContain("HitWallParticles(Clone) at (0, 0, 0)", output);
		Assert.Contains("BestChallengeScore=2", Prefs());
		Assert.Contains("BestScore=0", Prefs());
	}

	[Fact]
	public void BackEndsTheGameAfterAConfirmation()
	{
		// The third Escape arrives while the dialog is open and prints nothing, so its echo is
		// directly followed by the yes echo.
		string output = Run(Arcade + Fire + Hits(1) + "key Escape\nno\nkey Escape\nkey Escape\nyes\n");
		Ordered(output, "[Audio] pause InGameBGSound1", "[Dialog] End Current Game", "> no", "[Audio] play InGameBGSound1", "> key Escape\n[Audio] pause InGameBGSound1\n[Dialog] End Current Game",
			"> key Escape\n> yes", "FinishMenu shown", "FinishScoreText: 1", "BestScoreText: 1");
	}

	[Fact]
	public void AnEnemyAtTheLineOffersARevive()
	{
		// While the revive dialog is open, Escape and the touch print nothing. Yes removes the
		// enemy and play resumes. The second death is answered no, which ends the game.
		string output = Run(Arcade + "hit Enemy(Clone) DeathLine\nkey Escape\n" + Fire + "yes\n" + Fire + "hit Enemy(Clone) DeathLine\nno\n");
		Ordered(output, "[Dialog] Revive", "> key Escape\n> touch 540 1500\n> yes", "[Scene] - Enemy(Clone)", "[Scene] + Enemy(Clone)", "> touch", "[Audio] play BulletFire",
			"[Dialog] Revive", "> no", "Player hidden", "[Audio] play GameOver", "FinishMenu shown");
	}

	[Fact]
	public void FinishMenuButtons()
	{
		// The final Escape on the finish menu returns to the main menu, whose music toggle then
		// shows the saved off state.
		string output = Run(Challenge + EndGame + PlayAgain + EndGame + "send FinishMenu HomeClicked\n" + Arcade + EndGame
			+ "send FinishMenu ToggleSound false\nsend FinishMenu ToggleSound true\nsend FinishMenu ToggleMusic false\nkey Escape\n");
		Ordered(output, "> send FinishMenu PlayAgainClicked", "[Audio] play InGameBGSound4", "HUDMenu shown", "> send FinishMenu HomeClicked", "[Audio] play MenuBGSound", "MainMenu shown",
			"Sound Volume: 0", "Sound Volume: 1", "Music Volume: 0", "> key Escape", "FinishMenu hidden", "MainMenu shown", "MusicToggle: off");
		// Sound was switched off and then on again, so its saved volume is back to 1.
		Assert.Contains("SFXVol=1", Prefs());
	}

	[Fact]
	public void DataIsSavedBetweenRuns()
	{
		// Three hits score 1+2+3 = 6. The second run reads that best score and the sound setting
		// from the same folder.
		Run(Arcade + Fire + Hits(3) + EndGame + "key Escape\nsend MainMenu ToggleSound false\n");
		Ordered(Run(Arcade + EndGame), "SoundToggle: off", "MusicToggle: on", "BestScoreText: 6");
		Assert.Contains("TotalGamesPlayed=2", Prefs());
		Assert.Contains("HighestLevel=1", Prefs());
		// --clear-data wipes the saved data before this run, so only this run's game is counted
		// and every best is zero.
		Assert.Contains("BestScoreText: 0", Run(Arcade + EndGame, "--clear-data"));
		Assert.Equal("TotalGamesPlayed=1\nBestChallengeScore=0\nBestScore=0\nHighestLevel=0\n", Prefs());
	}

	[Fact]
	public void HelpHidesTheBannerUntilBack()
	{
		Ordered(Run("send MainMenu HelpButtonClicked\nsend HelpMenu BackButtonPressed\n"), "MainMenu hidden", "[Ads] banner hidden", "HelpMenu shown", "> send HelpMenu", "[Ads] banner shown", "HelpMenu hidden", "MainMenu shown");
	}

	[Fact]
	public void ModeSelectionBackGoesToTheMainMenu()
	{
		Ordered(Run("send MainMenu PlayButtonClicked\nsend ModeSelectionMenu BackButtonPressed\n"), "> send ModeSelectionMenu BackButtonPressed", "ModeSelectionMenu hidden", "MainMenu shown");
	}

	[Fact]
	public void MainMenuBackAsksToQuit()
	{
		// After quitting, the host reads no further commands, so the last send is never echoed.
		string output = Run("key Escape\nno\nkey Escape\nyes\nsend MainMenu PlayButtonClicked\n");
		Ordered(output, "[Dialog] Exit Game", "> no", "> key Escape", "[Dialog] Exit Game", "> yes", "[Application] quit");
		Assert.DoesNotContain("> send", output);
	}

	[Fact]
	public void LeaderboardAndAchievementsTrySignInFirst()
	{
		Ordered(Run("send MainMenu LeaderboardButtonClicked\nsend MainMenu AchievementsButtonClicked\n"), "[Social] sign-in", "[Social] leaderboard", "[Social] sign-in", "[Social] achievements");
	}

	[Fact]
	public void PowerupsAreTakenByThePlayersLayerOnly()
	{
		// The BioHazard reacts only to the bullet: touching an enemy prints nothing. After the
		// Shield is taken, the first wall hit plays only the wall sound and the bullet is hidden
		// on the second hit.
		string output = Run(Arcade + "wait 1\nhit BioHazard Enemy(Clone)\n" + Fire + "hit BioHazard Bullet\nhit Shield Bullet\nhit Bullet Wall\nhit Bullet Wall\n");
		Ordered(output, "> hit BioHazard Enemy(Clone)\n> touch", "> hit BioHazard Bullet", "[Scene] + HitWallParticles(Clone) at (0, -", "[Scene] - Enemy(Clone)", "[Scene] - Enemy(Clone)", "[Scene] - Enemy(Clone)",
			"[Scene] + Enemy(Clone)", "[Scene] - BioHazard", "> hit Shield Bullet", "[Scene] - Shield", "[Audio] play BulletWallHit\n> hit Bullet Wall", "Bullet hidden");
	}

	[Fact]
	public void DebugButtons()
	{
		// --debug adds the GUI buttons. Bot fires a bullet and Big Bang removes the three enemies.
		string output = Run(Arcade + "gui Bot\nhit Bullet Wall\nhit Bullet Wall\ngui Big Bang\n", "--debug");
		Ordered(output, "button Bot\n  button Big Bang", "> gui Bot", "Bullet shown", "[Audio] play BulletFire", "[Audio] play BulletWallHit\n> hit Bullet Wall", "Bullet hidden",
			"> gui Big Bang", "[Scene] - Enemy(Clone)", "[Scene] - Enemy(Clone)", "[Scene] - Enemy(Clone)");
	}

	[Fact]
	public void InputOverlayDrawsAndHidesEachSource()
	{
		// Touch rows are flipped against the 1920-high screen (100 becomes 1820, 600 becomes
		// 1320), while positions sent by the iOS source are drawn as given. A message with one
		// number instead of two prints a length error and draws nothing.
		string output = Run("touch 100 100 600 600\ngui Plugin\ngui Unity\nsend RunTimeInputDisplay IosStartPosRecived 100|200\nsend RunTimeInputDisplay IosEndPosRecived 300|400\n"
			+ "send RunTimeInputDisplay IosEndPosRecived 300\ngui IOS\ngui ClearOnIOS\ngui Clear\n", "--debug");
		Ordered(output, "line (100, 1820)-(600, 1320) blue\n  line (100, 1820)-(600, 1320) green",
			"> gui Plugin\n[GUI]\n  line (100, 1820)-(600, 1320) green\n  button",
			"> gui Unity\n[GUI]\n  button ClearOnIOS True",
			"> send RunTimeInputDisplay IosEndPosRecived 300|400\n[GUI]\n  line (100, 200)-(300, 400) red\n",
			"> send RunTimeInputDisplay IosEndPosRecived 300\nRunTimeInputDisplay:IosEndPosRecived Length is not 2 its:1\n> gui IOS\n[GUI]\n  button Clear\n",
			"> gui ClearOnIOS\n[GUI]\n  button Clear\n  button ClearOnIOS False",
			"> gui Clear\n[GUI]\n  button ClearOnIOS False");
	}

	[Fact]
	public void MusicCrossfadesPausesAndStops()
	{
		// Runs a whole game in order so the music track changes for menu, play, pause, resume and
		// finish can be checked in sequence.
		string output = Run(Arcade + "wait 1\n" + Fire + Hits(1) + "hit Bullet Wall\nkey Escape\nno\n" + EndGame);
		// The menu music fades out after the new track starts, then stops.
		Ordered(output, "[Audio] play MenuBGSound", "[Audio] play InGameBGSound1", "> wait 1\n[Audio] stop MenuBGSound", "[Audio] play BulletFire", "[Audio] play BulletTargetHit", "[Audio] play BulletWallHit", "[Audio] play BulletDestroy",
			"[Audio] pause InGameBGSound1", "> no", "[Audio] play InGameBGSound1", "> yes", "[Audio] stop InGameBGSound1", "FinishMenu shown");
	}

	[Fact]
	public void MenuStackReturnsToTheMenuBefore()
	{
		// Opening the main menu from mode selection hides that menu. Help's back button then
		// returns to the main menu, the menu open before it.
		Ordered(Run("send MainMenu PlayButtonClicked\nsend MenuManager openMainMenu\nsend MainMenu HelpButtonClicked\nsend HelpMenu BackButtonPressed\n"),
			"> send MenuManager openMainMenu", "ModeSelectionMenu hidden", "MainMenu shown", "> send HelpMenu BackButtonPressed", "HelpMenu hidden", "MainMenu shown");
	}

	[Fact]
	public void RateUsOnEvenGamesFromTheSixthUntilYes()
	{
		string sixGames = Arcade + string.Concat(Enumerable.Repeat(EndGame + PlayAgain, 5)) + EndGame + "send FinishMenu RateusNoPressed\n";
		// Splitting on the play-again command gives one piece per game, six here, and the popup
		// shows only in the sixth.
		string[] games = Run(sixGames).Split(PlayAgain);
		Assert.Equal(new[] { false, false, false, false, false, true }, games.Select(g => g.Contains("RateusPopup shown")));
		Ordered(games[5], "RateusPopup shown", "> send FinishMenu RateusNoPressed\nRateusPopup hidden");
		// The same folder continues at game seven: the popup shows in game eight, the next even
		// game, and after yes never again, so game ten has none.
		games = Run(Arcade + EndGame + PlayAgain + EndGame + "send FinishMenu RateusYesPressed\n" + PlayAgain + EndGame + PlayAgain + EndGame).Split(PlayAgain);
		Assert.Equal(new[] { false, true, false, false }, games.Select(g => g.Contains("RateusPopup shown")));
		Ordered(games[1], "RateusPopup shown", "[Application] open https://", "RateusPopup hidden");
	}

	[Fact]
	public void ALowerScoreLeavesTheBestAlone()
	{
		// Two hits score 3, and the later game's 1 leaves the saved best at 3.
		string output = Run(Arcade + Fire + Hits(2) + EndGame + PlayAgain + Fire + Hits(1) + EndGame);
		Ordered(output, "BestScoreText: 3", "FinishScoreText: 1");
		Assert.Contains("BestScore=3", Prefs());
	}

	[Fact]
	public void FiresOnlyWhilePlayingAndNotFlying()
	{
		// The touch before the menus and the second touch while the bullet flies both fire
		// nothing. A bullet reaching the death line offers no revive.
		string output = Run(Fire + Arcade + Fire + Fire + "hit Bullet DeathLine\n");
		Assert.Equal(1, Count(output, "[Audio] play BulletFire"));
		Assert.DoesNotContain("[Dialog] Revive", output);
	}
}
