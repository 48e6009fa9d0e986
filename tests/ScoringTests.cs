/*
 * Checks the table tennis scoring rules. Points plays right and left points in turn until each
 * side has its count, and it returns true if any of those points ended a set.
 */
using Xunit;

public class ScoringTests
{
	static bool Points(Scoring scoring, int right, int left)
	{
		bool set = false;
		for (int i = 0; i < System.Math.Max(right, left); i++)
		{
			// Taking turns keeps the score even, so 10 and 10 ends at 10-10 with no set won.
			if (i < right) set |= scoring.addPointPlayer(Global.Player.pRight);
			if (i < left) set |= scoring.addPointPlayer(Global.Player.pLeft);
		}
		return set;
	}

	[Fact]
	public void ASetNeedsElevenPointsAndTwoAhead()
	{
		Scoring scoring = new Scoring(3);
		Assert.False(Points(scoring, 10, 10));
		// At 10-11, left's point ends no set, but it does give a game point.
		Assert.True(scoring.addPointPlayer(Global.Player.pLeft) == false && scoring.getIsGamePoint());
		// At 11-11 the game point is gone. Right then wins 13-11, and the set count reads 2 after
		// that.
		Assert.False(scoring.addPointPlayer(Global.Player.pRight));
		Assert.False(scoring.getIsGamePoint());
		scoring.addPointPlayer(Global.Player.pRight);
		Assert.True(scoring.addPointPlayer(Global.Player.pRight));
		Assert.Equal(new[] { 1, 0, 0, 0, 2 }, new[] { scoring.getSetsPlayerR(), scoring.getSetsPlayerL(), scoring.getPointsPlayerR(), scoring.getPointsPlayerL(), scoring.getCountSets() });
		Assert.Equal(13, scoring.getTotalPointsPlayer_R());
	}

	[Theory]
	[InlineData(3, 2)]
	[InlineData(5, 3)]
	public void TheMatchGoesToWhoWinsMostSetsOfTheBestOf(int bestOf, int setsToWin)
	{
		Scoring scoring = new Scoring(bestOf);
		// Each round gives one set to each side. For best-of 5 the sets stand at 2-2, and left's
		// next 11 points win the match 3-2 with its point total left at 11.
		for (int set = 1; set < setsToWin; set++) { Points(scoring, 11, 0); Points(scoring, 0, 11); }
		Assert.False(scoring.weHaveAWinner());
		Points(scoring, 0, 11);
		Assert.True(scoring.weHaveAWinner());
		Assert.Equal(Global.Player.pLeft, scoring.getWinner());
		Assert.Equal(11, scoring.getPointsPlayerL());
	}
}
