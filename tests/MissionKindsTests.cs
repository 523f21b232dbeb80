using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class MissionKindsTests
{
	readonly ITestOutputHelper o;
	public MissionKindsTests(ITestOutputHelper p) { o = p; }

	static float N(string pText) { return float.Parse(pText.Trim(), CultureInfo.InvariantCulture); }

	/// The viewport point (body) of pTarget in a shown screen, and whether the scope is in.
	static float[] At(string pShow, string pTarget)
	{
		string[] t = GameplayTests.Line(pShow, "target " + pTarget + ":").Split(' ');
		return new[] { N(t[0]), N(t[1]) };
	}

	/// Drags the view so that viewport point (pX, pY) of the shown screen comes to the scope centre.
	static void Drag(string pShow, double pX, double pY)
	{
		string[] lAim = GameplayTests.Line(pShow, "aim: ").Split(',');
		double lTan = Math.Tan(N(lAim[0].Substring(4)) * Math.PI / 360), lPerPixel = pShow.Contains(", scope") ? 0.003 : 0.02;
		double dx = Math.Atan((pX - 0.5) * 2 * lTan * 1280 / 720) * 180 / Math.PI / lPerPixel, dy = Math.Atan((pY - 0.5) * 2 * lTan) * 180 / Math.PI / lPerPixel;
		string lTo = ((int)(640 + dx)) + " " + ((int)(360 + dy));
		GameplayTests.Run("touch 0 began 640 360", "touch 0 moved " + lTo, "wait 1", "touch 0 ended " + lTo);
	}

	/// Aims where pTarget will be when the shot goes off, as a person leads a moving target, and shoots.
	static string Shoot(string pTarget)
	{
		for (int i = 0; i < 2; i++)
		{
			string a = Play.LastShow(GameplayTests.Run("wait 0.5", "show"));
			GameplayTests.Run("wait 0.5");
			string b = GameplayTests.Show();
			float[] p = At(a, pTarget), q = At(b, pTarget);
			Drag(b, q[0] + (q[0] - p[0]) * 2.1, q[1] + (q[1] - p[1]) * 2.1);
		}
		return GameplayTests.Run("show", "click Shoot", "wait 1.6", "show");
	}

	[Fact]
	public void Gain()
	{
		GameplayTests.Mission(2, "");
		for (int i = 0; i < 4; i++)
		{
			string a = GameplayTests.Show();
			float[] p = At(a, "Enemy1");
			Drag(a, p[0], p[1]);
			GameplayTests.Run("wait 1");
			o.WriteLine(string.Join(" ", p) + " -> " + string.Join(" ", At(GameplayTests.Show(), "Enemy1")));
		}
	}

	[Theory]
	[InlineData(3, "Enemy2,Enemy1")]
	[InlineData(16, "wait,Enemy1")]
	[InlineData(4, "Enemy1,Enemy2,Enemy3")]
	[InlineData(6, "Enemy1,Enemy2,Enemy3")]
	[InlineData(13, "Enemy1")]
	[InlineData(7, "Enemy1,Enemy2,Enemy3")]
	[InlineData(9, "Enemy1,Enemy2")]
	[InlineData(10, "Enemy1,Enemy2,Enemy3")]
	public void Explore(int pMission, string pTargets)
	{
		o.WriteLine(GameplayTests.Mission(pMission, "", "show"));
		foreach (string t in pTargets.Split(','))
		{
			o.WriteLine("---- " + t);
			if (t == "wait") { GameplayTests.Run("wait 5"); continue; }
			o.WriteLine(Shoot(t));
		}
		o.WriteLine(GameplayTests.Run("wait 5", "show"));
		o.WriteLine("errors: " + string.Join("\n", EngineHost.Errors));
	}
}
