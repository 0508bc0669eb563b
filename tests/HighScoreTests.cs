using System.Collections.Generic;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Xunit;

public class HighScoreTests : SceneTest
{
	[Fact]
	public void LocalTableKeepsEachModeInDescendingOrder()
	{
		var scores = new HighScores();
		// The return is the index the score takes: 300 lands at 0, 500 then takes 0 above it, and
		// 400 falls between them at 1.
		Assert.Equal(0, scores.AddClassicScore(300, 1));
		Assert.Equal(0, scores.AddClassicScore(500, 2));
		Assert.Equal(1, scores.AddClassicScore(400, 3));
		// An equal score goes after the one already there.
		Assert.Equal(3, scores.AddClassicScore(300, 4));
		Assert.Equal(0, scores.AddTimeTrialScore(50, 5));
		Assert.Equal(new long[] { 500, 400, 300, 300, 0, 0, 0, 0, 0, 0 }, scores.GetClassicLocalScores().Select(s => s.value));
		// Levels move with their scores, so 2, 3, 1, 4 line up with 500, 400, 300, 300.
		Assert.Equal(new[] { 2, 3, 1, 4, 0, 0, 0, 0, 0, 0 }, scores.Levels);
		Assert.Equal(50, scores.GetTimeTrialLocalScores()[0].value);

		// Six 200s fill all ten slots; 100 is below the last and gets -1, while 250 lands at 4
		// above the 200s.
		for (int i = 0; i < 6; i++)
		{
			scores.AddClassicScore(200, 1);
		}
		Assert.Equal(-1, scores.AddClassicScore(100, 1));
		Assert.Equal(4, scores.AddClassicScore(250, 1));

		scores.ClearScores();
		Assert.All(scores.GetClassicLocalScores().Concat(scores.GetTimeTrialLocalScores()), s => Assert.Equal(0, s.value));
	}

	[Fact]
	public void MenuStartSignsInOnceAndDoesNotAskAgain()
	{
		OnlineGameServices services = Game.Instance.Services;
		PlayGamesPlatform.Instance.SignInAnswer = false;
		MenuServices(Make("Lock"));
		Run(1);
		Assert.False(services.IsAuthenticated);

		PlayGamesPlatform.Instance.SignInAnswer = true;
		MenuServices(Make("Lock"));
		Run(1);
		Assert.True(services.IsAuthenticated);

		PlayGamesPlatform.Instance.SignInAnswer = false;
		MenuServices(Make("Lock"));
		Run(1);
		Assert.True(((PlayGamesLocalUser)Social.localUser).authenticated);
	}

	[Fact]
	public void ScoresUnlockAchievementsAndReachTheLeaderboardOnlyWhenSignedIn()
	{
		var scores = new HighScores();
		scores.AddClassicScore(1000, 1);
		Dictionary<string, double> achievements = PlayGamesPlatform.Instance.Achievements;
		Assert.Equal(new[] { "MAIN_SEQUENCE_ACHIEVEMENT_ID", "PROTOSTAR_ACHIEVEMENT_ID" }, achievements.Keys.OrderBy(k => k));
		ILeaderboard classic = scores.GetClassicGlobalScores();
		classic.LoadScores(ok => { });
		Assert.Empty(classic.scores);

		Game.Instance.Services.Authenticate();
		scores.AddTimeTrialScore(10000, 1);
		scores.AddTimeTrialScore(99, 1);
		// Three more achievements reach 100; the lower 99 cannot replace the best, and the one
		// player leaves a single entry.
		Assert.Equal(5, achievements.Count);
		Assert.All(new[] { "NEBULA_ACHIEVEMENT_ID", "RED_GIANT_ACHIEVEMENT_ID", "SUPERNOVA_ACHIEVEMENT_ID" }, id => Assert.Equal(100.0, achievements[id]));
		ILeaderboard timeTrial = scores.GetTimeTrialGlobalScores();
		timeTrial.LoadScores(ok => { });
		Assert.Equal(10000, Assert.Single(timeTrial.scores).value);
		classic.LoadScores(ok => { });
		Assert.Empty(classic.scores);
	}

	HighScoreScreen Screen(out Transform panel, out Text scope, out Text mode)
	{
		GameObject row = Make("Row");
		// The RectTransform goes on before any child, since it replaces the row's plain Transform.
		row.AddComponent<RectTransform>();
		HighScoreItem item = row.AddComponent<HighScoreItem>();
		item.RankLabel = Make("Rank", row).AddComponent<Text>();
		item.UsernameLabel = Make("Name", row).AddComponent<Text>();
		item.ScoreLabel = Make("Score", row).AddComponent<Text>();
		panel = Make("Content").transform;
		HighScoreScreen screen = Make("Screen").AddComponent<HighScoreScreen>();
		screen.contentPanel = panel;
		screen.ListItem = row;
		screen.normalColor = new Color(1, 1, 1);
		screen.activeColor = new Color(1, 1, 0);
		screen.scopeButtonText = scope = Make("Scope").AddComponent<Text>();
		screen.modeButtonText = mode = Make("Mode").AddComponent<Text>();
		Run(1);
		return screen;
	}

	static string[] Rows(Transform panel)
	{
		// The template row sits outside the panel, so only rows built under it are read.
		return panel.GetComponentsInChildren<HighScoreItem>().Select(i => i.RankLabel.text + "|" + i.UsernameLabel.text + "|" + i.ScoreLabel.text).ToArray();
	}

	[Fact]
	public void LocalListFollowsModeNameAndTheButtons()
	{
		var scores = new HighScores();
		scores.AddClassicScore(700, 3);
		scores.AddTimeTrialScore(40, 1);
		scores.AddTimeTrialScore(90, 2);
		PlayerPrefs.SetString("ModeName", "Time Trial");
		HighScoreScreen screen = Screen(out Transform panel, out Text scope, out Text mode);
		// The saved ModeName picks the Time Trial list, best first.
		Assert.Equal(new[] { "1|You|90", "2|You|40" }, Rows(panel));

		screen.ToggleMode();
		Run(1);
		Assert.Equal(new[] { "1|You|700" }, Rows(panel));
		Assert.Equal("CLASSIC", mode.text);
		screen.SetMode("time_trial");
		Run(1);
		Assert.Equal(new[] { "1|You|90", "2|You|40" }, Rows(panel));
		// SetMode changes the list but leaves the mode button's text as it was.
		Assert.Equal("CLASSIC", mode.text);

		screen.ToggleScope();
		Run(1);
		Assert.Equal("GLOBAL", scope.text);
		// Without sign-in the global list holds one message row with empty rank and score.
		Assert.Equal(new[] { "|Cannot connect to server|" }, Rows(panel));
		screen.SetScope(false);
		Run(1);
		Assert.Equal(2, Rows(panel).Length);
		Assert.Equal("GLOBAL", scope.text);
	}

	[Fact]
	public void GlobalListRanksTheLeaderboardAndHighlightsThePlayer()
	{
		Game.Instance.Services.Authenticate();
		var user = (PlayGamesLocalUser)Social.localUser;
		string player = user.id;
		// Reporting under another id puts a rival on the board; LoadUsers only knows the local id,
		// so the rival is expected as Unknown.
		user.id = "rival";
		new HighScores().AddClassicScore(5000, 9);
		user.id = player;
		new HighScores().AddClassicScore(800, 2);
		new HighScores().AddClassicScore(300, 1);

		HighScoreScreen screen = Screen(out Transform panel, out Text scope, out Text mode);
		screen.SetScope(true);
		Run(1);
		Assert.Equal(new[] { "1|Unknown|5000", "2|Player|800" }, Rows(panel));
		Assert.Equal(new[] { screen.normalColor, screen.activeColor }, panel.GetComponentsInChildren<HighScoreItem>().Select(i => i.UsernameLabel.color));

		ILeaderboard board = new HighScores().GetClassicGlobalScores();
		board.LoadScores(ok => { });
		Score[] top = null;
		// The static helper hands back Score entries in board order, with user ids replaced by
		// names.
		HighScoreScreen.createScoresFromLeaderboard(board, loaded => top = loaded);
		Assert.Equal(new[] { "1 Unknown 5000", "2 Player 800" }, top.Select(s => s.rank + " " + s.userID + " " + s.value));
	}
}
