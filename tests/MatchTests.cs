/*
 * Plays friendly matches and the glow scene through Session commands. Presses and releases drive
 * the toss and the swing, and each "hit" names the object the ball touches. The tests check the
 * score texts, the game and match messages, the pause menu and its saved sound setting, let serves
 * and faults, the change of service every two points, and the effects the glow scene makes and
 * removes. WinPoint is shared with the cup tests, which use it to win whole matches.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
	static Player Player() { return Engine.FindWithTag("Racket_R").GetComponent<Player>(); }

	// The player tosses (a tap), swings (a press) and strikes: the racket contact is typed.
	public static readonly string[] PlayerServe = { "press 600 200", "release", "wait 0.4", "press 600 200", "hit Racket_R", "release" };
	// The CPU tosses by itself; its toss bounces on its half, and it strikes once the ball rises.
	public static readonly string[] CpuServe = { "wait 1.3", "hit Table_L", "wait 0.1", "hit Racket_L" };

	/// <summary>Plays one point that the player wins, whoever serves, and waits for the next service.</summary>
	public static string WinPoint(Session s)
	{
		// The serving side decides the sequence: the player's serve is followed by bounces on
		// Table_R and then Table_L, and the CPU's serve by a bounce on Table_L.
		if (Player().racket.getIsServing()) s.Run(PlayerServe.Concat(new[] { "hit Table_R", "hit Table_L" }).ToArray());
		else s.Run(CpuServe.Concat(new[] { "hit Table_L" }).ToArray());
		// The point ends on the contact chosen here, and the screen after it is returned, before
		// the wait for the next service.
		string screen = s.Run(Player().racket.getIsServing() ? "hit floor" : "hit Table_L");
		s.Run("wait 2.2");
		return screen;
	}

	static Session Friendly()
	{
		Session s = new Session();
		// The player takes Red and the CPU Blue, and 0.6 seconds lets the match scene load.
		s.Run("click Play", "click Red", "click Blue", "click PLAY", "wait 0.6");
		return s;
	}

	[Fact]
	public void AFriendlyMatchIsPlayedToItsEndAndOffersARematch()
	{
		Session s = Friendly();
		Assert.Contains("text message: \"Game 1 (best of 3 )\"", s.Screen);
		Assert.Contains("text points_R/flag_and_points: \"1\"", WinPoint(s));
		string screen = null;
		// Points 2 to 10 make the score 10 to 0, so the tenth point shows "Game Point !". The
		// eleventh point, below, wins the game and starts game 2.
		for (int point = 2; point <= 10; point++) screen = WinPoint(s);
		Assert.Contains("text message: \"Game Point !\"", screen);
		Assert.Contains("text message: \"Game 2 (best of 3 )\"", WinPoint(s));
		for (int point = 1; point <= 10; point++) WinPoint(s);
		// Ten more points and then an eleventh win game 2, and with it the best-of-3 match.
		Assert.Contains("text message: \"YOU WIN!!!\"", WinPoint(s));
		string end = s.Run("wait 3");
		foreach (string button in new[] { "(menugame_rematch)", "(menugame_back)", "(menugame_rating)" }) Assert.Contains(button, end);
		Assert.Contains("[currentActivity] openUrlLite()", s.Run("click menugame_rating"));
		s.Run("click menugame_rematch", "wait 0.6");
		Assert.Contains("text message: \"Game 1 (best of 3 )\"", s.Screen);
		// After the rematch loads, the match clock runs at 0.95, the same rate checked after
		// resuming from pause.
		Assert.Equal(0.95f, Time.timeScale);
		Assert.DoesNotContain("[error]", s.Run("key escape", "click menugame_resume"));
	}

	[Fact]
	public void EscapePausesTheMatchWithResumeSoundHelpAndBackToMenu()
	{
		Session s = Friendly();
		string menu = s.Run("key escape");
		foreach (string shown in new[] { "(menugame_resume)", "label \"Sound: ON\"", "(menugame_help)", "(menugame_back)", "label \"EASY\"", "image (Blue)" })
			Assert.Contains(shown, menu);
		Assert.Equal(0f, Time.timeScale);
		// Turning the sound off sets the listener volume to 0, which the AudioListener logs.
		Assert.Contains("[audio] listener volume 0", s.Run("click menugame_sound"));
		Assert.Contains("label \"Sound: OFF\"", s.Screen);
		// Setting sound to 1 and then loading the config shows that the OFF setting was saved.
		Config.sound = 1;
		Config.loadConfig();
		Assert.Equal(0, Config.sound);
		Assert.Contains("label \"How To Play\"", s.Run("click menugame_help"));
		Assert.Contains("(menugame_resume)", s.Run("click OK"));
		s.Run("click menugame_resume");
		Assert.Equal(0.95f, Time.timeScale);
		s.Run("key escape");
		Assert.Contains("label \"Back to menu?\"", s.Run("click menugame_back"));
		Assert.Contains("(menugame_resume)", s.Run("click No"));
		Assert.DoesNotContain("[error]", s.Run("click menugame_back", "click Yes"));
		s.Run("wait 0.1");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Contains("button \"Amateur Cup\"", s.Screen);
	}

	// A serve whose swing is held long enough to strike; the rally then leaves the server's side,
	// the CPU returns and the player returns.
	static readonly string[] HeldServe = { "press 600 200", "release", "wait 0.4", "press 600 200", "wait 0.2", "hit Racket_R", "release" };
	/// <summary>
	/// The rally ends on the player's return, so each fault below begins with the ball leaving the
	/// player's racket.
	/// </summary>
	static readonly string[] ServeAndRally = HeldServe.Concat(new[] { "hit Table_R", "wait 0.4", "hit Table_L", "hit Racket_L", "hit Table_R", "hit Racket_R" }).ToArray();

	[Fact]
	public void ANetServeIsReplayedAndEachFaultOfOneRacketLosesOnePoint()
	{
		Session s = Friendly();
		// The toss and the held swing, before the strike: the racket follows the ball's height.
		s.Run(HeldServe.Take(5).ToArray());
		Assert.True(Engine.FindWithTag("Racket_R").transform.position.y < 0f);
		// A serve that bounces on Table_R and then hits the net is replayed: the CPU's score stays
		// 0 and the player serves again.
		s.Run(HeldServe.Skip(5).Concat(new[] { "hit Table_R", "hit Net", "wait 2.2" }).ToArray());
		Assert.Contains("text points_L/flag_and_points: \"0\"", s.Screen);
		Assert.True(Player().racket.getIsServing());
		s.Run(ServeAndRally);
		// Here the ball bounces on Table_L and the player's racket touches it again before the CPU
		// returns it; the CPU gains one point, from 0 to 1.
		Assert.Contains("text message: \"Point lost\"", s.Run("hit Table_L", "wait 0.2", "hit Racket_R"));
		Assert.Contains("text points_L/flag_and_points: \"1\"", s.Screen);
		s.Run("wait 2.2");
		Assert.True(Player().racket.getIsServing());
		s.Run(ServeAndRally);
		// Here the ball hits the net and then the player's racket, giving the CPU its second
		// point.
		Assert.Contains("text points_L/flag_and_points: \"2\"", s.Run("hit Net", "wait 0.2", "hit Racket_R", "wait 2.2"));
		// The two faults were both on the player's service, so these two points are served by the
		// CPU; after them the service returns to the player.
		WinPoint(s);
		WinPoint(s);
		s.Run(ServeAndRally);
		// The player's racket strikes twice with no contact in between, giving the CPU its third
		// point.
		Assert.Contains("text message: \"Point lost\"", s.Run("wait 0.2", "hit Racket_R"));
		Assert.Contains("text points_L/flag_and_points: \"3\"", s.Screen);
	}

	[Fact]
	public void TheServiceChangesEveryTwoPoints()
	{
		Session s = Friendly();
		Cpu cpu = Engine.FindWithTag("Racket_L").GetComponent<Cpu>();
		bool[] playerServes = new bool[5];
		for (int point = 0; point < 5; point++) { playerServes[point] = Player().racket.getIsServing(); WinPoint(s); }
		Assert.Equal(new[] { true, true, false, false, true }, playerServes);
		// After five points the sixth is the player's second serve in a row, so the CPU's racket
		// is not serving.
		Assert.False(cpu.racket.getIsServing());
	}

	[Fact]
	public void TheGlowSceneColoursTheRacketsAndMakesEffectsThatDestroyRemoves()
	{
		Session s = new Session();
		Game.setPlayerTeam("Red");
		Game.setCpuTeam("Blue");
		// The glow scene is loaded by its index in Global.Scene, after the two teams are set.
		Application.LoadLevel((int)Global.Scene.s_glow);
		s.Run("wait 0.6");
		// The scoreboard is found among the live objects, and one digit is found by its path under
		// it; before any point the digit shows the "0" texture.
		Transform digit = Engine.Objects.First(o => o.GetComponent<ScoreBoard>() != null).transform.Find("numbers/numbers_R/number_R1");
		Assert.Equal("0", digit.gameObject.renderer.material.mainTexture.name);
		foreach (string part in new[] { "handle", "base" })
		{
			Assert.Equal(Game.getPlayerTeam().color, Engine.FindWithTag("Racket_R").transform.Find(part).gameObject.renderer.material.color);
			Assert.Equal(Game.getCpuTeam().color, Engine.FindWithTag("Racket_L").transform.Find(part).gameObject.renderer.material.color);
		}
		// The serve adds a downward move before the strike, and the ball then hits the floor,
		// which makes the effects.
		s.Run("press 600 200", "release", "wait 0.4", "press 600 200", "move 600 400", "hit Racket_R", "release", "hit floor");
		Assert.Equal(new[] { "effect_ball_trail", "effect_floor(Clone)", "effect_trail(Clone)" }, Engine.Objects.Where(o => o.name.StartsWith("effect")).Select(o => o.name).OrderBy(n => n));
		Assert.NotNull(Engine.FindWithTag("ball").transform.Find("effect_trail(Clone)/effect_ball_trail"));
		// After 1.1 seconds the point has been scored, so the digit's texture has changed, and no
		// effect object is listed any more.
		s.Run("wait 1.1");
		Assert.NotEqual("0", digit.gameObject.renderer.material.mainTexture.name);
		Assert.DoesNotContain(Engine.Objects, o => o.name.StartsWith("effect"));
	}
}
