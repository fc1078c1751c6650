/*
 * Plays the flight scene and checks, frame by frame, the player's fade-in and controls, lock-on
 * and firing, the crash, the enemy's and the ship's path following, the top camera and radar, the
 * drifting scenery and the ground gunner. Checks read state off named objects and off log lines,
 * whose bracketed game times the Play helpers parse.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class FlightTests : Play {
	static Transform T(string name) => Find(name).transform;
	/// <summary>
	/// Keeps clones within 50 units on x of the given x, so the player's bullets near 0 and the
	/// gunner's near -300 are counted apart.
	/// </summary>
	static GameObject[] Near(string name, float x) => Engine.objects.Where(o => o.name == name && Math.Abs(o.transform.position.x - x) < 50).ToArray();

	[Fact]
	public void FadesInLogsOmniAndFliesByEditorOrDeviceControls() {
		Start("flight");
		Do("wait 0.1");
		Assert.Equal(0.95, Find("player").GetComponent<controller1>().mat.color.a, 2);
		// Counts five log lines whose whole text after the time is 0.
		Assert.Equal(5, Engine.log.Count(l => l.EndsWith("] 0")));
		Transform player = T("player"), body = T("body");
		Do("editor on", "axis Vertical 1", "axis Horizontal 0.5", "wait 0.02");
		// One 0.02 s frame of editor input leaves the player at height 50.25 and pitched 4
		// degrees, with the body rolled to 352 (that is, -8) and shifted 5 on x.
		Assert.Equal(50.25, player.position.y, 2);
		Assert.Equal(4, player.eulerAngles.x, 1);
		Assert.Equal(352, body.localEulerAngles.z, 1);
		Assert.Equal(5, body.localPosition.x, 2);
		Do("editor off", "tilt 0.6 0 0.8", "wait 0.02");
		// Once editor mode is off, the device tilt drives the same values instead: roll 336, shift
		// 6, pitch 3.2, and 0.4 more climb in one frame.
		Assert.Equal(336, body.localEulerAngles.z, 1);
		Assert.Equal(6, body.localPosition.x, 2);
		Assert.Equal(3.2, player.eulerAngles.x, 1);
		Assert.Equal(50.65, player.position.y, 2);
	}

	[Fact]
	public void EnemyInLineForTwoSecondsDrawsRocketsAndChotaFireShootsTwice() {
		Start("flight");
		// Seven seconds pass with no rocket; WaitFor then allows up to 500 frames for the rocket
		// hit to be logged.
		Do("wait 7");
		Assert.Empty(Near("bullet_rocket_Low(Clone)", 0));
		WaitFor("Bara Fire lag gya", 1, 500);
		Assert.Equal(2, Near("bullet_rocket_Low(Clone)", 0).Length);
		Assert.Equal(1, Logged("SendMessage mc has no receiver!"));
		Assert.Null(Find("dushman_ka_jahaz"));
		Assert.NotNull(Find("explosion(Clone)"));
		Do("send player chota_fire");
		// The first chota_fire bullet leaves the right gun at once and the second leaves the left
		// gun a second later, so at 0.98 s only one exists.
		Assert.Equal(T("rite_gun").position, Near("bullet_normal(Clone)", 0).Single().transform.position);
		Do("wait 0.98");
		Assert.Single(Near("bullet_normal(Clone)", 0));
		Do("wait 0.02");
		Assert.Equal(T("left_gun").position, Near("bullet_normal(Clone)", 0)[1].transform.position);
	}

	[Fact]
	public void CrashWrecksThePlayerWhichFallsToTheGround() {
		Start("flight");
		Do("wait 0.1", "move dushman_ka_jahaz 0 50 0", "wait 0.04");
		var player = Find("player");
		Assert.NotNull(Find("explosion(Clone)"));
		Assert.True(player.GetComponent<Rigidbody>().useGravity);
		Assert.Null(Find("model"));
		Assert.NotNull(Find("wreck"));
		Assert.Null(T("body").parent);
		Assert.Equal(1, Logged("sound beep plays on player"));
		var enemy = Find("dushman_ka_jahaz").GetComponent<Rigidbody>();
		Assert.True(enemy.useGravity && enemy.angularVelocity.magnitude > 0);
		// An explosion near ground height once the player's sound stops shows that the wreck came
		// down.
		WaitFor("sound stops on player", 1, 500);
		Assert.InRange(Find("explosion(Clone)").transform.position.y, -2, 2);
		Do("wait 0.5");
		Assert.True(player.GetComponent<controller1>().mat.color.a > 0.5f);
		Assert.Equal(1, Time.timeScale);
		Do("wait 0.52");
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void WaypointFlyerSlowsNearItsPointsAndLoopsOrStops() {
		Start("flight");
		var enemy = T("dushman_ka_jahaz");
		var flyer = enemy.GetComponent<waypoint>();
		Do("wait 3.5");
		// The enemy's speed falls from 20–27 to 10–16 as it nears a waypoint; by seven seconds it
		// heads toward lower x, and with loop off it stands still.
		Assert.InRange(flyer.speed, 20, 27);
		Do("wait 2.5");
		Assert.InRange(flyer.speed, 10, 16);
		Do("wait 1");
		float x = enemy.position.x;
		Do("wait 0.2");
		Assert.True(enemy.position.x < x);
		Start("flight");
		enemy = T("dushman_ka_jahaz");
		enemy.GetComponent<waypoint>().loop = false;
		Do("wait 7");
		var at = enemy.position;
		Do("wait 0.2");
		Assert.Equal(at, enemy.position);
	}

	[Fact]
	public void WaypointFlyerPausesResumesAndSwitchesPath() {
		Start("flight");
		var enemy = T("dushman_ka_jahaz");
		Do("wait 1", "send dushman_ka_jahaz pause");
		var at = enemy.position;
		Do("wait 0.2");
		Assert.Equal(at, enemy.position);
		Do("send dushman_ka_jahaz resume", "wait 0.2");
		Assert.NotEqual(at, enemy.position);
		// Switching to ship_path2 must bring the enemy at least 40 units nearer that path's first
		// point within three seconds.
		var target = T("ship_path2_0").position;
		float far = (enemy.position - target).magnitude;
		Do("send dushman_ka_jahaz swp ship_path2", "wait 3");
		Assert.True((enemy.position - target).magnitude < far - 40);
	}

	[Fact]
	public void ShipSteersAlongItsPathPausesAndLoopsOrStopsAtTheLast() {
		Start("flight");
		var ship = T("ship");
		Do("wait 1");
		Assert.Equal(130, ship.position.z, 0);
		Do("wait 6");
		Assert.InRange(ship.eulerAngles.y, 5, 30);
		Do("send ship pause");
		var at = ship.position;
		Do("wait 1");
		Assert.Equal(at, ship.position);
		Do("send ship resume", "wait 10");
		at = ship.position;
		// Without looping, the ship ends within 25 of ship_path1_1 and stays there; with loop on,
		// it is over 200 away at 16 s.
		Assert.True((at - T("ship_path1_1").position).magnitude < 25);
		Do("wait 2");
		Assert.Equal(at, ship.position);
		Start("flight");
		ship = T("ship");
		ship.GetComponent<asli_wp>().loop = true;
		Do("wait 16");
		Assert.True((ship.position - T("ship_path1_1").position).magnitude > 200);
		Do("send ship swp ship_path2", "wait 2");
		float x = ship.position.x;
		Do("wait 1");
		Assert.True(ship.position.x < x);
	}

	[Fact]
	public void TopCameraFollowsThePlayerAndTheRadarTurns() {
		Start("flight");
		Do("move player 5 60 7", "turn player 0 30 0", "wait 0.1");
		Assert.Equal(T("player").position, T("topcam").position);
		// The top camera copies the player's position and yaw, and a player yaw of 30 turns the
		// radar to a local yaw of 10.
		Assert.Equal(30, T("topcam").eulerAngles.y, 1);
		Assert.Equal(10, T("radar").localEulerAngles.y, 1);
	}

	[Fact]
	public void SceneryDriftsSwaysTurnsAndClimbs() {
		Start("flight");
		Do("wait 1");
		Transform cyrovel = T("cyrovel"), chawal = T("starting_chawal"), jet = T("jet");
		// After one second, cyrovel is at z -300 inside a sway band, starting_chawal at z -2910
		// turned 1 degree, and the jet at z -500, height 100; cyrovel_child appears near three
		// seconds.
		Assert.Equal(-300, cyrovel.position.z, 0);
		Assert.InRange(cyrovel.position.x, -180, -140);
		Assert.InRange(cyrovel.position.y, 580, 620);
		Assert.Equal(-2910, chawal.position.z, 1);
		Assert.Equal(1, chawal.eulerAngles.y, 1);
		Assert.Equal(-500, jet.position.z, 0);
		Assert.Equal(100, jet.position.y, 1);
		Assert.Null(Find("cyrovel_child"));
		Do("wait 2.02");
		Assert.NotNull(Find("cyrovel_child"));
		Assert.InRange(jet.position.y, 180, 230);
		jet.GetComponent<copter_striaght>().ulta = true;
		float z = jet.position.z;
		Do("wait 0.1");
		Assert.Equal(z - 50, jet.position.z, 0);
		Do("wait 13");
		z = chawal.position.z;
		Do("wait 0.1");
		Assert.True(chawal.position.z > z);
	}

	[Fact]
	public void GunnerFiresTwoBurstsOfFourFromAlternateMuzzles() {
		Start("flight");
		Do("wait 1.02");
		Assert.Equal(T("blt1").position, Near("bullet_normal(Clone)", -300).Single().transform.position);
		Do("wait 0.1");
		Assert.Equal(T("blt2").position, Near("bullet_normal(Clone)", -300)[1].transform.position);
		Do("wait 2.38");
		var shots = Times("sound firee plays once on gunner");
		// Two bursts of four shots 0.1 s apart, starting at 1.02 and 3.02 s, alternate muzzles
		// blt1 and blt2 and yaws 359 and 1.
		Assert.Equal(new[] { 1.02f, 1.12f, 1.22f, 1.32f, 3.02f, 3.12f, 3.22f, 3.32f }, shots.Select(t => (float)Math.Round(t, 2)));
		var bullets = Near("bullet_normal(Clone)", -300);
		Assert.Equal(new[] { 359f, 1, 359, 1, 359, 1, 359, 1 }, bullets.Select(b => (float)Math.Round(b.transform.eulerAngles.y)));
	}
}
