// The stage's jobs, each driven by the host's commands from the title: start, heroes, guards and dogs, zombies,
// stun, helpmen, clear, game over, Infinity rounds, pause; then the rules they rest on.
using System;
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
	static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
	static GameObject Hero => GameObject.FindWithTag("Player");
	static bool Shown(string name) => Commands.Find(name) != null;
	/// <summary>
	/// Reads TMP text first and falls back to UI Text. It gives null when the object is not shown
	/// or has neither.
	/// </summary>
	static string Text(string name) => Commands.Find(name)?.GetComponent<TMP_Text>()?.text ?? Commands.Find(name)?.GetComponent<Text>()?.text;
	/// <summary>The active copies of a prefab in the three pools.</summary>
	static GameObject[] Live(string prefab) => new[] { "Enemy", "Bullet", "Effect" }.SelectMany(p => GameObject.Find(p + "Pool").transform.Cast<Transform>())
		.Select(t => t.gameObject).Where(g => g.activeSelf && g.name == prefab + "(Clone)").ToArray();
	/// <summary>
	/// Cast to int, so the screen x is truncated, not rounded.
	/// </summary>
	static int ScreenX(Vector3 world) => (int)Camera.main.WorldToScreenPoint(world).x;
	/// <summary>
	/// Screen y is fixed at 300, as in the touch commands, and the camera's height is passed as the
	/// depth.
	/// </summary>
	static float WorldX(int screenX) => Camera.main.ScreenToWorldPoint(new Vector3(screenX, 300, Camera.main.transform.position.y)).x;

	/// <summary>Starts a stage from the title as a returning player (How to play already seen).</summary>
	void Play(int hero = 0, int level = 1, int stage = 1, int fort = 1, int mode = Const.LevelInfinity.CLOSE, params (string, object)[] more)
	{
		// Each hero's level is one digit of a ten-character string, so level 4 becomes
		// "4444444444". Only levels 0–9 stay digits.
		Saved(new (string, object)[] { ("HelpTips", "1000"), ("PlayerNo", hero), ("PlayerLevel", new string((char)('0' + level), 10)),
			("StageLevel", stage), ("FortLevel", fort), ("LevelInfinity", mode) }.Concat(more).ToArray());
		// A fixed seed makes the waves and lots repeat from run to run.
		Engine.Seed(7);
		Start();
		Do("click TitleController OnStartButton");
	}

	/// <summary>Holds the finger on the nearest zombie in sight (sparing those in a helpman's line, and those spare() names) until the time is up or until() holds.</summary>
	void Hunt(float seconds, Func<bool> until = null, Func<GameObject, bool> spare = null)
	{
		// Whether a finger is down, so the first aim is a touch, later ones are drags, and it is
		// released at the end.
		bool down = false;
		float end = Time.realtimeSinceStartup + seconds;
		var lastX = new Dictionary<GameObject, float>();	// to aim ahead of one walking sideways
		while (Time.realtimeSinceStartup < end && !(until?.Invoke() ?? false) && !Shown("GameClear") && !Shown("GameOver")) {
			var helpmen = Tagged("Helpman");
			// In sight means z below 34 and |x| below 6.5. A zombie within 1.5 in x of a helpman
			// is left alone so that a shot at it does not hit the helpman. The nearest one is the
			// one with the lowest z.
			var target = Tagged("Enemy").Where(z => z.transform.position.z < 34 && Mathf.Abs(z.transform.position.x) < 6.5f && !(spare?.Invoke(z) ?? false)
				&& !helpmen.Any(h => Mathf.Abs(h.transform.position.x - z.transform.position.x) < 1.5f))
				.OrderBy(z => z.transform.position.z).FirstOrDefault();
			// With no target, the finger is lifted and the loop looks again after 0.1 s.
			if (target == null) { if (down) Do("release"); down = false; Do("wait 0.1"); continue; }
			var aim = target.transform.position;
			// Leads the aim by four times the sideways move seen since the last look, which was
			// 0.1 s earlier. A zombie moving from x 1.0 to 1.2 is aimed at 2.0.
			aim.x += lastX.TryGetValue(target, out float x) ? (aim.x - x) * 4 : 0;
			lastX[target] = target.transform.position.x;
			Do((down ? "drag " : "touch ") + ScreenX(aim) + " 300", "wait 0.1");
			down = true;
		}
		if (down) Do("release");
	}

	// ------------------------------------------------------------------ jobs

	[Fact]
	public void FirstPlayShowsHowToPlayThenStartsTheStage()
	{
		// No saved state at all, so How to play comes before the stage.
		Start();
		Do("click TitleController OnStartButton");
		Assert.Contains("HowToPlayBoard", Screen());
		Assert.Null(Hero);
		Do("click HowToPlayBoard OnPanelButton", "wait 0.5");
		Assert.Equal("LEVEL 1\nSTART", Text("GameStartText"));
		Assert.Contains("Score: 0", Screen());
		Assert.Equal(new Vector3(0, 1, 7.25f), Hero.transform.position);
		Assert.IsType<PlayerSpearman>(Hero.GetComponent<Player>());
		Assert.True(Shown("fort1") && Tagged("FortGuard").Length == 0);
		Assert.Equal(3, Live("zombie1").Length);
		// The tips flag is saved once the panel has been closed.
		Assert.Contains("HelpTips\tstring\t1000", SavedText());
		Do("wait 3");
		Assert.False(Shown("GameStartText"));
		NoErrors();
	}

	[Theory]
	[InlineData(0, "PlayerSpearBullet", null)]
	[InlineData(1, "PlayerSamuraiZangeki", null)]
	[InlineData(2, "PlayerGunmanBullet", "FX_GunSmoke")]
	[InlineData(3, "PlayerArcherBullet", "ArcherDog")]
	[InlineData(4, "PlayerNinjaShuriken", null)]
	[InlineData(5, "PlayerRiflemanBullet", "FX_GunSmoke")]
	[InlineData(6, "PlayerMageBullet", "PlayerMageFireWall")]
	[InlineData(7, "PlayerBoomerangBullet", null)]
	[InlineData(8, "PlayerRoboPunchBullet", "FX_GunSmoke")]
	[InlineData(9, "PlayerBombermanBullet", "FX_BombExplosion")]
	public void EachHeroFollowsTheFingerAndItsOwnShotKillsZombies(int hero, string shot, string also)
	{
		Play(hero);
		Assert.Equal(hero, ApplicationController.selectPlayerNo);
		Do("touch 200 300", "wait 0.5", "release");
		// The hero stands under the finger, to two decimals, after half a second.
		Assert.Equal(WorldX(200), Hero.transform.position.x, 2);
		bool seen = false, alsoSeen = also == null;
		Hunt(20, () => {
			seen |= Live(shot).Length > 0;
			alsoSeen = alsoSeen || Live(also).Length > 0 || Shown(also);
			return seen && alsoSeen && GameplayController.gameScore >= 300;
		});
		Assert.True(seen && alsoSeen, shot + " / " + also);
		Assert.True(GameplayController.gameScore >= 300, "score " + GameplayController.gameScore);
		// Coins are the score divided by 10 in integer division, so a score of 370 shows 37.
		Assert.Contains("m_CoinText: " + GameplayController.gameScore / 10, Screen());
		NoErrors();
	}

	[Fact]
	public void FortGuardsAndArcherDogsFindAndShootZombiesAlone()
	{
		Play(hero: 3, level: 3, fort: 3);
		var guards = Tagged("FortGuard").OrderBy(g => g.transform.position.x).ToArray();
		// One guard stands at each side of the fort.
		Assert.Equal(new[] { -5.7f, 5.7f }, guards.Select(g => g.transform.position.x));
		var dogs = Tagged("ArcherDog");
		Assert.Equal(2, dogs.Length);	// two dogs from level 3
		var start = dogs.Select(d => d.transform.position).ToArray();
		bool guardShot = false;
		// The hero is never touched, for up to 8 s, so any shot and score must come from the
		// guards and dogs.
		for (int i = 0; i < 80 && !(guardShot && GameplayController.gameScore >= 300); i++) { Do("wait 0.1"); guardShot |= Tagged("GuardBullet").Length > 0; }
		Assert.True(guardShot);
		Assert.NotEqual(guards[0].transform.rotation, Quaternion.identity);	// turned to aim
		// At least one dog moved more than 5 units from where it stood.
		Assert.True(dogs.Select(d => d.transform.position).Zip(start, (a, b) => (a - b).magnitude).Max() > 5, "the dogs ran at the zombies");
		Assert.True(GameplayController.gameScore >= 300, "score " + GameplayController.gameScore);
		Assert.Empty(Live("PlayerArcherBullet"));	// the hero never fired
		NoErrors();
	}

	[Fact]
	public void ZombiesWalkToTheFortBreakShieldsAndTheLastOneEndsTheGame()
	{
		Play();
		// The nearest zombie is followed as it walks.
		var zombie = Tagged("Enemy").OrderBy(z => z.transform.position.z).First().transform;
		float z0 = zombie.position.z;
		Do("wait 1");
		Assert.Equal(z0 - 2, zombie.position.z, 1);	// 0.04 a step
		// Waits up to 20 s for the first shield to break.
		for (int i = 0; i < 200 && Screen().Contains("shields: 3"); i++) Do("wait 0.1");
		Assert.DoesNotContain(Tagged("Enemy"), z => z.transform.position.z < 10.5f);	// gone at the fort line (z 10)
		Assert.NotEmpty(Live("FX_BreakShield"));
		Assert.Matches("shields: [0-2]", Screen());
		for (int i = 0; i < 50 && !Shown("GameOver"); i++) Do("wait 0.1");
		Assert.Equal("GAME OVER", Text("GameOverText"));
		Assert.Contains("shields: 0", Screen());
		Assert.False(Shown("PauseButton"));
		// A touch after game over must not fire.
		Do("touch 375 300", "wait 1");	// the hero is stopped
		Assert.Empty(Live("PlayerSpearBullet"));
		NoErrors();
	}

	[Fact]
	public void AnEnemyShotStunsTheHeroForTwoSeconds()
	{
		Play(stage: 14);	// zombie1b shoot at the hero every 3 s
		for (int i = 0; i < 100 && !Shown("StunAnime"); i++) Do("wait 0.1");
		Assert.True(Shown("StunAnime"));
		float x = Hero.transform.position.x;
		// The finger is held through the stun. After 2.5 s in all, the hero must have gone to it.
		Do("touch 150 300", "wait 1");
		Assert.Equal(x, Hero.transform.position.x);	// stunned: no move
		Do("wait 1.5");
		Assert.False(Shown("StunAnime"));
		Assert.Equal(WorldX(150), Hero.transform.position.x, 1);	// moves again, to where the finger is
		Do("release");
		NoErrors();
	}

	/// <summary>
	/// The shield count is the number after "shields: " in the screen text, up to the next space.
	/// </summary>
	static int Shields => int.Parse(Commands.Screen().Split("shields: ")[1].Split(' ')[0]);

	[Fact]
	public void AHelpmanReachingTheFortIsRescuedAndMendsAShield()
	{
		Play();
		// The zombie furthest right is spared, so it reaches the fort and breaks a shield.
		var spared = Tagged("Enemy").OrderBy(z => z.transform.position.x).Last();	// let one zombie through
		bool broken = false;
		// The |= latches a shield count of 2 once it is seen. The hunt stops only when that has
		// happened and a rescue effect is live.
		Hunt(40, () => (broken |= Shields == 2) && Live("FX_RescueHuman").Length > 0, z => z == spared);
		Assert.True(broken);
		Assert.NotEmpty(Live("FX_ShieldPlus"));
		// The rescue has mended the broken shield, bringing the count back to 3.
		Assert.Equal(3, Shields);
		Assert.Empty(Live("helpman"));	// taken in at the fort line
		NoErrors();
	}

	[Fact]
	public void AHelpmanShotDownBreaksAShield()
	{
		Play();
		// By 8 s exactly one helpman is out.
		Do("wait 8");
		var helpman = Live("helpman").Single().transform;
		Do("touch " + ScreenX(helpman.position) + " 300");
		// The finger keeps following the helpman for up to 6 s until a shot changes its tag.
		for (int i = 0; i < 60 && helpman.tag == "Helpman"; i++) Do("drag " + ScreenX(helpman.position) + " 300", "wait 0.1");
		Do("release");
		Assert.Equal("DeadHelpman", helpman.tag);
		Assert.Equal(2, Shields);
		Assert.NotEmpty(Live("FX_BreakShield"));
		Do("wait 1.1");
		// The dead helpman goes back to its pool after 1.1 s.
		Assert.False(helpman.gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void TheStageIsClearWhenNoZombieOrHelpmanIsLeft()
	{
		// Level 4, so the hunt can clear the stage within the minute.
		Play(level: 4);
		Hunt(60);
		Assert.Equal("GAME CLEAR !!!", Text("GameClearText"));
		Assert.Empty(Tagged("Enemy"));
		Assert.Empty(Tagged("Helpman"));
		Assert.Equal(1600, GameplayController.gameScore);	// all 16 zombies of stage 1
		Assert.Contains("m_CoinText: 160", Screen());
		Assert.False(Shown("PauseButton"));
		NoErrors();
	}

	[Fact]
	public void PauseStopsTheStageAndPlayResumesItAfterACountdown()
	{
		Play();
		Do("wait 1", "click PauseButton OnPauseButton");
		Assert.Contains("PauseBoard", Screen());
		var zombie = Tagged("Enemy")[0].transform;
		var at = zombie.position;
		Do("wait 1", "touch 100 300", "wait 0.5", "release");
		// While paused, the zombie does not move and the touch does not fire.
		Assert.Equal(at, zombie.position);
		Assert.Empty(Live("PlayerSpearBullet"));
		Do("click MusicVolumeSlider value 0.3");
		Assert.Equal(0.3f, GameObject.Find("GameplayController").GetComponent<AudioSource>().volume, 3);
		Do("click PauseBoard OnPlayButton", "wait 0.5");
		Assert.DoesNotContain("PauseBoard", Screen());
		// Play starts a countdown from 3 that goes down once a second, and the field stays frozen
		// until it ends.
		Assert.Equal("3", Text("ReleasePauseTimer"));
		Do("wait 1");
		Assert.Equal("2", Text("ReleasePauseTimer"));
		Assert.Equal(at, zombie.position);
		Do("wait 2");
		Assert.False(Shown("ReleasePauseTimer"));
		Do("wait 0.5");
		// Half a second after the countdown the zombie has walked nearer the fort.
		Assert.True(zombie.position.z < at.z);
		Assert.Contains("MusicVolume\tfloat\t0.3", SavedText());
		NoErrors();
	}

	[Fact]
	public void RetryRestartsTheStageAndGoTitleLeavesTheField()
	{
		Play();
		Hunt(3);
		Do("click PauseButton OnPauseButton", "click RetryButton OnRetryButton");
		// Retry from the pause board leaves time running.
		Assert.Equal(1, Time.timeScale);
		Assert.DoesNotContain("PauseBoard", Screen());
		Assert.Equal("0", Text("Score"));
		Assert.Single(Tagged("Player"));
		Assert.True(Shown("GameStartText"));
		// After Retry the first wave is back at the far end, beyond z 39.
		Assert.Equal(3, Tagged("Enemy").Count(z => z.transform.position.z > 39));	// the first wave again
		Do("wait 1", "click PauseButton OnPauseButton", "click GoTitleButton OnGoTitleButton", "wait 0.5");
		Assert.True(Shown("StartButtonText"));
		Assert.Null(Hero);
		Assert.Empty(Tagged("Enemy"));
		Assert.False(Shown("GamePlayUI") || Shown("fort1"));
		// Music stops on the way back to the title.
		Assert.False(GameObject.Find("GameplayController").GetComponent<AudioSource>().isPlaying);
		Do("wait 5");
		Assert.Empty(Tagged("Enemy"));	// no more waves
		NoErrors();
	}

	[Theory]
	[InlineData(3, "zombieShield", "FX_WoodSpark")]		// its shield takes the first hits
	[InlineData(4, "zombie1c", "zombieBig")]
	[InlineData(5, "zombieAxe", "EnemyThrowAxe")]
	[InlineData(7, "helpmanFake", "zombieFake")]		// a helpman that turns into a zombie
	[InlineData(8, "zombieDragon", "EnemyFireball")]
	[InlineData(9, "zombieJiji", "zombieSummon")]
	[InlineData(10, "zombieSplit", "zombieSplitBlue")]	// splits in two when killed
	[InlineData(11, "zombieusagi", "ZombieBullet")]		// dodges by jumping, throwing a stone
	[InlineData(12, "zombielong", "zombielongmini")]	// flings three small ones when killed
	[InlineData(13, "zombie1a", null)]
	[InlineData(14, "zombie1b", "ZombieBullet")]
	[InlineData(15, "zombiedrone", "ZombieBullet")]
	[InlineData(16, "zombie1d", "ZombieBullet")]
	[InlineData(19, "zombie1e", "ZombieBullet")]
	[InlineData(1, "zombieOneEye", "FX_CoinBurst")]		// crosses the field; a hit drops coins
	[InlineData(1, "zombieGunman", "ZombieBullet")]		// crosses the field shooting
	public void EachZombieTypeWalksDoesItsSpecialAndDiesForScore(int stage, string zombie, string special)
	{
		// the one-eye and gunman come by lot, or surely after 150 waves without
		Play(hero: 5, level: 4, stage: stage, more: (zombie == "zombieOneEye" ? "OneEyeLotCount" : "EnemyHeroCount", zombie.EndsWith("Gunman") || zombie.EndsWith("OneEye") ? 150 : 0));
		// Gives the first zombie of the type time to come out.
		Do("wait 2");
		var first = Live(zombie).First().transform;
		var at = first.position;
		Do("wait 0.5");
		Assert.NotEqual(at, first.position);
		bool seen = special == null, dead = false;
		int score = 0;
		// The fake helpman's death shows as a zombieFake, so that is the kind watched for.
		string killed = zombie == "helpmanFake" ? special : zombie;
		Hunt(40, () => {
			seen = seen || Live(special).Length > 0;
			// The score is taken at the first death of the watched kind, so it proves that this
			// death paid.
			if (!dead && Live(killed).Any(z => z.tag == "DeadEnemy")) (dead, score) = (true, GameplayController.gameScore);
			return seen && dead;
		}, stage == 1 ? z => !z.name.StartsWith(zombie) : null);	// the crossing ones first
		Assert.True(seen, special);
		Assert.True(dead && score > 0);
		NoErrors();
	}

	[Fact]
	public void InfinityRoundsShowTheRoundAndEveryFourthBringsATreasureBoxOfBingoBullets()
	{
		Play(hero: 5, level: 4, mode: Const.LevelInfinity.SELECT);
		Assert.Equal("INFINITY\nSTART", Text("GameStartText"));
		Assert.Equal("ROUND 1", Text("RoundText"));
		Assert.Equal("ROUND 1", Text("RoundPopupText"));
		(EnemyController.infiniteRound, EnemyController.infiniteAddHealth) = (4, 3);	// as after three rounds
		// a sure hand keeps the field clear until the round's 25 spawns are done
		for (int i = 0; i < 700 && Live("treasureBox").Length == 0; i++) {
			Do("wait 0.1");
			// Every zombie is despawned each tenth of a second, for up to 70 s, until the round's
			// box comes up.
			foreach (var z in Tagged("Enemy")) PoolManager.Pools["Enemy"].Despawn(z.transform);
		}
		Assert.Equal("ROUND 2", Text("RoundText"));
		Assert.Equal("ROUND 2", Text("RoundPopupText"));
		var box = Live("treasureBox").Single();
		// While the box rises it carries BreakItemBox, and after a second it carries ItemBox,
		// which a shot can open.
		Assert.Equal("BreakItemBox", box.tag);	// still coming up
		Do("wait 1");
		Assert.Equal("ItemBox", box.tag);
		Do("touch " + ScreenX(box.transform.position) + " 300", "wait 0.5", "release");
		Assert.False(box.activeSelf);
		// The opened box throws out five bullet boxes.
		Assert.Equal(5, Live("treasureBulletBox").Length);
		Do("wait 2");	// they land and turn
		int bullets = ApplicationController.bingoBullet;
		// The bullet box nearest the middle is the one shot at.
		var bulletBox = Live("treasureBulletBox").OrderBy(b => Mathf.Abs(b.transform.position.x)).First();
		Assert.Equal(1, bulletBox.transform.position.y, 3);
		Do("touch " + ScreenX(bulletBox.transform.position) + " 300", "wait 0.7", "release");
		Assert.False(bulletBox.activeSelf);
		Assert.True(ApplicationController.bingoBullet > bullets);
		Assert.Contains("BingoBullet\tint\t" + ApplicationController.bingoBullet, SavedText());
		// The extra health has gone from the 3 set above to 1.
		Assert.Equal(1, EnemyController.infiniteAddHealth);	// the next table's zombies take one hit more
		NoErrors();
	}

	// ------------------------------------------------------------------ rules the jobs rest on

	static Transform Spawn(string pool, string prefab, float x, float z, float y = 1) =>
		PoolManager.Pools[pool].Spawn(PoolManager.Pools[pool].prefabs[prefab], new Vector3(x, y, z), Quaternion.Euler(-15, 180, 0));

	/// <summary>A stage with its waves stopped and the field empty, for the rule tests.</summary>
	void QuietStage(int hero = 0, int level = 1, int mode = Const.LevelInfinity.CLOSE)
	{
		Play(hero, level, mode: mode);
		// Stops the waves first, so no new zombies arrive after the field is emptied.
		GameObject.Find("GameplayController").GetComponent<EnemyController>().StopSpawnEnemy();
		foreach (var z in Tagged("Enemy")) PoolManager.Pools["Enemy"].Despawn(z.transform);
	}

	[Fact]
	public void PooledZombiesComeBackWholeWithOneShieldAndInfinityHealth()
	{
		QuietStage(mode: Const.LevelInfinity.SELECT);
		// Zombie1 then needs three hits, and TakeDamage is true only on the hit that kills.
		EnemyController.infiniteAddHealth = 2;
		var shield = Spawn("Enemy", "zombieShield", 0, 30);
		var blue = Spawn("Enemy", "zombieSplitBlue", 3, 30);
		var zombie = Spawn("Enemy", "zombie1", -3, 30);
		var health = zombie.GetComponent<EnemyHealth>();
		// The || runs the second hit because the first one returns false.
		Assert.False(health.TakeDamage(1) || health.TakeDamage(1));	// 1 + 2 for Infinity
		Assert.True(health.TakeDamage(1));
		Assert.False(health.TakeDamage(1));	// already dead
		Do("wait 1.1");	// the blink, then back to the pool
		foreach (var t in new[] { shield, blue, zombie }) PoolManager.Pools["Enemy"].Despawn(t);
		// The pool hands back the same instances, so each one's reset is checked on the very
		// object that was hurt.
		Assert.Same(shield, Spawn("Enemy", "zombieShield", 0, 30));
		Assert.Same(blue, Spawn("Enemy", "zombieSplitBlue", 3, 30));
		Assert.Same(zombie, Spawn("Enemy", "zombie1", -3, 30));
		// The shield's arm holds one shield again, not one added on each spawn.
		Assert.Equal(1, shield.GetComponent<EnemyZombieShield>().leftArmTransform.childCount);
		Assert.Single(blue.Cast<Transform>(), t => t.name.StartsWith("m_ShieldPrefab"));
		Assert.Equal("Enemy", zombie.tag);
		Assert.True(health.enemyRenderer.enabled);
		// Health was refilled on respawn: 2 damage against 3 lives does not kill.
		Assert.False(health.TakeDamage(2));
		NoErrors();
	}

	[Fact]
	public void AShotHurtsOnceAndStopsOnlyWhenItKillsAndEnemyShotsCanBeShotDown()
	{
		QuietStage();
		// The big zombie stands in front, at z 28, of a zombie1 at z 33 on the same x.
		var big = Spawn("Enemy", "zombieBig", 0, 28);
		Spawn("Enemy", "zombie1", 0, 33);
		// 375 is taken as the middle of the screen, straight up the field at both zombies.
		Do("touch 375 300", "release", "wait 1.3");
		Assert.Equal(100, GameplayController.gameScore);	// the spear passed the big one and killed the one behind
		Assert.Empty(Live("PlayerSpearBullet"));
		// Five more spears, each let to end before the next, take the big zombie's remaining
		// lives.
		for (int hit = 2; hit <= 6; hit++) {
			Assert.Equal("Enemy", big.tag);	// 6 lives, 1 each hit
			Do("touch 375 300", "release", "wait 1.3");	// one spear at a time
		}
		Assert.Equal("DeadEnemy", big.tag);
		// 100 for the zombie1 plus 600 for the big one.
		Assert.Equal(700, GameplayController.gameScore);
		Do("wait 1.1");
		var axe = Spawn("Bullet", "EnemyThrowAxe", 0, 25, 1.5f);	// thrown at the hero
		Assert.Equal("PoolEnemy", axe.tag);
		// The spear shoots down the thrown axe, which scores 50.
		Do("touch 375 300", "release", "wait 0.5");
		Assert.Equal("DeadEnemy", axe.tag);
		Assert.Equal(750, GameplayController.gameScore);
		Do("wait 1.1");
		Assert.False(axe.gameObject.activeSelf);
		// The axe has gone back to the bullet pool.
		Assert.False(PoolManager.Pools["Bullet"].IsSpawned(axe));
		// The axe was shot down before it reached the hero, so there is no stun.
		Assert.Null(Commands.Find("StunAnime"));
		NoErrors();
	}

	[Fact]
	public void AtGameOverEachBulletBoxLeftGivesItsBulletAndATreasureBoxStays()
	{
		QuietStage();
		var treasure = Spawn("Enemy", "treasureBox", -4, 22, -2);
		var box = Spawn("Enemy", "treasureBulletBox", 4, 22, 1.1f);
		// Three zombies start just past the fort line (z 10), so the shields go in a few seconds.
		for (int i = 0; i < 3; i++) Spawn("Enemy", "zombie1", 0, 14 + i);
		int bullets = ApplicationController.bingoBullet;
		for (int i = 0; i < 80 && !Shown("GameOver"); i++) Do("wait 0.1");
		Assert.True(Shown("GameOver"));
		Assert.False(box.gameObject.activeSelf);
		Assert.Equal(bullets + 1, ApplicationController.bingoBullet);
		Assert.True(treasure.gameObject.activeSelf);
		NoErrors();
	}

	[Fact]
	public void TheRedSplitZombiesSpearCarriesItsOwnBlueZombie()
	{
		QuietStage();
		// Spawning the red zombie brings its blue one out with it.
		Spawn("Enemy", "zombieSplitRed", 0, 30);
		var blue = Live("zombieSplitBlue").Single();
		for (int i = 0; i < 50 && Live("EnemyThrowSpear").Length == 0; i++) Do("wait 0.1");
		Assert.Same(blue, Live("EnemyThrowSpear").Single().GetComponent<ThrowSpear>().GetBlueZombieInfo());
		// The prefab itself carries no blue zombie; only the spawned spear is linked to one.
		Assert.Null(PoolManager.Pools["Bullet"].prefabs["EnemyThrowSpear"].GetComponent<ThrowSpear>().GetBlueZombieInfo());
		NoErrors();
	}

	[Fact]
	public void TheBoomerangFliesAtItsShotPointsHeight()
	{
		QuietStage(hero: 7);
		Do("touch 375 300", "wait 0.3");
		var boomerang = Live("PlayerBoomerangBullet").Single().transform;
		// The boomerang's height matches the hero's shot point to three decimals.
		Assert.Equal(Hero.GetComponent<PlayerBoomerang>().shotTransform.position.y, boomerang.position.y, 3);
		Do("release");
		NoErrors();
	}

	[Fact]
	public void AHeroFiresOnlyWhileFewerThanItsLevelsMaximumAreOut()
	{
		QuietStage(hero: 4, level: 4);
		Do("touch 375 300");
		int most = 0;
		// Over 2 s in steps of 0.05 s, the count of Bullet-tagged objects is sampled and its
		// highest value kept.
		for (int i = 0; i < 40; i++) { Do("wait 0.05"); most = Math.Max(most, Tagged("Bullet").Length); }
		Assert.Equal(12, most);	// level 4: 12 out, three a throw every 0.2 s
		NoErrors();
	}
}
