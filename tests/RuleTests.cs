// The rules the jobs rest on, related cases grouped.
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
	/// <summary>
	/// Advances play time by the given pause, taps once through Up, and returns the score
	/// difference, so the result is what a single tap earns after that pause.
	/// </summary>
	private static int Gain(Play p, PointsLogic points, float after)
	{
		p.Wait(after);
		int before = points.GetScore();
		points.Up();
		return points.GetScore() - before;
	}

	[Fact]
	public void PointsGainRisesWithSteadyTappingDropsAfterAPauseAndStopsAtTheCap()
	{
		using (Play p = new Play())
		{
			PointsLogic points = Play.Find<PointsLogic>("points");
			p.Wait(2f);
			// The reset comes after the two-second wait, so the first gain below is measured from
			// a fresh score.
			points.Reset();
			Assert.Equal(1, Gain(p, points, 0.25f));
			// 31 taps a quarter-second apart take the gain from 1 to 3; 40 more take it to 5 on
			// the 72nd tap.
			for (int i = 0; i < 30; i++) Gain(p, points, 0.25f);
			Assert.Equal(3, Gain(p, points, 0.25f));
			for (int i = 0; i < 40; i++) Gain(p, points, 0.25f);
			Assert.Equal(5, Gain(p, points, 0.25f));
			// A 1.2-second pause drops the gain from 5 back to 3, not to 1.
			Assert.Equal(3, Gain(p, points, 1.2f));
			// At a score of 99999 a tap adds nothing, so the score stops at the cap.
			points.Set(99999);
			Assert.Equal(0, Gain(p, points, 0.25f));
		}
	}

	[Fact]
	public void TimeLeftStartsAtHalfGrowsWithTapsUpToTheNominalAndRunsOut()
	{
		using (Play p = new Play())
		{
			ProgressLogic progress = Play.Find<ProgressLogic>("progress");
			Transform bar = GameObject.Find("bar").transform;
			// The bar's left edge is its position minus 0.8 times its horizontal scale; later
			// asserts check that this edge stays fixed while the scale changes.
			float left = bar.position.x - 0.8f;
			p.Wait(2f);
			progress.ResetTime();
			Assert.Equal(0.5f, bar.localScale.x);
			Assert.Equal(left, bar.position.x - 0.8f * bar.localScale.x, 4);
			progress.UpTime();
			Assert.Equal(0.5f, progress.HowManyTimeLeft(), 3);
			p.Wait(1f);
			// One second of waiting takes 0.05 off the time left, from 0.5 to 0.45.
			Assert.Equal(0.45f, progress.HowManyTimeLeft(), 2);
			progress.UpTime();
			// At a low score a tap adds 0.025 (0.45 to 0.475).
			Assert.Equal(0.475f, progress.HowManyTimeLeft(), 3);
			Play.Find<PointsLogic>("points").Set(150);
			progress.UpTime();
			// At 150 points a tap adds only 0.0125 (0.475 to 0.4875), half the earlier step.
			Assert.Equal(0.4875f, progress.HowManyTimeLeft(), 3);
			p.Wait(0.5f);
			Assert.True(Play.Shown("Level 2!"));
			for (int i = 0; i < 200; i++) progress.UpTime();
			// Taps stop adding at the nominal 1, but one step of 0.0125 may overshoot it.
			Assert.InRange(progress.HowManyTimeLeft(), 1f, 1.0125f);
			p.Wait(0.1f);
			Assert.InRange(bar.localScale.x, 0.99f, 1f);
			Assert.Equal(left, bar.position.x - 0.8f * bar.localScale.x, 4);
			// At 0.05 per second, 21 seconds drains even the 1.0125 maximum, so the round ends.
			p.Wait(21f);
			Assert.Equal(GameplayLogic.State.GAME_OVER, Play.State);
			Assert.False(bar.GetComponent<SpriteRenderer>().enabled);
		}
	}

	[Fact]
	public void UnlockBitsFollowTheCharactersTheTotalUnlocksAndTheNeedTextsSayIt()
	{
		using (Play p = new Play())
		{
			p.Wait(2f);
			ProgressLogic progress = Play.Find<ProgressLogic>("progress");
			PointsLogic points = Play.Find<PointsLogic>("points");
			// Each pair is the points scored in one round and the expected unlock bits. Totals add
			// up across rounds: 399 gives 0, 400 sets 2, 2500 adds 4 for 6, and 5000 adds 8 for
			// 14.
			int[][] cases = { new[] { 399, 0 }, new[] { 1, 2 }, new[] { 2099, 2 }, new[] { 1, 6 }, new[] { 2500, 14 }, new[] { 45000, 14 } };
			foreach (int[] c in cases)
			{
				// The state is forced back to GO so that each case plays a fresh round.
				Play.Find<GameplayLogic>("gameplay").gameState = GameplayLogic.State.GO;
				progress.ResetTime();
				points.Set(c[0]);
				progress.UpTime();
				p.EndRound();
				Assert.Equal(c[1], progress.postacieVal.getValue());
			}
			string[] need = Object.FindObjectsOfType<TextMesh>().Select(t => t.text).Where(t => t != null && t.StartsWith("Get")).ToArray();
			Assert.Contains("Get a total 400 points\nto unlock Bo", need);
			Assert.Contains("Get a total 2500 points\nto unlock Kit", need);
			Assert.Contains("Get a total 5000 points\nto unlock Zed", need);
		}
	}

	[Fact]
	public void PrefValKeepsBitsTellsNewOnesAndConfirmsThroughTheGameService()
	{
		using (Play p = new Play())
		{
			MyPrefs.PrefVal val = MyPrefs.GetVal("bits", 0);
			// sum merges bits into the value, so it changes and stays unconfirmed until it is
			// sent.
			val.sum(2);
			Assert.True(val.hasChanged());
			Assert.False(val.isConfirmed());
			Play.Find<StatsMgr>("stats").SendAchivements(val, val.getConfirmed());
			Assert.True(val.isConfirmed());
			Assert.Equal(2, val.getConfirmed());

			MyPrefs.PrefVal again = MyPrefs.GetVal("bits", 0);
			Assert.Equal(2, again.getValue());
			Assert.True(again.isConfirmed());
			// Adding bit 2 again leaves the value unchanged. Adding 4 then makes 6.
			again.sum(2);
			Assert.False(again.hasChanged());
			again.sum(4);
			Assert.True(again.hasChanged());
			Play.Find<StatsMgr>("stats").SendAchivements(again, again.getConfirmed());
			// Over both sends each achievement is logged once, so the second send reports only the
			// new bit.
			Assert.Equal(1, p.Count("YOUR_ACHIEVEMENT_ID_1 "));
			Assert.Equal(1, p.Count("YOUR_ACHIEVEMENT_ID_2 "));
			Assert.Equal(6, again.getConfirmed());
		}
	}

	private class Pool : MyPool<object, int>
	{
		/// <summary>
		/// Counts constructions, so the asserts can tell reused items from new ones.
		/// </summary>
		public int made;
		public override object construct(int key) { made++; return new object(); }
	}

	[Fact]
	public void PoolHandsOutReadyItemsLooksWithoutTakingAndKeepsAReleasedItemOnce()
	{
		Pool pool = new Pool();
		pool.prepare(1);
		object ready = pool.look(1);
		Assert.Same(ready, pool.look(1));
		Assert.Same(ready, pool.get(1));
		// Once the prepared item has been taken, the next get builds a second one.
		Assert.NotSame(ready, pool.get(1));
		Assert.Equal(2, pool.made);
		pool.release(1, ready);
		// Releasing the same item twice stores it only once: one get returns it and the next get
		// has to build a third.
		pool.release(1, ready);
		Assert.Same(ready, pool.get(1));
		pool.get(1);
		Assert.Equal(3, pool.made);
		// look on a key with nothing ready builds an item.
		pool.look(2);
		Assert.Equal(4, pool.made);
	}

	[Fact]
	public void ANewerTextRequestSupersedesAnOlderOneAndClearingCancelsAPendingShow()
	{
		using (Play p = new Play())
		{
			p.Wait(2f);
			TextManager text = Play.Find<TextManager>("levelUp");
			text.FlashText("A", 5f);
			p.Wait(0.1f);
			text.FlashText("B", 5f);
			p.Wait(0.2f);
			// Requesting B 0.1 seconds after A replaces A before A is shown.
			Assert.NotEqual("A", text.textMesh.text);
			p.Wait(0.6f);
			Assert.True(Play.Shown("B"));

			// A negative duration is used here; ClearText then cancels the pending show and leaves
			// the text fully transparent.
			text.FlashText("C", -1f);
			p.Wait(0.1f);
			text.ClearText();
			p.Wait(1f);
			Assert.NotEqual("C", text.textMesh.text);
			Assert.False(text.IsVisible());
			Assert.Equal(0f, text.renderer.material.color.a);

			TextManager play = Play.Find<TextManager>("playBtn");
			play.ClearText();
			// A cleared play button no longer takes taps.
			Assert.False(p.Tap("playBtn"));

			Play.Find<TextManager>("points").FlashText("42", 5f);
			p.Wait(0.5f);
			// Glyph sprites are named by character code, and '4' is 52.
			Assert.Equal("alpha_52", Play.Find<TextPrinter>("points").GetComponentsInChildren<SpriteRenderer>()[0].sprite.name);
		}
	}

	[Fact]
	public void PrinterKernsListedCharactersAndCentresTheText()
	{
		using (Play p = new Play())
		{
			p.Wait(0.1f);
			TextPrinter printer = Play.Find<TextPrinter>("points");
			float centre = 0f;
			printer.expandKerning = "1";
			printer.shrinkKerning = "0";
			printer.Set("10");
			SpriteRenderer[] glyphs = printer.GetComponentsInChildren<SpriteRenderer>();
			// With "1" widened, the glyphs sit 0.08 apart, and the printer shifts left by half its
			// width (0.08 for two glyphs, 0.04 for one).
			Assert.Equal(0.05f, glyphs[0].transform.localPosition.x, 4);
			Assert.Equal(0.13f, glyphs[1].transform.localPosition.x, 4);
			Assert.Equal(centre - 0.08f, printer.transform.position.x, 4);
			printer.Set("7");
			Assert.Equal("alpha_55", glyphs[0].sprite.name);
			Assert.False(glyphs[1].enabled);
			Assert.Equal(centre - 0.04f, printer.transform.position.x, 4);
			printer.customKerning = true;
			printer.Set("10");
			printer.Set("7");
			Assert.Equal(centre, glyphs[0].transform.position.x, 4);
			printer.Set("10");
			// With custom kerning, "10" has its glyphs 0.05 apart, centred around zero at -0.02
			// and +0.03.
			Assert.Equal(centre - 0.02f, glyphs[0].transform.position.x, 4);
			Assert.Equal(centre + 0.03f, glyphs[1].transform.position.x, 4);
		}
	}

	[Fact]
	public void BannerShowsAsARoundStartsIsHiddenEachTimeButRotatesOnlyAfterItsWindow()
	{
		using (Play p = new Play("rft=0"))
		{
			Ads ads = Play.Find<Ads>("ads");
			ads.adFequency = 4f;
			p.StartRound(1);
			p.EndRound();
			Assert.Contains("ads: SmartBanner loaded", p.Log);
			// The banner is loaded when the round ends but is shown only 1.5 seconds after the
			// play tap.
			Assert.DoesNotContain("SmartBanner shown", p.Log);
			p.Tap("playBtn");
			p.Wait(1.5f);
			Assert.Contains("ads: SmartBanner shown", p.Log);
			Assert.False(ads.HasReadyAd());
			p.Wait(1f);
			ads.ShowAds();
			ads.HideAds();
			Assert.Equal(1, p.Count("banner hidden"));
			// Hiding inside the 4-second window counts as a hide but requests no new interstitial.
			// That request comes only after the window has passed.
			Assert.Equal(1, p.Count("Interstitial requested"));
			p.Wait(3f);
			ads.HideAds();
			Assert.Equal(2, p.Count("banner hidden"));
			p.Wait(4.1f);
			Assert.Equal(2, p.Count("Interstitial requested"));
			Assert.True(ads.HasReadyAd());
		}
	}
}
