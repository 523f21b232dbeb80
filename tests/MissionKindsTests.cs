/*
 * Plays gameplay missions through the GameplayTests helpers and checks how each kind of mission is
 * won and lost. Shoot reads target positions from "show" lines, and for a moving target it leads
 * him: it drags the view ahead of his path and waits for him to reach the scope centre before
 * firing. Won, Lost and KilledOnHisWay each wrap a shared ending check, and the tests chain
 * several missions in one run.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// The mission kinds beyond finding, clearing, timing and single shots: each won and lost its way.
public class MissionKindsTests
{
	/// <summary>
	/// Invariant culture makes "0.5" parse as a half whatever the machine's locale.
	/// </summary>
	static float N(string pText) { return float.Parse(pText.Trim(), CultureInfo.InvariantCulture); }

	static string Run(params string[] pCommands) { return GameplayTests.Run(pCommands); }

	static float[] At(string pShow, string pTarget)
	{
		// The first two fields after the target name are read as his viewport x and y.
		string[] t = GameplayTests.Line(pShow, "target " + pTarget + ":").Split(' ');
		return new[] { N(t[0]), N(t[1]) };
	}

	/// Drags the view so that viewport point (pX, pY) of the shown screen comes to the scope centre.
	static void Drag(string pShow, double pX, double pY)
	{
		// The first aim field, after its first four characters, is taken as a field of view in
		// degrees, and its half angle gives lTan.
		double lTan = Math.Tan(N(GameplayTests.Line(pShow, "aim: ").Split(',')[0].Substring(4)) * Math.PI / 360);
		// A drag pixel turns the view 0.02 degrees, and 1280/720 widens the x offset. For example,
		// with a 60 degree view and pX 0.6: 0.1*2*0.577*1.778 = 0.205, atan gives 11.6 degrees,
		// /0.02 = 580, so the drag ends at x 1220.
		double dx = Math.Atan((pX - 0.5) * 2 * lTan * 1280 / 720) * 180 / Math.PI / 0.02, dy = Math.Atan((pY - 0.5) * 2 * lTan) * 180 / Math.PI / 0.02;
		string lTo = ((int)(640 + dx)) + " " + ((int)(360 + dy));
		Run("touch 0 began 640 360", "touch 0 moved " + lTo, "wait 1", "touch 0 ended " + lTo);
	}

	/// Shoots pTarget as a person would: a still one once aimed at, a moving one by holding the
	/// crosshair on his way ahead and firing as he comes into it (one who stops short is aimed at anew).
	internal static string Shoot(string pTarget)
	{
		GameplayTests.Aim(pTarget);
		float[] p = At(GameplayTests.Show(), pTarget);
		string b = Play.LastShow(Run("wait 0.5", "show"));
		float[] q = At(b, pTarget);
		// Velocity is measured over 0.5 s of movement. A summed change above 0.002 counts as
		// moving.
		float vx = q[0] - p[0], vy = q[1] - p[1];
		if (Math.Abs(vx) + Math.Abs(vy) > 0.002)
		{
			// The view is aimed four half-second steps, or 2 s, along his path ahead of where he
			// was last seen.
			Drag(b, q[0] + vx * 4, q[1] + vy * 4);
			bool lAlongX = Math.Abs(vx) > Math.Abs(vy);
			int lFrames = 0;
			float[] l = q;
			// Frames step until he crosses the centre along his main axis: (r - 0.5) * v < 0 means
			// he is still short of it.
			for (float[] r = At(GameplayTests.Show(), pTarget); lAlongX ? (r[0] - 0.5) * vx < 0 : (r[1] - 0.5) * vy < 0; r = At(GameplayTests.Show(), pTarget))
			{
				Run("wait 0.016");
				if (++lFrames % 30 == 0)
				{
					// If he has not moved over 30 frames he has stopped short, so aiming starts
					// again from scratch.
					if (l[0] == r[0] && l[1] == r[1])
					{
						return Shoot(pTarget);
					}
					l = r;
				}
			}
		}
		return Run("click Shoot", "wait 1.6");
	}

	/// Shoots every target left in turn: the last kill ends the mission in success.
	static void Won(params string[] pTargets)
	{
		string lOut = string.Concat(pTargets.Select(Shoot)) + Run("wait 4", "show");
		// The backreference makes the kill count equal the total, as in 3/3.
		Assert.Matches("kills: (\\d)/\\1,", Play.LastShow(lOut));
		Assert.Contains("sound: Sniper radio commands-Nice shot mission accomplished", lOut);
		Assert.Contains("screen: GUIGameOverCanvas", Play.LastShow(lOut));
		Assert.DoesNotContain("mission failed", lOut);
		Assert.Empty(EngineHost.Errors);
	}

	/// Kills pTarget as a hit does once he is on his way (clip pClip): his body stays where he fell.
	static void KilledOnHisWay(string pTarget, string pClip)
	{
		for (int i = 0; !System.Text.RegularExpressions.Regex.IsMatch(GameplayTests.Show(), "target " + pTarget + ": [^\n]* " + pClip); i++)
		{
			// 600 polls of 0.05 s cap the wait at 30 s of game time.
			Assert.True(i < 600);
			Run("wait 0.05");
		}
		Transform t = GameObject.Find(pTarget).transform;
		// The hit is given directly to his animation rather than fired, so he falls in the middle
		// of the clip. His position must then hold for 2 s.
		t.GetComponent<SoldierAnimation>().SetOnHitByPlayer(100);
		Vector3 lAt = t.position;
		Run("wait 2");
		Assert.Equal(lAt, t.position);
	}

	static void Lost(string pOut)
	{
		Assert.Contains("screen: GUIGameOverCanvas", Play.LastShow(pOut));
		Assert.False(GameObject.Find("00 Handler").GetComponent<EventHandler>().mbIsCurrentLevelSuccess);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void Job20_LifeMissionEnemyFireLowersTheLifeBarWithBloodAndEmptyFails()
	{
		// In mission 9 the life bar appears only after the enemies start firing back, and Retry
		// followed by OK restores both enemies with no bar.
		string lOut = GameplayTests.Mission(9, "", "show");
		Assert.Contains("target Enemy1: ", lOut);
		Assert.Contains("target Enemy2: ", lOut);
		Assert.DoesNotContain("bar LifeBar", lOut);
		Shoot("Enemy1");
		lOut = Play.LastShow(Run("wait 3", "show"));
		Assert.Matches("bar LifeBar: 0\\.[0-9]+\n", lOut);
		Assert.Contains("blood on screen: ", lOut);
		lOut = Run("wait 30", "show");
		Lost(lOut);
		Assert.Contains("kills: 1/2", lOut);
		lOut = Play.LastShow(Run("click Retry", "wait 0.5", "click OK", "show"));
		Assert.Contains("target Enemy1: ", lOut);
		Assert.Contains("target Enemy2: ", lOut);
		Assert.DoesNotContain("bar LifeBar", lOut);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void Job23_StealthFailsOnAnAlertOrASeenBodyAndCaptorsCatchTheirHostages()
	{
		// In stealth mission 4, a shot with no target fails the mission, and so does killing
		// Enemy2 first. Killing Enemy1 first turns Enemy3 to face you and still leaves the mission
		// winnable.
		GameplayTests.Mission(4, "", "click Shoot");
		Lost(Run("wait 2", "show"));
		GameplayTests.Mission(4);
		string lOut = Shoot("Enemy2") + Run("wait 1", "show");
		Assert.Contains("kills: 1/3", lOut);
		Lost(lOut);
		GameplayTests.Mission(4);
		GameplayTests.Aim("Enemy1");
		Assert.Matches("target Enemy3: .* facing you\n", Run("click Shoot", "show"));
		Won("Enemy2", "Enemy3");
		// In mission 3 the captors attack after 10 s and the mission fails 5 s later. Killing
		// their hostage "Civilian1 (own)" also fails it.
		lOut = GameplayTests.Mission(3, "", "wait 10", "show");
		Assert.Contains("log: SetTargetAttack__", lOut);
		Assert.Contains("screen: GUIGamePlayCanvas", Play.LastShow(lOut));
		Lost(Run("wait 5", "show"));
		GameplayTests.Mission(3);
		Won("Enemy2", "Enemy1");
		// Next moves on to the following mission, where killing Enemy1 again turns Enemy3.
		Run("click Next", "wait 1", "click OK", "wait 0.5");
		GameplayTests.Aim("Enemy1");
		Assert.Matches("target Enemy3: .* facing you\n", Run("click Shoot", "show"));
		GameplayTests.Mission(3);
		Lost(Shoot("Civilian1 (own)") + Run("wait 1", "show"));
		Assert.Contains("text TitleFailed: MISSION FAILED", GameplayTests.Show());
	}

	[Fact]
	public void Job24_EscapeCarVehicleTroopsAndSnipersAreEachWonAndLostTheirWay()
	{
		// Each of these missions is still running just before its time runs out and lost just
		// after, then won by shooting every enemy. After a win, mission 6's explosion never comes.
		Assert.Contains("screen: GUIGamePlayCanvas", GameplayTests.Mission(10, "", "wait 19", "show"));
		Lost(Run("wait 4", "show"));
		GameplayTests.Mission(10);
		Won("Enemy1", "Enemy2", "Enemy3");
		string lOut = GameplayTests.Mission(13, "", "show", "wait 2", "show");
		Assert.NotEqual(At(lOut, "Enemy1")[0], At(Play.LastShow(lOut), "Enemy1")[0]);
		Lost(Run("wait 24", "show"));
		GameplayTests.Mission(13);
		Won("Enemy1");
		lOut = GameplayTests.Mission(6, "", "wait 30", "show");
		Assert.Contains("screen: GUIGamePlayCanvas", Play.LastShow(lOut));
		lOut = Run("wait 6", "show");
		Assert.Contains("sound: Explosion", lOut);
		Lost(lOut);
		GameplayTests.Mission(6);
		Won("Enemy1", "Enemy2", "Enemy3");
		Assert.DoesNotContain("Explosion", Run("wait 40"));
		lOut = GameplayTests.Mission(7, "", "wait 20", "show");
		Assert.Contains("sound: Friendly killed", lOut);
		Assert.DoesNotContain("target Friend1", Play.LastShow(lOut));
		Assert.Contains("target Friend2 (own)", Play.LastShow(lOut));
		Lost(Run("wait 25", "show"));
		GameplayTests.Mission(7);
		Won("Enemy1", "Enemy2", "Enemy3");
		GameplayTests.Mission(9);
		Won("Enemy1", "Enemy2");
		// Split without Skip leaves the pre-show text at index 0, so s[1] and s[2] are shows 10 s
		// apart in which Enemy6 has moved.
		string[] s = GameplayTests.Mission(50, "", "show", "wait 10", "show", "wait 10").Split("scene: ");
		Assert.NotEqual(At(s[1], "Enemy6")[0], At(s[2], "Enemy6")[0]);
		GameplayTests.Mission(50);
		KilledOnHisWay("Enemy1", "Run");
		GameplayTests.Mission(9);
		KilledOnHisWay("Enemy1", "Walk");
		Assert.Empty(EngineHost.Errors);
	}
}
