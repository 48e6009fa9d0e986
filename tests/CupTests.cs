/*
 * Plays the Amateur Cup and the World Cup end to end through Session commands and the menu
 * screens, checking the text each screen shows. Both cups live in the shared statics
 * Game.amateurCup and Game.worldCup, and the tests read them back after each step. The Amateur Cup
 * test is saved, then resumed in a second Session on the same data path, then played to the gold
 * trophy. The World Cup tests build the cup in code and open the bracket menu directly. AfterMatch
 * skips the match itself, so the elimination and game-over path can be reached quickly.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CupTests
{
	// Plays the next match of the cup from the bracket screen and wins it 2-0, 11-0 each set.
	static string WinMatch(Session s)
	{
		s.Run("click PLAY", "wait 0.6");
		// Points are won until the match ends and the Menu scene loads again, which is where the
		// bracket is shown.
		while (Application.loadedLevelName != "Menu") { MatchTests.WinPoint(s); }
		return s.Run("wait 0.1");
	}

	[Fact]
	public void TheAmateurCupIsWonFromTheBracketScreenToTheGoldTrophy()
	{
		Session s = new Session();
		s.Run("click Amateur Cup");
		Assert.DoesNotContain("Load Game", s.Screen);
		s.Run("click New Game", "click Red");
		string bracket = s.Run("click OK");
		Assert.Contains("label \"Rating\"", bracket);
		Assert.Contains("image (Red) (211,234 63x63)\nimage (icon_player)", bracket);
		Assert.Contains("label \"   Vs   \"", bracket);

		string afterFirst = WinMatch(s);
		Assert.Contains("image (Red) (211,234 63x63)\nimage (icon_player) (186,253 25x25)\nlabel \"1\t\t1\t\t2\t\t22\"", afterFirst);
		Assert.Equal(2, Game.amateurCup.Fase);
		Assert.Equal(2, Game.amateurCup.RunPoint2.ListaTime.Sum(t => t.JogoVencido));

		// The new Session reuses the first one's data path, so the tournament saved after the
		// first match is found there.
		Session restarted = new Session(s.DataPath);
		Assert.Contains("button \"Load Game\"", restarted.Run("click Amateur Cup"));
		Assert.Contains("label \"Are you sure you want to start a new tournament \\n and overwrite the other one?\"", restarted.Run("click New Game"));
		// Answering No keeps the saved cup, so Load Game shows the same result row as after the
		// first match.
		restarted.Run("click No");
		Assert.Contains("label \"1\t\t1\t\t2\t\t22\"", restarted.Run("click Load Game"));

		WinMatch(restarted);
		string semis = WinMatch(restarted);
		Assert.Contains("label \"Semi-Finals\"", semis);
		Assert.Contains("image (trophy_Amateur_gold)", semis);
		Assert.Equal(4, Game.amateurCup.Fase);
		Assert.Contains("label \"Final\"", WinMatch(restarted));
		string end = WinMatch(restarted);
		Assert.Contains("label \"CONGRATULATIONS!\"", end);
		Assert.Contains("image (trophy_Amateur_gold)", end);
		Assert.DoesNotContain("button \"PLAY\"", end);
		Galery.load();
		Assert.Equal(1, Galery.amateurTrophys.gold);

		restarted.Run("click QUIT", "click Amateur Cup", "click New Game");
		// Answering Yes overwrites the saved cup: team selection opens, and the cup is no longer
		// in progress.
		Assert.Contains("label \"Select Your Team\"", restarted.Run("click Yes"));
		Assert.False(Game.amateurCup.TorneioAmateurCupEstaAndamento());
	}

	static readonly int[] Won = { 0, 2, 22, 0, 5 }, Lost = { 1, 0, 5, 2, 22 };

	// What ControlGame.callTournament does after a match: the phase runs, then the Menu scene opens on the bracket.
	static string AfterMatch(Session s, int[] result)
	{
		// Game.typeGame picks which cup advances.
		if (Game.typeGame == Game.TypeGame.tg_amateur) Game.amateurCup.ExecutaFase(result); else Game.worldCup.ExecutaFase(result);
		MenuManager.tournamentWhoCalled = true;
		Application.LoadLevel("Menu");
		return s.Run("wait 0.1");
	}

	static Session World()
	{
		Session s = new Session();
		Game.setTypeGame(Game.TypeGame.tg_world);
		Game.setPlayerTeam("China");
		byte[] teams = new byte[] { 8 }.Concat(Enumerable.Range(9, 15).Select(i => (byte)i)).ToArray();
		Game.worldCup = new WorldCup();
		Game.worldCup.Create(3, 1, 8, teams, 1);
		// The bracket menu is opened on the first live MenuManager, skipping the main menu clicks.
		Engine.Objects.Select(o => o.GetComponent<MenuManager>()).First(m => m != null).setIndexMenuCurrent(null, MenuManager.MenuName.mn_fluxogram);
		s.Run("wait 0.1");
		return s;
	}

	[Fact]
	public void TheWorldCupRunsFromCreateToItsEndPage()
	{
		Session s = World();
		WorldCup cup = Game.worldCup;
		Assert.Equal(16, new[] { cup.RetornaResultadosChave1(), cup.RetornaResultadosChave2(), cup.RetornaResultadosChave3(), cup.RetornaResultadosChave4() }
			.SelectMany(group => group.Cast<string[]>()).Select(row => row[0]).Distinct().Count());
		Assert.Contains("image (China)", s.Screen);
		// Two clicks on the right arrow page the bracket to the Eliminations 1 view.
		Assert.Contains("label \"Eliminations 1\"", s.Run("click panel_arrow_R", "click panel_arrow_R"));
		// Three group matches take the cup to phase 4, and the bracket stays on the Eliminations 1
		// page.
		for (int match = 0; match < 3; match++) WinMatch(s);
		Assert.Contains("label \"Eliminations 1\"", s.Screen);
		Assert.Equal(4, Game.worldCup.Fase);
		WinMatch(s);
		Assert.Contains("label \"Final\"", WinMatch(s));
		string end = WinMatch(s);
		Assert.Contains("label \"CONGRATULATIONS!\"", end);
		Assert.Contains("image (trophy_world_gold)", end);
		Galery.load();
		Assert.Equal(1, Galery.worldTrophys.gold);
	}

	[Fact]
	public void APlayerWhoIsOutSeesTheRestPlayedAndGameOver()
	{
		Session s = World();
		// Three won phases and then a lost one knock the player out. The remaining phases are
		// played without the player, up to phase 7.
		for (int phase = 1; phase <= 3; phase++) AfterMatch(s, Won);
		string over = AfterMatch(s, Lost);
		Assert.Contains("label \"GAME OVER!\"", over);
		Assert.DoesNotContain("button \"PLAY\"", over);
		Assert.Equal(7, Game.worldCup.Fase);

		Session amateur = new Session();
		amateur.Run("click Amateur Cup", "click New Game", "click Red", "click OK");
		// Two losses here and a third below lose every group match. The cup ends at phase 6 with
		// no placing for the player, so RetornaClassificaoPlayer gives -1.
		for (int phase = 1; phase < 3; phase++) AfterMatch(amateur, Lost);
		over = AfterMatch(amateur, Lost);
		Assert.Contains("label \"GAME OVER!\"", over);
		Assert.DoesNotContain("button \"PLAY\"", over);
		Assert.Equal(6, Game.amateurCup.Fase);
		Assert.Equal(-1, Game.amateurCup.Elimination1.RetornaClassificaoPlayer());
	}
}
