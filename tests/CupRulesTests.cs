/*
 * Exercises the cup rules directly through RunPoint4 and AmateurCup, without the menus. Phases are
 * advanced by passing ExecutaFase one result array per phase. The tests then check the outcome in
 * several ways: the standings order, the saved state read back by a fresh cup, the semi-final
 * pairing, the player's final placing, and the games written for a group the player is not in.
 */
using System.Linq;
using Xunit;

public class CupRulesTests
{
	static TimeDados Team(int id, int won, int lost, int setsWon, int setsLost, int pointsWon, int pointsLost)
	{
		return new TimeDados { Id = id, JogoVencido = won, JogoPerdido = lost, SetVencido = setsWon, SetPerdido = setsLost, PontoFeito = pointsWon, PontoPerdido = pointsLost };
	}

	[Fact]
	public void StandingsRankGamesThenSetsThenPoints()
	{
		RunPoint4 group = new RunPoint4();
		// Team 3 leads with 2 games won. Teams 1, 2 and 4 have 1 each, and team 2's sets of 3 to 2
		// put it ahead of the 3 to 3 of teams 1 and 4. Team 4's points of 40 to 20 then put it
		// ahead of team 1's 40 to 30, giving 3, 2, 4, 1.
		group.ListaTime = new[] { Team(1, 1, 1, 3, 3, 40, 30), Team(2, 1, 1, 3, 2, 20, 30), Team(3, 2, 0, 4, 1, 40, 30), Team(4, 1, 1, 3, 3, 40, 20) };
		group.ListaClassificacao();
		Assert.Equal(new[] { 3, 2, 4, 1 }, group.ListaTime.Select(t => t.Id));
	}

	static AmateurCup NewCup(byte player)
	{
		new Session();
		// The player's team comes first, then ids 0 to 7 without it; for player 3 that is {3, 0,
		// 1, 2, 4, 5, 6, 7}.
		byte[] teams = new[] { player }.Concat(Enumerable.Range(0, 8).Where(i => i != player).Select(i => (byte)i)).ToArray();
		AmateurCup cup = new AmateurCup();
		cup.Create(3, 1, player, teams, 1);
		return cup;
	}

	static readonly int[] Won = { 0, 2, 22, 0, 5 }, Lost = { 1, 0, 5, 2, 22 };

	[Fact]
	public void SemiFinalsPairEachGroupWinnerWithTheOtherGroupsRunnerUp()
	{
		AmateurCup cup = NewCup(3);
		for (int round = 0; round < 3; round++) cup.ExecutaFase(Won);
		// A second cup filled only by Load shows that the three phases were written to disk, and
		// restores the player, phase, settings and standings.
		AmateurCup saved = new AmateurCup();
		saved.Load();
		Assert.Equal(new object[] { (byte)3, (byte)4, (byte)3, (byte)1, (byte)1 }, new object[] { saved.IdPlayer, saved.Fase, saved.ConfigCup.QtdSet, saved.ConfigCup.Nivel, saved.Cenario });
		Assert.Equal(new[] { 3, 3 }, new[] { saved.RunPoint1.ListaTime[0].JogoVencido, saved.RunPoint1.ListaTime[0].IdTime });
		string[] semis = saved.RetornaVencedoresQuartas();
		string[] group1 = saved.RetornaResultadosChave1().Cast<string[]>().Select(r => r[0]).ToArray();
		string[] group2 = saved.RetornaResultadosChave2().Cast<string[]>().Select(r => r[0]).ToArray();
		// The semi-finals pair group 1's winner with group 2's runner-up, then group 2's winner
		// with group 1's runner-up.
		Assert.Equal(new[] { group1[0], group2[1], group2[0], group1[1] }, semis);
		Assert.True(saved.PassouParaSemiFinal());
	}

	[Theory]
	[InlineData(true, true, 1)]
	[InlineData(true, false, 2)]
	[InlineData(false, true, 3)]
	[InlineData(false, false, 4)]
	public void ThePlacingsAreWrittenAfterTheFinal(bool semiWon, bool lastWon, int placing)
	{
		AmateurCup cup = NewCup(5);
		for (int round = 0; round < 3; round++) cup.ExecutaFase(Won);
		// The semi-final result and the last result together pick the placing, from 1 when both
		// are won to 4 when both are lost. The cup then stands at phase 6.
		cup.ExecutaFase(semiWon ? Won : Lost);
		cup.ExecutaFase(lastWon ? Won : Lost);
		Assert.Equal(6, cup.Fase);
		Assert.Equal(placing, cup.Elimination1.RetornaClassificaoPlayer());
	}

	[Fact]
	public void AGroupWithoutThePlayerPlaysAllItsMatches()
	{
		new Session();
		AmateurCup.criaPastasAmateurCup();
		string folder = new AmateurCup().CaminhoRunPoint2;
		TimeDados[] teams = new[] { 0, 2, 5, 6 }.Select(id => new TimeDados { IdTime = id, Nome = global::Team.loadTeam(id).Nome }).ToArray();
		RunPoint4 group = new RunPoint4();
		group.Create(false, 0, new GameConfig(3, 1), teams, folder);
		group.Load();
		// After one phase the folder's game.bin lists two games, and set 1 loads with game id 1.
		group.ExecutaFase(Lost);
		Assert.Equal(2, FuncoesXml.CarregaLista(folder + "game.bin", "jogo").Count);
		Set set = new Set();
		set.Caminho = folder;
		set.Carrega(1);
		Assert.Equal(1, set.IdJogo);
	}
}
