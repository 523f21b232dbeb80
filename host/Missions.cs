// The mission table: one row per mission (1-28 BrokenCity, 29-50 IraqFlats) naming the kind of
// level its objective (LevelHandler._Objectives) describes and its numbers, and a builder per kind
// that makes the level's template: soldiers in front of the player (at 0, 20, 0, looking along z).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Missions
{
	[Flags]
	public enum Rule { None = 0, SingleRay = 1, AlertFails = 2, Life = 4 }

	public class Mission
	{
		public int Number;
		public string Kind;
		public int Enemies;
		public int Seconds;
		public Rule Rules;
		public string Audio;
		public int Civilians = 1;
	}

	const string Find = "Sniper radio commands-Find the guy and take him out", Clear = "Sniper radio commands-Clear the area";
	const Rule Single = Rule.SingleRay | Rule.AlertFails;

	static int sCount;
	static Mission M(string pKind, int pEnemies, int pSeconds = 0, Rule pRules = Rule.None, string pAudio = "")
	{
		return new Mission { Number = ++sCount, Kind = pKind, Enemies = pEnemies, Seconds = pSeconds, Rules = pRules, Audio = pAudio };
	}

	static Mission Two(Mission m)
	{
		m.Civilians = 2;
		return m;
	}

	/// Kinds: find (one soldier), clear (the area), rescue (chase: a woman chased), stealth, timed,
	/// vehicle (protect it), troops (support them), single (shot), snipers, escape (stop it; car:
	/// robbers escaping in a car).
	public static readonly Mission[] All =
	{
		M("find", 1, 0, Rule.None, Find), M("clear", 3, 0, Rule.None, Clear), M("rescue", 2, 0, Rule.SingleRay), M("stealth", 3, 0, Single),
		M("timed", 3, 30, Rule.None, Clear), M("vehicle", 3), M("troops", 3), M("single", 3, 0, Single),
		M("snipers", 2, 0, Rule.Life), M("escape", 3), M("escape", 1), M("single", 3, 30, Single),
		M("car", 1), M("troops", 4), M("vehicle", 4), M("chase", 1),
		M("timed", 3, 20, Rule.None, Clear), M("rescue", 3, 0, Rule.SingleRay), M("stealth", 4, 0, Single), M("escape", 3),
		M("troops", 4), Two(M("chase", 1)), M("troops", 5), M("car", 2),
		M("rescue", 2, 20, Rule.SingleRay), M("stealth", 3, 20, Single), M("snipers", 3, 0, Rule.Life), M("vehicle", 4, 30),
		M("find", 1, 0, Rule.None, Find), M("clear", 4, 0, Rule.None, Clear), M("rescue", 3, 0, Rule.SingleRay), M("stealth", 4, 0, Single),
		M("timed", 4, 30, Rule.None, Clear), M("vehicle", 4), M("troops", 4), M("single", 4, 0, Single),
		M("snipers", 3, 0, Rule.Life), M("escape", 3), M("escape", 1), M("single", 4, 30, Single),
		M("car", 1), M("troops", 5), M("vehicle", 5), M("chase", 1),
		M("timed", 4, 20, Rule.None, Clear), M("rescue", 3, 0, Rule.SingleRay), M("stealth", 5, 0, Single), M("escape", 4),
		M("troops", 5), M("troops", 6),
	};

	/// The inactive template of mission pMission under pParent.
	public static LevelImplementation Level(int pMission, Transform pParent)
	{
		Mission m = All[pMission - 1];
		GameObject lLevel = Build.Node("Mission" + pMission, pParent);
		lLevel.SetActive(false);
		LevelImplementation l = lLevel.AddComponent<LevelImplementation>();
		l._EnemiesToKill = m.Enemies;
		Build.Set(l, "_IsTimeBaseLevel", m.Seconds > 0);
		Build.Set(l, "_TimeMinForClearLevel", (float)(m.Seconds / 60));
		Build.Set(l, "_TimeSecForClearLevel", (float)(m.Seconds % 60));
		Build.Set(l, "_IsSingleBulletRaycast", (m.Rules & Rule.SingleRay) != 0);
		Build.Set(l, "_IsGameOverOnAlertEnemies", (m.Rules & Rule.AlertFails) != 0);
		Build.Set(l, "_IsLifeBaseLevel", (m.Rules & Rule.Life) != 0);
		Build.Set(l, "_InitAudio", m.Audio);
		switch (m.Kind)
		{
			case "find":
				FindOne(m, l);
				break;
			case "single":
				SingleShot(m, l);
				break;
			case "timed":
				Timed(m, l);
				break;
			case "rescue":
			case "chase":
				Rescue(m, l, m.Kind == "chase");
				break;
			case "stealth":
				Stealth(m, l);
				break;
			case "vehicle":
				Vehicle(m, l);
				break;
			case "car":
				Car(m, l);
				break;
			case "escape":
				Escape(m, l);
				break;
			case "troops":
				Troops(m, l);
				break;
			case "snipers":
				Snipers(m, l);
				break;
			default:
				ClearArea(m, l);
				break;
		}
		return l;
	}

	/// Each enemy stands next to one of the player's soldiers: find him, spare the friend.
	static void FindOne(Mission m, LevelImplementation pLevel)
	{
		NavEnemyMovement[] lEnemies = new NavEnemyMovement[m.Enemies];
		for (int i = 0; i < m.Enemies; i++)
		{
			lEnemies[i] = Enemy("Enemy" + (i + 1), pLevel.transform, Post(m, i), Post(m, i) + new Vector3(-4, 0, 4));
			Soldier("Friend" + (i + 1), pLevel.transform, Post(m, i) + new Vector3(5, 0, 2), true);
		}
		Build.Set(pLevel, "_NavEnemyMovement", lEnemies);
	}

	/// Guards at their posts, each with cover to run to when alerted; from four on, the last one
	/// walks a beat.
	static void ClearArea(Mission m, LevelImplementation pLevel)
	{
		NavEnemyMovement[] lEnemies = new NavEnemyMovement[m.Enemies];
		for (int i = 0; i < m.Enemies; i++)
		{
			Vector3 lPost = Post(m, i), lCover = lPost + new Vector3(i % 2 == 0 ? -4 : 4, 0, 4);
			lEnemies[i] = m.Enemies >= 4 && i == m.Enemies - 1
				? Enemy("Enemy" + (i + 1), pLevel.transform, lPost, lCover, lPost, lPost + new Vector3(8, 0, 0))
				: Enemy("Enemy" + (i + 1), pLevel.transform, lPost, lCover);
		}
		Build.Set(pLevel, "_NavEnemyMovement", lEnemies);
	}

	/// The area to clear against the clock (the row's time limit).
	static void Timed(Mission m, LevelImplementation pLevel)
	{
		ClearArea(m, pLevel);
	}

	/// Guards that must each fall to one clean shot: a miss alerts them, which fails the mission.
	static void SingleShot(Mission m, LevelImplementation pLevel)
	{
		NavEnemyMovement[] lEnemies = new NavEnemyMovement[m.Enemies];
		for (int i = 0; i < m.Enemies; i++)
		{
			lEnemies[i] = Enemy("Enemy" + (i + 1), pLevel.transform, Post(m, i), Post(m, i) + new Vector3(0, 0, 5));
		}
		Build.Set(pLevel, "_NavEnemyMovement", lEnemies);
	}

	/// Post i of n, spread across the street 55 to 75 m ahead, shifted per mission.
	static Vector3 Post(Mission m, int i)
	{
		return new Vector3((i - (m.Enemies - 1) / 2f) * 9 + (m.Number % 5 - 2) * 3, 0, 55 + (i * 2 + m.Number) % 3 * 10);
	}

	/// A soldier facing the player: state clips (the fire clips send OnFire), head and body hit colliders.
	public static SoldierAnimation Soldier(string pName, Transform pLevel, Vector3 pPost, bool pIsOwn)
	{
		GameObject g = Build.Node(pName, pLevel, typeof(Animation), typeof(SoldierAnimation));
		g.transform.localPosition = pPost;
		g.transform.localEulerAngles = new Vector3(0, 180, 0);
		Animation a = g.GetComponent<Animation>();
		foreach (string c in SoldierAnimation._StateClips)
		{
			a.AddClip(c, 1f, c != "Die" && c != "Jump" && c != "KnockBack");
		}
		a.AddEvent("StandFire", 0.5f, "OnFire");
		a.AddEvent("SquatFire", 0.5f, "OnFire");
		SoldierAnimation s = g.GetComponent<SoldierAnimation>();
		HitPart("Head", s, new Vector3(0, 1.65f, 0), new Vector3(0.3f, 0.3f, 0.3f), eHitPlace.Head, pIsOwn);
		HitPart("Body", s, new Vector3(0, 0.75f, 0), new Vector3(0.6f, 1.5f, 0.4f), eHitPlace.UpperBody, pIsOwn);
		return s;
	}

	static void HitPart(string pName, SoldierAnimation pSoldier, Vector3 pCenter, Vector3 pSize, eHitPlace pPlace, bool pIsOwn)
	{
		GameObject g = Build.Node(pName, pSoldier.transform, typeof(BoxCollider), typeof(HitId));
		g.tag = "HitParts";
		g.transform.localPosition = pCenter;
		g.GetComponent<BoxCollider>().size = pSize;
		HitId h = g.GetComponent<HitId>();
		h._Animation = pSoldier;
		h._HitPlace = pPlace;
		h._IsYourSolider = pIsOwn;
	}

	/// An enemy soldier: patrols pPatrol's points (none: stands at his post), and once alerted runs
	/// to pCover and fires from there (muzzle flash and bullet).
	public static NavEnemyMovement Enemy(string pName, Transform pLevel, Vector3 pPost, Vector3 pCover, params Vector3[] pPatrol)
	{
		GameObject g = Soldier(pName, pLevel, pPost, false).gameObject;
		g.AddComponent<NavMeshAgent>().speed = 2f;
		NavEnemyMovement n = g.AddComponent<NavEnemyMovement>();
		g.AddComponent<AnimationCallBack>();
		GameObject lMuzzle = Build.Node("Muzzle", g.transform, typeof(ShootFlameHandler));
		lMuzzle.transform.localPosition = new Vector3(0.2f, 1.3f, 0.5f);
		Build.Set(lMuzzle.GetComponent<ShootFlameHandler>(), "_Flame", Build.Node("Flame", lMuzzle.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>());
		Build.Set(n, "_Target", Points(pName + "Patrol", pLevel, pPatrol.Length > 0 ? pPatrol : new[] { pPost }));
		Build.Set(n, "_TargetHide", Points(pName + "Cover", pLevel, pCover));
		Build.Set(n, "_NeighbourAlert", new NavEnemyMovement[0]);
		Build.Set(n, "_CivilienAlert", new NavCivilienMovement[0]);
		Build.Set(n, "_EnemyKillOnTurn", new EnemyKillOnTurn[0]);
		return n;
	}

	public static Transform Points(string pName, Transform pLevel, params Vector3[] pPoints)
	{
		Transform t = Build.Node(pName, pLevel).transform;
		for (int i = 0; i < pPoints.Length; i++)
		{
			Build.Node("Point" + (i + 1), t).transform.localPosition = pPoints[i];
		}
		return t;
	}

	static CityLevelHandler Levels(LevelImplementation pLevel) { return pLevel.transform.parent.GetComponent<CityLevelHandler>(); }

	static NavMeshAgent Agent(Component pOwner, float pSpeed)
	{
		NavMeshAgent a = pOwner.gameObject.AddComponent<NavMeshAgent>();
		a.speed = pSpeed;
		return a;
	}

	/// Fire clips' events (AnimationCallBack) flash the muzzle; with pRay the bullet flies at the player.
	static void Armed(SoldierAnimation pSoldier, BulletRayHandler pRay)
	{
		pSoldier.gameObject.AddComponent<AnimationCallBack>();
		GameObject lMuzzle = Build.Node("Muzzle", pSoldier.transform, typeof(ShootFlameHandler));
		lMuzzle.transform.localPosition = new Vector3(0.2f, 1.3f, 0.5f);
		Build.Set(lMuzzle.GetComponent<ShootFlameHandler>(), "_Flame", Build.Node("Flame", lMuzzle.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>());
		Build.Set(lMuzzle.GetComponent<ShootFlameHandler>(), "_BulletRayHandler", pRay);
	}

	/// A side (OpponentTarget) made of pBase's children.
	static OpponentTarget Side(Transform pBase)
	{
		return Build.Set(pBase.gameObject.AddComponent<OpponentTarget>(), "_OpponentBase", pBase);
	}

	/// A soldier that faces a side (TargetShoot), first running pRun metres along pAxis.
	static TargetShoot Gunner(SoldierAnimation pSoldier, OpponentTarget pSide, float pRun, Vector3 pAxis)
	{
		TargetShoot g = pSoldier.gameObject.AddComponent<TargetShoot>();
		Build.Set(Build.Set(Build.Set(g, "_OpponentTarget", pSide), "_IsRunFront", pRun > 0), "_DistanceRun", pRun);
		return Build.Set(Build.Set(g, "_RunAxis", pAxis), "_RunMaxTime", 2f);
	}

	/// A civilian of the player's side (hit: friendly fire) who runs to pSafe when alerted, or at once.
	static NavCivilienMovement Civilian(string pName, Transform pLevel, Vector3 pAt, Vector3 pSafe, bool pRunning)
	{
		GameObject g = Build.Node(pName, pLevel, typeof(Animation), typeof(CivilinAnimation));
		g.transform.localPosition = pAt;
		foreach (string c in new[] { "Idle", "Run", "Die" }) g.GetComponent<Animation>().AddClip(c, 1f, c != "Die");
		Agent(g.transform, 2.5f);
		NavCivilienMovement n = g.AddComponent<NavCivilienMovement>();
		Build.Set(Build.Set(n, "_Target", Points(pName + "Safe", pLevel, pSafe).GetChild(0)), "_InitStart", pRunning);
		GameObject b = Build.Node("Body", g.transform, typeof(BoxCollider), typeof(HitId));
		b.tag = "HitParts";
		b.transform.localPosition = new Vector3(0, 0.8f, 0);
		b.GetComponent<BoxCollider>().size = new Vector3(0.5f, 1.6f, 0.4f);
		HitId h = b.GetComponent<HitId>();
		h._CivilinAnimation = n;
		h._IsYourSolider = true;
		return n;
	}

	/// Rescue: captor i walks up to hostage i; chase: the assassin follows the woman's run. Whoever
	/// gets one of them in his sight (EnemiesTriggerLook) attacks, and the mission fails unless he
	/// dies first. An alert sends the civilians running to safety (CivilinAnimation).
	static void Rescue(Mission m, LevelImplementation pLevel, bool pChase)
	{
		Transform t = pLevel.transform;
		NavCivilienMovement[] lCivilians = new NavCivilienMovement[m.Civilians];
		NavEnemyMovement[] lEnemies = new NavEnemyMovement[m.Enemies];
		for (int i = 0; i < Math.Max(m.Enemies, m.Civilians); i++)
		{
			Vector3 lAt = Post(m, i) + new Vector3(pChase ? -10 : 0, 0, pChase ? -5 : 0), lSafe = lAt + (pChase ? new Vector3(16, 0, 0) : new Vector3(8, 0, -12));
			if (i < m.Civilians)
			{
				lCivilians[i] = Civilian("Civilian" + (i + 1), t, lAt, lSafe, pChase);
			}
			if (i >= m.Enemies)
			{
				continue;
			}
			Vector3 lPost = lAt + new Vector3(pChase ? -6 : -14, 0, pChase ? 0 : 8);
			lEnemies[i] = i < m.Civilians
				? Enemy("Enemy" + (i + 1), t, lPost, lPost + new Vector3(-4, 0, 4), lPost, pChase ? lSafe : lAt)
				: Enemy("Enemy" + (i + 1), t, lAt + new Vector3(0, 0, 6), lAt + new Vector3(4, 0, 10));
			GameObject lSight = Build.Node("Sight", lEnemies[i].transform, typeof(SphereCollider), typeof(EnemiesTriggerLook));
			lSight.GetComponent<SphereCollider>().isTrigger = true;
			lSight.GetComponent<SphereCollider>().radius = 3;
			Build.Set(Build.Set(lSight.GetComponent<EnemiesTriggerLook>(), "_Animations", lEnemies[i].GetComponent<SoldierAnimation>()), "_NavEnemyMovement", lEnemies[i]);
			Build.Set(lEnemies[i], "_DelayForAttack", 2f);
		}
		foreach (NavEnemyMovement e in lEnemies)
		{
			Build.Set(Build.Set(e, "_TargetToShoot", lCivilians[0].transform), "_CivilienAlert", lCivilians);
		}
		Build.Set(pLevel, "_NavEnemyMovement", lEnemies);
	}

	/// Guards in a row, all looking the way the objective's tip goes from (mission 19 and 47: from
	/// the right): a body where a living guard looks (EnemyKillOnTurn) alerts him, and any alert
	/// fails the mission. Mission 4, the Afgan level 4, also holds the tanker.
	static void Stealth(Mission m, LevelImplementation pLevel)
	{
		bool lRight = m.Number % 2 == 0, lTanker = m.Number == 4;
		int n = m.Enemies - (lTanker ? 1 : 0);
		NavEnemyMovement[] lGuards = new NavEnemyMovement[n];
		EnemyKillOnTurn[] lWatch = new EnemyKillOnTurn[n];
		for (int i = 0; i < n; i++)
		{
			Vector3 p = new Vector3((i - (n - 1) / 2f) * 10, 0, 60 + i % 2 * 8);
			lGuards[i] = Enemy("Enemy" + (i + 1), pLevel.transform, p, p + new Vector3(0, 0, 5));
			lGuards[i].transform.localEulerAngles = new Vector3(0, lRight ? 90 : 270, 0);
			lWatch[i] = lGuards[i].gameObject.AddComponent<EnemyKillOnTurn>();
			Build.Set(Build.Set(lWatch[i], "_AngleToCheckMin", lRight ? 45f : 225f), "_AngleToCheckMax", lRight ? 135f : 315f);
		}
		for (int i = 0; i < n; i++)
		{
			Build.Set(lGuards[i], "_EnemyKillOnTurn", lWatch.Where((w, j) => lRight ? j < i : j > i).ToArray());
		}
		Build.Set(pLevel, "_NavEnemyMovement", lGuards);
		if (lTanker)
		{
			GameObject lTank = Build.Node("Tanker", pLevel.transform, typeof(TankerLevel), typeof(LevelHandlerAfgan));
			lTank.transform.localPosition = new Vector3(-24, 0, 85);
			TankerLevel k = lTank.GetComponent<TankerLevel>();
			Build.Set(k, "_Player", Levels(pLevel)._BasePlayer);
			k._EnemyShoot = new[] { Gunner(Soldier("Enemy" + m.Enemies, lTank.transform, new Vector3(0, 3, 0), false), Side(Points("Road", lTank.transform, new Vector3(10, 0, -20))), 0, Vector3.zero) };
			lTank.GetComponent<LevelHandlerAfgan>()._TankerLevel = k;
		}
	}

	/// The vehicle (TruckNav, tyres spinning) drives down the street while attackers run up and face
	/// it (TargetShoot); its bar (HealthBarAutoReduce) runs down meanwhile, and when empty the vehicle
	/// explodes and the mission fails.
	static void Vehicle(Mission m, LevelImplementation pLevel)
	{
		Transform t = pLevel.transform, lConvoy = Build.Node("Convoy", t).transform;
		TruckNav v = Drive(Build.Node("Truck", lConvoy), new Vector3(-30, 0, 50), 1.5f, Points("Route", t, new Vector3(0, 0, 50), new Vector3(30, 0, 50)), false);
		HealthBarAutoReduce b = Build.Node("TruckHealth", v.transform, typeof(HealthBarAutoReduce)).GetComponent<HealthBarAutoReduce>();
		b.transform.localPosition = new Vector3(0, 4, 0);
		GameObject lBoom = Build.Node("Explosion", v.transform, typeof(AudioSource));
		lBoom.SetActive(false);
		lBoom.GetComponent<AudioSource>().clip = new AudioClip("Explosion");
		lBoom.GetComponent<AudioSource>().playOnAwake = true;
		Build.Set(Build.Set(Build.Set(Build.Set(b, "_Tanker", v.gameObject), "_ExplotionPartical", lBoom), "_TruckNav", v), "_Duration", 1f / 35);
		OpponentTarget lConvoySide = Side(lConvoy);
		for (int i = 0; i < m.Enemies; i++)
		{
			SoldierAnimation s = Soldier("Enemy" + (i + 1), t, Post(m, i) + new Vector3(0, 0, 10), false);
			Armed(s, null);
			Gunner(s, lConvoySide, 6, new Vector3(0, 0, -1));
		}
		Build.Set(pLevel, "_NavEnemyMovement", new NavEnemyMovement[0]);
	}

	/// pVehicle drives (TruckNav) through pRoute's points on four spinning tyres (Rotation).
	static TruckNav Drive(GameObject pVehicle, Vector3 pAt, float pSpeed, Transform pRoute, bool pEscapes)
	{
		pVehicle.transform.localPosition = pAt;
		Agent(pVehicle.transform, pSpeed);
		Rotation[] lTyres = new Rotation[4];
		for (int i = 0; i < 4; i++)
		{
			lTyres[i] = Build.Node("Tyre" + (i + 1), pVehicle.transform, typeof(Rotation)).GetComponent<Rotation>();
			lTyres[i].transform.localPosition = new Vector3(i % 2 * 2 - 1, 0.5f, i / 2 * 3 - 1.5f);
		}
		TruckNav n = pVehicle.AddComponent<TruckNav>();
		return Build.Set(Build.Set(Build.Set(n, "_TargetDestination", pRoute), "_CheckForGameOver", pEscapes), "_Tyres", lTyres);
	}

	/// The robbers' car races for the end of its route; reaching it fails the mission. The driver is
	/// the car's soldier (killed, the car stops); a second robber rides along.
	static void Car(Mission m, LevelImplementation pLevel)
	{
		Transform t = pLevel.transform;
		SoldierAnimation lDriver = Soldier("Enemy1", t, Vector3.zero, false);
		lDriver.transform.Find("Body").GetComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4.5f);
		Drive(lDriver.gameObject, new Vector3(-35, 0, 70), 3, Points("Route", t, new Vector3(0, 0, 78), new Vector3(40, 0, 78)), true);
		for (int i = 1; i < m.Enemies; i++)
		{
			Soldier("Enemy" + (i + 1), lDriver.transform, new Vector3(1, 0, -1.5f * i), false);
		}
		Build.Set(pLevel, "_NavEnemyMovement", new NavEnemyMovement[0]);
	}

	/// Terrorists walking (NavSimpleMove) for the door they make for (school, hotel, way out): the
	/// first to reach it fails the mission.
	static void Escape(Mission m, LevelImplementation pLevel)
	{
		Transform lDoor = Points("Door", pLevel.transform, new Vector3((m.Number % 3 - 1) * 12, 0, 95)).GetChild(0);
		for (int i = 0; i < m.Enemies; i++)
		{
			SoldierAnimation s = Soldier("Enemy" + (i + 1), pLevel.transform, Post(m, i) - new Vector3(0, 0, 15), false);
			Agent(s, 1.5f);
			Build.Set(Build.Set(s.gameObject.AddComponent<NavSimpleMove>(), "_Target", lDoor), "_InitStart", true);
		}
		Build.Set(pLevel, "_NavEnemyMovement", new NavEnemyMovement[0]);
	}

	/// A shootout: two own soldiers (NavTargetShoot, with a health bar that follows them, HealthHandler,
	/// and a tag, SoldierTag) trade fire with the enemies' riflemen (NavTargetShoot), runners
	/// (TargetShoot) and a squad moving up by stages (Navigation, NavigationHandler). Each enemy rifle shot
	/// costs an own soldier's health; when both have fallen, the mission fails.
	static void Troops(Mission m, LevelImplementation pLevel)
	{
		Transform t = pLevel.transform, lOwn = Build.Node("Troops", t).transform, lFoes = Build.Node("Enemies", t).transform;
		OpponentTarget lOwnSide = Side(lOwn), lFoeSide = Side(lFoes);
		for (int i = 0; i < 2; i++)
		{
			SoldierAnimation s = Soldier("Friend" + (i + 1), lOwn, new Vector3(-16 + i * 7, 0, 50 + i * 6), true);
			Rifleman(s, lFoeSide, 3);
			GameObject lHealth = Build.Node("Friend" + (i + 1) + "Health", t, typeof(HealthHandler));
			Build.Set(Build.Set(lHealth.GetComponent<HealthHandler>(), "_Character", s.transform), "mvDistance", new Vector3(0, 2.2f, 0));
			HealthBar b = Build.Node("Bar", lHealth.transform, typeof(HealthBar)).GetComponent<HealthBar>();
			s.GetComponent<NavTargetShoot>()._HealthBar = Build.Set(Build.Set(b, "_Base", lHealth), "_Animation", s);
			Build.Node("Tag", s.transform, typeof(SoldierTag)).transform.localPosition = new Vector3(0, 2.6f, 0);
		}
		List<Navigation> lSquad = new List<Navigation>();
		for (int i = 0; i < m.Enemies; i++)
		{
			SoldierAnimation s = Soldier("Enemy" + (i + 1), lFoes, new Vector3(6 + i % 3 * 7, 0, 62 + i / 3 * 8), false);
			if (i % 3 == 0)
			{
				Rifleman(s, lOwnSide, 3);
			}
			else if (i % 3 == 1)
			{
				Armed(s, null);
				Gunner(s, lOwnSide, 5, new Vector3(-1, 0, 0));
			}
			else
			{
				Agent(s, 3);
				lSquad.Add(Build.Set(s.gameObject.AddComponent<Navigation>(), "_IsCaptin", lSquad.Count == 0));
			}
		}
		NavigationHandler h = Build.Node("Squad", t, typeof(NavigationHandler)).GetComponent<NavigationHandler>();
		Transform[] lTo = { Points("SquadStart", t, lSquad.Select((n, i) => new Vector3(26 + i * 3, 0, 85)).ToArray()),
			Points("SquadUp", t, lSquad.Select((n, i) => new Vector3(14 + i * 3, 0, 72)).ToArray()), Points("SquadFront", t, lSquad.Select((n, i) => new Vector3(2 + i * 3, 0, 66)).ToArray()) };
		GameObject lFire = Build.Node("SquadFire", t);
		lFire.SetActive(false);
		foreach (var (f, v) in new (string, object)[] { ("mTeam1", lSquad.ToArray()), ("mTeam2", new Navigation[0]), ("mTeam1Destination", lTo), ("mTeam2Destination", new Transform[0]),
			("_FireParticles", new[] { lFire }), ("mTeam1Delay", new[] { 0f, 3f, 0f }), ("mTeam2Delay", new float[0]), ("_Handler", Levels(pLevel)._Handler) })
			Build.Set(h, f, v);
		Build.Set(pLevel, "_NavEnemyMovement", new NavEnemyMovement[0]);
	}

	/// A soldier who fights pSide (NavTargetShoot) from two spots near his post: each of his fire
	/// clip's shots costs his target's health.
	static void Rifleman(SoldierAnimation pSoldier, OpponentTarget pSide, float pSpeed)
	{
		Agent(pSoldier, pSpeed);
		Armed(pSoldier, null);
		Vector3 p = pSoldier.transform.localPosition;
		Transform lSpots = Points(pSoldier.name + "Spots", pSoldier.transform.parent.parent, p, p + new Vector3(2, 0, 3));
		NavTargetShoot n = pSoldier.gameObject.AddComponent<NavTargetShoot>();
		n._Targets = new[] { lSpots.GetChild(0), lSpots.GetChild(1) };
		Build.Set(Build.Set(n, "_OpponentTarget", pSide), "_EnemyShootDamage", 10f);
	}

	/// Snipers on the rooftops (NavTargetSniperShoot) that InFiltrateLevelManager sets on their
	/// beats when the level is built. The first shot sends them running to firing spots, from which
	/// they shoot at the player (a life mission: the life bar runs down).
	static void Snipers(Mission m, LevelImplementation pLevel)
	{
		CityLevelHandler lLevels = Levels(pLevel);
		GameObject g = Build.Node("Snipers", pLevel.transform, typeof(InFiltrateHandler), typeof(InFiltrateLevelManager));
		InFiltrateHandler h = g.GetComponent<InFiltrateHandler>();
		h._Sniper = lLevels._BasePlayer;
		NavTargetSniperShoot[] lSnipers = new NavTargetSniperShoot[m.Enemies];
		SoliderPivots[] lBeats = new SoliderPivots[m.Enemies];
		for (int i = 0; i < m.Enemies; i++)
		{
			Vector3 p = new Vector3((i - (m.Enemies - 1) / 2f) * 16, 12, 95 + i % 2 * 10);
			SoldierAnimation s = Soldier("Enemy" + (i + 1), g.transform, p, false);
			s.gameObject.SetActive(false);
			Agent(s, 1.5f);
			Armed(s, lLevels._BulletRayHandler[i]);
			lSnipers[i] = s.gameObject.AddComponent<NavTargetSniperShoot>();
			Transform lBeat = Points("Enemy" + (i + 1) + "Beat", pLevel.transform, p, p + new Vector3(6, 0, 0), p + new Vector3(3, 0, -4));
			lBeats[i] = new SoliderPivots { _Pivots = new Transform[lBeat.childCount] };
			for (int j = 0; j < lBeat.childCount; j++)
			{
				lBeats[i]._Pivots[j] = lBeat.GetChild(j);
				lBeat.GetChild(j).gameObject.AddComponent<NavTargetAnimation>()._AniState = EnemiesState.SquatFire;
			}
		}
		Build.Set(h, "NavTargetSniperShoot", lSnipers);
		LevelSoldierPivots[] lLevelsPivots = new LevelSoldierPivots[(m.Number - 1) % 28 + 1];
		lLevelsPivots[lLevelsPivots.Length - 1] = new LevelSoldierPivots { _SoliderPivots = lBeats };
		Build.Set(Build.Set(g.GetComponent<InFiltrateLevelManager>(), "_InFiltrateHandler", h), "_LevelSoldierPivots", lLevelsPivots);
		Build.Set(pLevel, "_NavEnemyMovement", new NavEnemyMovement[0]);
	}
}
