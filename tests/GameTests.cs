/*
 * Plays level 4, the main game, and checks the help hold, the route ride and sway, the wave timer,
 * lock-on and firing, the camera limits, downing the enemy and the next wave, the time-out and
 * pause screens, the ramming crash, the voice loop and the enemy's hover. Many tests first send
 * helapOFF so that the help hold does not freeze time. Checks read named objects, drawn GUI
 * strings with their rectangles, and timed log lines.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : Play {
	/// <summary>
	/// In these tests, pointer child 0 is the bar that grows while aiming and hides on lock, and
	/// child 2 shows on lock.
	/// </summary>
	static Transform Pointer(int child) => Find("pointer").transform.GetChild(child);
	static string Text(string name) => Find(name).GetComponent<Text>().text;
	static GameObject[] All(string name) => Engine.objects.Where(o => o.name == name).ToArray();

	[Fact]
	public void HelpHoldsTheGameForFiveSecondsOrUntilItsButton() {
		Start("4");
		// The help hold keeps the time scale at 0 for five seconds, then removes helap and logs
		// its one line; after helapOFF that line never comes.
		Do("wait 4.9");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Find("helap"));
		Do("wait 0.2");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("helap"));
		Assert.Equal(1, Logged("asffffffffffffffffffffffffffffffff"));
		Start("4");
		Do("send player helapOFF");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("helap"));
		Do("wait 5.2");
		Assert.Equal(0, Logged("asff"));
	}

	[Fact]
	public void PlayerRidesARouteAndSwaysWithItsClip() {
		Start("4");
		var route = Engine.objects.Single(o => o.name.StartsWith("route"));
		var player = Find("player");
		Assert.Same(route.transform, player.transform.parent);
		// The clip is p followed by the character right after "route" in the route's name, so a
		// route named route3 would play p3.
		var clip = "p" + route.name[5];
		Assert.Equal(clip, player.GetComponent<Animation>().clip.name);
		Assert.Equal(1, Logged($"animation {clip} plays on player"));
		float minX = 9, maxX = -9, minSpeed = 9, maxSpeed = 0;
		// 200 frames of 0.02 s span four seconds, over which child 0 sways between -7.5 and 7.5 on
		// x and the clip speed ranges from 2.0 to 2.4.
		for (int i = 0; i < 200; i++) {
			Do("wait 0.02");
			float x = player.transform.GetChild(0).localPosition.x, speed = player.GetComponent<Animation>()[clip].speed;
			(minX, maxX, minSpeed, maxSpeed) = (Math.Min(minX, x), Math.Max(maxX, x), Math.Min(minSpeed, speed), Math.Max(maxSpeed, speed));
		}
		Assert.Equal(-7.5, minX, 1);
		Assert.Equal(7.5, maxX, 1);
		Assert.Equal(2.0, minSpeed, 1);
		Assert.Equal(2.4, maxSpeed, 1);
	}

	[Fact]
	public void TimerCountsDownInGameTimeWithTwoDigitSeconds() {
		Start("4");
		Do("turn cams 0 40 0", "wait 1");
		Assert.Equal("TIME : 01:01", Text("time_txt"));
		Assert.Equal("WAVE : 01", Text("wave_txt"));
		// The 4.02 s covers the rest of the help hold, when the clock stands at 01:01; two more
		// seconds bring it to 00:59, and seconds keep two digits down to 00:09.
		Do("wait 4.02", "wait 2");
		Assert.Equal("TIME : 00:59", Text("time_txt"));
		Do("wait 50");
		Assert.Equal("TIME : 00:09", Text("time_txt"));
		Do("wait 10");
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void LockOnGrowsTheBarThenFiresABurstFromBothGuns() {
		Start("4");
		Do("send player helapOFF", "wait 1.4");
		Assert.True(Pointer(0).gameObject.activeSelf && Pointer(1).gameObject.activeSelf);
		Assert.InRange(Pointer(0).localScale.x, 0.5f, 0.6f);
		Assert.Empty(Times("sound locked"));
		var guns = new[] { Find("rite_gun").transform, Find("left_gun").transform };
		var fromGun = new int[4];
		// Each frame, newly appeared bullets are tagged 0 if they sit on the right gun and 1
		// otherwise; shot advances inside the foreach, so the loop ends once four are seen, and
		// their sounds fall 0.1 s apart from the lock.
		for (int shot = 0; shot < 4; Do("wait 0.02")) {
			foreach (var b in All("bullet_normal(Clone)").Skip(shot))
				fromGun[shot++] = (b.transform.position - guns[0].position).magnitude < 0.01f ? 0 : 1;
		}
		float locked = Times("sound locked").Single();
		Assert.True(Pointer(2).gameObject.activeSelf);
		Assert.False(Pointer(0).gameObject.activeSelf);
		Assert.Equal(new[] { 0, 1, 0, 1 }, fromGun);
		var shots = Times("sound firee");
		for (int i = 0; i < 4; i++) Assert.Equal(locked + 0.1f * i, shots[i], 2);
		Do("wait 0.04");
		var bullets = All("bullet_normal(Clone)");
		Assert.Equal(new[] { 359f, 1, 359, 1 }, bullets.Select(b => (float)Math.Round(b.transform.eulerAngles.y)));
		Assert.Equal(-10.5, bullets[0].GetComponent<Rigidbody>().velocity.x, 1);
		Do($"wait {locked + 2.1f - Time.time}");
		Assert.False(Pointer(2).gameObject.activeSelf);
	}

	[Fact]
	public void LockTakesLongerWithAGyroscope() {
		Start("4");
		// With the gyroscope on and the level reloaded, the lock comes after 2.4 s but by 2.6 s.
		Do("gyro on");
		Application.LoadLevel("4");
		Do("wait 0.02", "send player helapOFF", "wait 2.4");
		Assert.Empty(Times("sound locked"));
		Do("wait 0.2");
		Assert.Single(Times("sound locked"));
	}

	[Fact]
	public void EnemyInLineButOutsideTheAimLimitsIsNotLocked() {
		Start("4");
		// At camera yaw 40, an enemy at (96, 51, 115) is not aimed at, while at yaw 30, one at
		// (75, 51, 130) brings up the bar.
		Do("send player helapOFF", "turn cams 0 40 0", "move dushman_ka_jahaz 96 51 115", "wait 2");
		Assert.False(Pointer(0).gameObject.activeSelf);
		Assert.Empty(Times("sound locked"));
		Do("turn cams 0 30 0", "move dushman_ka_jahaz 75 51 130", "wait 0.2");
		Assert.True(Pointer(0).gameObject.activeSelf);
	}

	[Fact]
	public void CameraIsHeldWithinItsLimits() {
		Start("4");
		var cams = Find("cams").transform;
		// Each row is a requested turn and the held local angles: yaw 60 is held at 45, yaw 300 at
		// 315, and pitch -30 at 340, with roll always 0.
		foreach (var (turn, x, y) in new[] { ("0 60 0", 0f, 45f), ("0 300 0", 0, 315), ("-30 10 20", 340, 10) }) {
			Do("turn cams " + turn, "wait 0.02");
			Assert.Equal(x, cams.localEulerAngles.x, 1);
			Assert.Equal(y, cams.localEulerAngles.y, 1);
			Assert.Equal(0, Math.Round(cams.localEulerAngles.z) % 360);
		}
	}

	[Fact]
	public void ThreeBulletsDownTheEnemyAndBringANewWave() {
		Start("4");
		Do("send player helapOFF");
		var enemy = Find("dushman_ka_jahaz");
		var route = enemy.transform.parent.gameObject.name;
		WaitFor("Chota Fire lag gya", 2);
		Assert.True(enemy.activeSelf);
		// The enemy stays active after two hits and goes inactive on the third, with an explosion
		// and the thaa sound.
		WaitFor("Chota Fire lag gya", 3);
		float hit = Time.time;
		Assert.False(enemy.activeSelf);
		Assert.NotNull(Find("explosion(Clone)"));
		Assert.Equal(1, Logged("sound thaa"));
		Do("wait 1.06");
		Assert.Null(Find("explosion(Clone)"));
		Do("wait 0.5");
		// About 1.56 s after the hit, the new-wave banner is drawn on both halves; a second later
		// the mission completes, the route is swapped for a different one, and the wave and time
		// texts move on.
		Assert.True(Drawn("texture new_wave (118,380,404,41)") && Drawn("texture new_wave (758,380,404,41)"));
		Assert.True(Find("player").GetComponent<controller>().mat.color.a > 0);
		Do("wait 1");
		Assert.Equal(1, Logged("Misson Complete"));
		Assert.Null(Find(route));
		var next = Engine.objects.Single(o => o.name.StartsWith("route"));
		Assert.NotEqual(route, next.name);
		Assert.Equal(1, Logged($"animation p{next.name[5]} plays on player"));
		Assert.Equal("WAVE : 02", Text("wave_txt"));
		Assert.Equal("TIME : 00:59", Text("time_txt"));
		Assert.True(Drawn("texture new_wave2 (118,380,404,41)"));
		Do("wait 1");
		Assert.Empty(Engine.draws);
		Do("send bullet_normal(Clone) dess", "send bullet_normal(Clone) ssss");
		Assert.Equal(1, Logged("sound bs plays once on bullet_normal(Clone)"));
		Assert.Equal(1, Logged("sound ss plays once on bullet_normal(Clone)"));
	}

	[Fact]
	public void OneRocketDownsTheEnemy() {
		Start("4");
		Do("send player helapOFF", "send player bara_fire");
		Assert.Equal(2, All("bullet_rocket_Low(Clone)").Length);
		Do("wait 0.6");
		Assert.Equal(1, Logged("Bara Fire lag gya"));
		Assert.Equal(1, Logged("sound thaa"));
		Assert.Null(Find("dushman_ka_jahaz"));
	}

	[Fact]
	public void WaveTimeShrinksByFiveAWaveDownToTwenty() {
		Start("4");
		Do("send player helapOFF");
		// The time shown after each completed wave starts five seconds lower, from 59 down to 19,
		// and stays 19 on the tenth.
		foreach (var seconds in new[] { 59, 54, 49, 44, 39, 34, 29, 24, 19, 19 }) {
			WaitFor("Misson Complete", Logged("Misson Complete") + 1);
			Do("wait 0.02");
			Assert.Equal($"TIME : 00:{seconds}", Text("time_txt"));
		}
		Assert.Equal("WAVE : 11", Text("wave_txt"));
	}

	[Fact]
	public void TimeOutEndsTheGameTheNextRoundTimesAfreshAndItsMenuButtonLeaves() {
		Start("4");
		// The round times out between 65.1 and 66.1 s, stopping time, muting, and drawing the
		// results with a countdown on both halves.
		Do("turn cams 0 40 0", "wait 65.1");
		Assert.Equal(1, Time.timeScale);
		Do("wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Find("player").GetComponent<controller>().mat.color.a > 0);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(1, Logged("sound stops on player"));
		Assert.Equal(1, Logged("sound muted on player"));
		foreach (var x in new[] { 362, 1002 })
			foreach (var label in new[] { $"\"01:01\" ({x},340,200,40)", $"\"3.3\" ({x},395,200,40)", $"\"00\" ({x},450,200,40)", $"\"6 Secs\" ({x},505,200,40)" })
				Assert.True(Drawn("label " + label), label);
		Assert.True(Drawn("texture go_popup (0,0,640,800)") && Drawn("texture go_popup (640,0,640,800)"));
		Do("wait 3");
		Assert.True(Drawn("label \"3 Secs\" (362,505,200,40)"));
		// After the countdown the level reloads, and the second round's results again show 01:01;
		// the menu button then loads the menu.
		Do("wait 3.1", "turn cams 0 40 0", "wait 66.1");
		Assert.Equal(2, Logged("level 4 loaded"));
		Assert.True(Drawn("label \"01:01\" (362,340,200,40)"));
		Do("click 930 600");
		Assert.True(Drawn("label \"LOADING...\" (570,650,200,40)"));
		Assert.Equal(1, Logged("ads: native ad hidden"));
		Assert.Equal(1, Logged("ads: banner shown"));
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void EscapePausesUntilResumeOrEscapeAndItsMenuButtonLeaves() {
		Start("4");
		Do("send player helapOFF", "wait 0.5", "key Escape");
		// Escape stops both animations, shows the ads and the pause screen, and holds the timer;
		// the resume button or a second Escape restores them.
		Animation player = Find("player").GetComponent<Animation>(), enemy = Find("dushman_ka_jahaz").GetComponent<Animation>();
		Assert.Equal(1, Logged("ads: interstitial shown (InterstitialAD)"));
		Assert.Equal(1, Logged("ads: native ad shown"));
		Assert.False(player.enabled || enemy.enabled);
		foreach (var d in new[] { "texture kala (0,0,1280,800)", "texture gp_popup (648,88,625,625)", "texture gpTxt (689,150,543,74)", "texture title (15,250,575,250)", "button menu_btn (800,460,90,80)", "button resume_btn (1040,460,90,80)" })
			Assert.True(Drawn(d), d);
		var time = Text("time_txt");
		Do("wait 2");
		Assert.Equal(time, Text("time_txt"));
		Do("click 1050 480");
		Assert.Equal(1, Logged("ads: native ad hidden"));
		Assert.True(player.enabled && enemy.enabled);
		Do("key Escape", "key Escape");
		Assert.Equal(2, Logged("ads: native ad hidden"));
		Assert.True(player.enabled && enemy.enabled);
		Do("key Escape", "click 820 480");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void EnemyRammingThePlayerFallsAndThePlayerCrashesOnTheGround() {
		Start("4");
		Do("send player helapOFF", "move dushman_ka_jahaz 0 50 0", "wait 0.1");
		var body = Find("dushman_ka_jahaz").GetComponent<Rigidbody>();
		Assert.True(body.useGravity);
		// The rammed enemy falls and tumbles but explodes only once the player is moved near the
		// ground, at height 0.5.
		Assert.True(body.velocity.y < 0 && body.angularVelocity.magnitude > 0);
		Assert.Null(Find("explosion(Clone)"));
		Do("move player 0 0.5 0", "wait 0.04");
		Assert.Equal(0.5, Find("explosion(Clone)").transform.position.y, 1);
		Do("wait 1");
		Assert.Equal(0, Time.timeScale);
		Do("wait 6.2");
		Assert.Equal(2, Logged("level 4 loaded"));
	}

	[Fact]
	public void VoicesStartAfterTwoSecondsAndRepeatEveryFiveToSeven() {
		Start("4");
		Do("wait 5.1", "wait 15");
		var voices = Times("sound voices");
		// The first voice is at 2 s, and the gap, between 5 and 7 s, is the same each time.
		Assert.Equal(2, voices[0], 2);
		float rate = voices[1] - voices[0];
		Assert.InRange(rate, 4.99f, 7.01f);
		for (int i = 2; i < voices.Length; i++) Assert.Equal(rate, voices[i] - voices[i - 1], 1);
	}

	[Fact]
	public void EnemyHoversOnlyWhileTheGameRuns() {
		Start("4");
		Do("wait 0.1");
		var enemy = Find("dushman_ka_jahaz");
		var clip = enemy.GetComponent<Animation>()["dushman_hover"];
		// Before helapOFF the hover clip runs at speed 1; in play it changes every frame within 2
		// to 2.5, and the rotor turns 16 degrees per 0.02 s frame.
		Assert.Equal(1, clip.speed);
		Do("send player helapOFF", "wait 0.5");
		var rotor = Find("dushman_rotor").transform;
		float speed = clip.speed, yaw = rotor.eulerAngles.y;
		Assert.InRange(speed, 2f, 2.5f);
		Assert.True(enemy.transform.GetChild(0).localPosition.x > -0.075f);
		Assert.True(enemy.GetComponent<CapsuleCollider>().center.x > -0.05f);
		Do("wait 0.02");
		Assert.NotEqual(speed, clip.speed);
		Assert.Equal((yaw + 16) % 360, rotor.eulerAngles.y, 1);
	}
}
