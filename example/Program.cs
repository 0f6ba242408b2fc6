// The host's part: what Unity does for the game. It registers the scenes and prefabs, loads
// MainMenuScene and runs frames; then it clicks through a quick match (a click is a call of the handler
// an NGUI button would call) and plays it at a fixed frame time to full time, the local side played
// by MatchScenes.User, printing what it shows.
using System;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	const float Step = 0.02f;
	const int MaxFrames = 200000;

	public static int Main()
	{
		MenuScenes.Register();
		MatchScenes.Register();
		// A fixed seed and a fresh preferences file each run, so every run plays the same first start.
		UnityEngine.Random.InitState(7);
		string dir = Path.Combine(Path.GetTempPath(), "football-example-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		EngineHost.PlayerPrefsFile = Path.Combine(dir, "PlayerPrefs.txt");
		try { return Play(); }
		finally { Directory.Delete(dir, true); }
	}

	static int Play()
	{
		Application.LoadLevel("MainMenuScene");
		EngineHost.Run(1f, Step);
		ShowMainMenu();

		// A first start has no team: pick one and type a club name in the player customization menu.
		Object.FindObjectOfType<MainMenuListener>().EditPlayerButtonClicked();
		EngineHost.Run(0.5f, Step);
		playerCustomizationSelectionmenu custom = Object.FindObjectOfType<playerCustomizationSelectionmenu>();
		custom.downTeamClicked();
		custom.clubName.text = "Example FC";
		Console.WriteLine("Player customization: team " + custom.team1Logo.spriteName + ", club \"" + custom.clubName.text + "\", back");
		custom.backButtonClicked();
		EngineHost.Run(1f, Step);
		ShowMainMenu();

		// Quick start, then the versus menu at the shortest match length.
		Object.FindObjectOfType<MainMenuListener>().quickStartButtonClicked();
		EngineHost.Run(0.5f, Step);
		SelectEnemyPlayerScript versus = Object.FindObjectOfType<SelectEnemyPlayerScript>();
		while (versus.timeLabel.text != "1") versus.decreaseTime();
		Console.WriteLine("Versus: " + versus.team1Name.text + " (" + versus.team1Flag.spriteName + "), match length " + versus.timeLabel.text + ", Start Match");
		versus.startMatchButtonClicked();

		CoreGame game = null;
		int local = 0, visiting = 0;
		for (int frame = 0; frame < MaxFrames; frame++)
		{
			MatchScenes.User(Step);
			EngineHost.Frame(Step);
			if (game == null)
			{
				game = Object.FindObjectOfType<CoreGame>();
				if (game != null) Console.WriteLine("Kick-off in " + Application.loadedLevelName + ": " + Own() + " vs " + Other());
				continue;
			}
			if (game.score_local != local || game.score_visiting != visiting)
			{
				string scorer = game.score_local != local ? Own() : Other();
				local = game.score_local;
				visiting = game.score_visiting;
				Console.WriteLine("GOAL " + scorer + " at minute " + Minute(game) + ": " + local + " - " + visiting);
			}
			RoundUpMenuListener roundUp = Object.FindObjectOfType<RoundUpMenuListener>();
			if (roundUp == null) continue;
			string round = roundUp.currentRoundLabel.text;
			if (round == "half time")
			{
				Console.WriteLine("Half time: " + local + " - " + visiting + " (minute " + Minute(game) + ")");
				roundUp.continueButtonClicked();
			}
			else if (round == "summary" || round == "Game Over")
			{
				Console.WriteLine("Full time (minute " + Minute(game) + "): " + Own() + " " + local + " - " + visiting + " " + Other()
					+ ", winner " + GameConstants.winner);
				Console.WriteLine("Stats (own/other): goals " + GameStatsScript.ownTeamGoals + "/" + GameStatsScript.otherTeamGoals
					+ ", passes " + GameStatsScript.ownTeamPasses + "/" + GameStatsScript.otherTeamPasses
					+ ", attacks " + GameStatsScript.ownTeamAttacks + "/" + GameStatsScript.otherTeamAttacks
					+ ", corners " + GameStatsScript.ownTeamCorner + "/" + GameStatsScript.otherTeamCorner
					+ "; matches won " + ControllerScript.totalNumberOfMatchesWon());
				roundUp.continueButtonClicked();
				EngineHost.Run(3f, Step);
				SummaryMenuManager end = Object.FindObjectOfType<SummaryMenuManager>();
				if (end != null)
					Console.WriteLine("End menu: " + end.name_team1.text + " " + end.goals_team1.text + " - " + end.goals_team2.text + " " + end.name_team2.text);
				return 0;
			}
		}
		Console.WriteLine("The match did not reach full time.");
		return 1;
	}

	static void ShowMainMenu()
	{
		HeaderMenuListener header = Object.FindObjectOfType<HeaderMenuListener>();
		Console.WriteLine("Main menu: coins " + header.coinsLabel.text + ", club \"" + header.playerName.text + "\", flag \"" + header.flag.spriteName
			+ "\", level" + header.levelNumber.text + ", daily challenge \"" + Object.FindObjectOfType<MainMenuListener>().remainingTime.text + "\"");
	}

	static string Own() { return GameConstants.getClubName(); }
	static string Other() { return ControllerScript.getTeamNameInt(ControllerScript.team2); }
	static string Minute(CoreGame game) { return "" + (int)game.scorerTime.minutes; }
}
