// One test a job, through the scene as the example builds it, with taps and frames as it delivers them.
using System.IO;
using UnityEngine;
using Xunit;

public class JobTests
{
	[Fact]
	public void IntroShowsCreditsThenTheMenu()
	{
		using (Play p = new Play())
		{
			// Checked before any Wait, so these hold as soon as the scene is built.
			Assert.Equal(3f, Camera.main.GetComponent<PixelPerfect>().zoom);
			Assert.Equal(1.6f, Camera.main.orthographicSize, 3);
			Assert.Contains("sign-in asked", p.Log);
			p.Wait(3.5f);
			Assert.True(Play.Shown("(c) 2014 Example\nDevelopers"));
			// The stub's localEulerAngles returns the raw accumulated angle, not one reduced below
			// 360, so the spin's total shows here.
			Assert.Equal(1830f, GameObject.Find("title").transform.localEulerAngles.z);
			Assert.Contains("sound: poofSound(Clone)", p.Log);
			Assert.True(Play.Find<TextManager>("playBtn").IsVisible());
			Assert.True(Play.Find<TextManager>("changeBtn").IsVisible());
			p.Wait(4f);
			Assert.True(Play.Shown("music by Jordan Vale"));
			p.Wait(3.4f);
			Assert.NotNull(GameObject.Find("copyright"));
			p.Wait(0.3f);
			Assert.Null(GameObject.Find("copyright"));
			// No ad is asked for by 11.2 s, but one is by 15.2 s.
			Assert.DoesNotContain("requested", p.Log);
			p.Wait(4f);
			Assert.Contains("ads: Interstitial requested", p.Log);
		}
	}

	[Fact]
	public void LayoutScriptsPlaceTheirObjectsOnScreen()
	{
		using (Play p = new Play())
		{
			p.Wait(3.5f);
			Camera camera = Camera.main;
			Vector3 music = camera.WorldToScreenPoint(GameObject.Find("musicSwitch").transform.position);
			Assert.Equal(54f, music.x, 2);
			Assert.Equal(912f, music.y, 2);
			Vector3 sound = camera.WorldToScreenPoint(GameObject.Find("soundSwitch").transform.position);
			Assert.Equal(135f, sound.x, 2);
			Assert.Equal(912f, sound.y, 2);
			// The change icon sits 48 screen units left of x = 540.
			Assert.Equal(540f - 48f, camera.WorldToScreenPoint(GameObject.Find("changeIcon").transform.position).x, 2);
			Vector3 copyright = camera.WorldToScreenPoint(GameObject.Find("copyright").transform.position);
			Assert.Equal(270f, copyright.x, 2);
			Assert.Equal(76.8f, copyright.y, 2);
			// A SpriteAlign added after the scene has started; the 0.1 s wait gives its script
			// frames to place the object.
			SpriteAlign once = new GameObject("once").AddComponent<SpriteAlign>();
			once.position = new Vector2(0.5f, 0.25f);
			once.once = true;
			p.Wait(0.1f);
			Assert.Equal(240f, camera.WorldToScreenPoint(once.transform.position).y, 2);
			Assert.Equal(0.0124f, GameObject.Find("title").transform.localScale.x, 5);
			Assert.Equal(Mathf.RoundToInt(64f / Play.Find<TextMesh>("title").characterSize), Play.Find<TextMesh>("title").fontSize);
			// The rate button starts below the screen, and ShowText(-1f) plus 1.1 s brings it up
			// to (135, 96).
			Assert.True(camera.WorldToScreenPoint(GameObject.Find("rateBtn").transform.position).y < 0f);
			Play.Find<TextManager>("rateBtn").ShowText(-1f);
			p.Wait(1.1f);
			Vector3 rate = camera.WorldToScreenPoint(GameObject.Find("rateBtn").transform.position);
			Assert.Equal(135f, rate.x, 2);
			Assert.Equal(96f, rate.y, 2);
		}
	}

	[Fact]
	public void RoundScoresUntilTimeRunsOutThenShowsTheHighScore()
	{
		using (Play p = new Play())
		{
			PointsLogic points = Play.Find<PointsLogic>("points");
			// With zero taps the round waits in READY with the how-to text shown.
			p.StartRound(0);
			Assert.Equal(GameplayLogic.State.READY, Play.State);
			Assert.True(Play.Find<TextManager>("howTo").IsVisible());
			int first = 0, last = 0;
			// 70 taps 0.25 s apart span 17.5 s; the gain from the first tap is 1 and from the last
			// is 5, so each tap is worth more as the round goes on.
			for (int i = 0; i < 70; i++)
			{
				int before = points.GetScore();
				p.Tap("shuffler");
				p.Wait(0.25f);
				last = points.GetScore() - before;
				if (i == 0) first = last;
			}
			Assert.Equal(1, first);
			Assert.Equal(5, last);
			Assert.Equal(GameplayLogic.State.GO, Play.State);
			Assert.False(Play.Find<TextManager>("howTo").IsVisible());
			int score = points.GetScore();
			p.EndRound();
			Assert.Contains("sound: end", p.Log);
			Assert.True(Play.Shown("Game Over"));
			Assert.True(Play.Shown("New High Score!\nTotal: " + score));
			Assert.True(Play.Find<TextManager>("playBtn").IsVisible());
			// After a first round both the saved high score and the saved total equal that round's
			// score.
			Assert.Contains("mhs=" + score, File.ReadAllText(p.prefs));
			Assert.Contains("mts=" + score, File.ReadAllText(p.prefs));

			// The second round scores 1 from its single tap, so the high score stays put and the
			// total grows by 1.
			p.Tap("playBtn");
			p.Wait(1.5f);
			p.Tap("shuffler");
			p.EndRound();
			Assert.True(Play.Shown("High Score: " + score + "\nTotal: " + (score + 1)));
		}
	}

	[Fact]
	public void GameOverSendsTheUnlockedCharactersAndTheHighScore()
	{
		// A one-tap round adds 1 point, so 700 remains the high score sent to the leaderboard; the
		// trailing space makes each achievement match end at the id.
		using (Play p = new Play("mts=2600", "mhs=700"))
		{
			p.StartRound(1);
			p.EndRound();
			Assert.Contains("postaList=6", File.ReadAllText(p.prefs));
			Assert.Contains("achievement: YOUR_ACHIEVEMENT_ID_1 ", p.Log);
			Assert.Contains("achievement: YOUR_ACHIEVEMENT_ID_2 ", p.Log);
			Assert.DoesNotContain("YOUR_ACHIEVEMENT_ID_3", p.Log);
			Assert.Contains("leaderboard: YOUR_LEADERBOARD_ID 700", p.Log);
		}
	}

	[Fact]
	public void ChangeSelectsUnlockedCharactersAndTellsWhatTheLockedOnesNeed()
	{
		using (Play p = new Play("mts=500"))
		{
			p.Wait(2f);
			Assert.True(p.Tap("changeBtn"));
			p.Wait(0.5f);
			Assert.True(Play.Shown("Bo selected"));
			Assert.Equal("head1", Play.Find<SpriteRenderer>("changeIcon").sprite.name);
			Assert.Equal("head1", Play.Find<SpriteRenderer>("0003_Head").sprite.name);

			// Tapping onto a character a 500 total can't unlock shows its requirement while the
			// body keeps its earlier sprite, and chss=1 is saved.
			p.Tap("changeBtn");
			p.Wait(0.5f);
			Assert.False(Play.Shown("Bo selected"));
			Assert.True(Play.Shown("Get a total 2500 points\nto unlock Kit"));
			Assert.Equal("locked2", Play.Find<SpriteRenderer>("changeIcon").sprite.name);
			Assert.Equal("body1", Play.Find<SpriteRenderer>("body").sprite.name);
			Assert.Contains("chss=1", File.ReadAllText(p.prefs));
		}
	}

	[Fact]
	public void MusicSwitchMutesAndUnmutesAndRemembers()
	{
		using (Play p = new Play())
		{
			p.Wait(0.5f);
			AudioSource music = Play.Find<AudioSource>("music");
			p.Tap("musicSwitch");
			Assert.True(music.mute);
			Assert.Equal("musicSwitchOff", Play.Find<SpriteRenderer>("musicSwitch").sprite.name);
			Assert.False(Play.Find<AudioSource>("click").mute);
			p.Tap("musicSwitch");
			Assert.False(music.mute);
			// The third tap mutes again before Restart, so the muted state after it must come from
			// the prefs file, which Restart rebuilds from.
			p.Tap("musicSwitch");
			p.Restart();
			p.Wait(0.1f);
			Assert.True(Play.Find<AudioSource>("music").mute);
		}
	}

	[Fact]
	public void SoundSwitchMutesAndUnmutesAndRemembers()
	{
		using (Play p = new Play())
		{
			p.Wait(2f);
			p.Tap("soundSwitch");
			// Every AudioSource except the one named music is muted.
			foreach (AudioSource sound in Object.FindObjectsOfType<AudioSource>())
				Assert.Equal(sound.name != "music", sound.mute);
			p.Tap("playBtn");
			// The click sound is muted, so no click line is logged.
			Assert.DoesNotContain("sound: click", p.Log);
			p.Restart();
			p.Wait(0.1f);
			Assert.True(Play.Find<AudioSource>("click").mute);
			p.Tap("soundSwitch");
			Assert.False(Play.Find<AudioSource>("end").mute);
		}
	}

	[Fact]
	public void ShareTweetsTheHighScoreOnlyWithTwitter()
	{
		using (Play p = new Play("mhs=500"))
		{
			// Share does nothing before a round; after one, it tweets the saved 500, since one tap
			// doesn't beat it.
			Assert.False(p.Tap("shareBtn"));
			p.StartRound(1);
			p.EndRound();
			Assert.True(p.Tap("shareBtn"));
			Assert.Contains("twitter post: My high score is 500 points!", p.Log);
			// Without Twitter the next tap posts nothing, so the count stays 1.
			AdMobPlugin.twitterPresent = false;
			p.Wait(0.1f);
			p.Tap("shareBtn");
			Assert.Equal(1, p.Count("twitter post"));
		}
	}

	[Fact]
	public void AdsShowOnPlayRetryWhenRefusedAndStayOffWhenTurnedOff()
	{
		using (Play p = new Play("rft=0"))
		{
			p.StartRound(0);
			Assert.Contains("ads: Interstitial loaded", p.Log);
			Assert.Contains("ads: Interstitial shown", p.Log);
		}
		// With ads refused, failure shows by 16 s, a banner is asked for by 39 s, and Play shows
		// nothing.
		using (Play p = new Play())
		{
			AdMobPlugin.refuseAds = true;
			p.Wait(16f);
			Assert.Contains("ads: Interstitial failed", p.Log);
			p.Wait(23f);
			Assert.Contains("ads: SmartBanner requested", p.Log);
			p.Tap("playBtn");
			Assert.DoesNotContain("shown", p.Log);
		}
		// With rak=0, nothing is asked for or shown, even after Play.
		using (Play p = new Play("rak=0"))
		{
			p.Wait(20f);
			p.Tap("playBtn");
			Assert.DoesNotContain("requested", p.Log);
			Assert.DoesNotContain("shown", p.Log);
		}
	}
}
