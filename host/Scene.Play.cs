// The play part of the scene: GameplayController and its HUD, the field, fort, heroes, guards, dogs, and the pools.
using System;
using System.Reflection;
using PathologicalGames;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.StandIn;

public static partial class Scene
{
	// clips that play once (IsPlaying turns false after their length); every other clip loops
	static readonly (string clip, float length)[] OnceClips = {
		("Jump", 0.8f), ("Fire", 1f), ("Summons", 1.5f), ("Throw", 0.6f), ("Attack", 0.5f), ("ShieldOn", 0.5f), ("Shot", 0.3f),
		("RightShot", 0.3f), ("LeftShot", 0.3f), ("MigiGiri", 0.3f), ("HidariGiri", 0.3f), ("TurnHead", 0.6f) };

	// pool "Enemy": the zombies with their life, score, coins and walk per step (0.02 s)
	static readonly (string name, Type enemy, Type health, float life, int score, int coin, float move)[] Zombies = {
		("zombie1", typeof(EnemyZombie1), typeof(EnemyHealth), 1, 100, 10, 0.04f),
		("zombie1a", typeof(EnemyZombie1), typeof(EnemyHealth), 2, 200, 20, 0.04f),
		("zombie1b", typeof(EnemyZombie1b), typeof(EnemyHealth), 2, 300, 30, 0.03f),
		("zombie1c", typeof(EnemyZombie1c), typeof(EnemyHealth), 2, 300, 30, 0.05f),
		("zombie1d", typeof(EnemyZombie1d), typeof(EnemyHealth), 2, 300, 30, 0.03f),
		("zombie1e", typeof(EnemyZombie1e), typeof(EnemyHealth), 3, 400, 40, 0.03f),
		("zombieBig", typeof(EnemyZombieBig), typeof(EnemyHealth), 6, 600, 60, 0.025f),
		("zombieKoumori", typeof(EnemyKoumori), typeof(EnemyHealth), 1, 150, 15, 0.06f),
		("zombieShield", typeof(EnemyZombieShield), typeof(EnemyHealthZombieShield), 2, 300, 30, 0.035f),
		("zombieShieldMetal", typeof(EnemyZombieShield), typeof(EnemyHealthZombieShield), 2, 500, 50, 0.035f),
		("zombieAxe", typeof(EnemyZombieAxe), typeof(EnemyHealth), 3, 400, 40, 0.035f),
		("zombieJiji", typeof(EnemyZombieJiji), typeof(EnemyHealth), 6, 800, 80, 0.025f),
		("zombieSummon", typeof(EnemyZombieSummon), typeof(EnemyHealth), 1, 50, 5, 0.04f),
		("zombieDragon", typeof(EnemyZombieDragon), typeof(EnemyHealth), 8, 1000, 100, 0.025f),
		("zombieSplit", typeof(EnemyZombieSplit), typeof(EnemyHealthZombieSplit), 3, 300, 30, 0.03f),
		("zombieSplitRed", typeof(EnemyZombieSplitRed), typeof(EnemyHealth), 2, 300, 30, 0.035f),
		("zombieSplitBlue", typeof(EnemyZombieSplitBlue), typeof(EnemyHealthZombieSplitBlue), 3, 300, 30, 0.035f),
		("zombieusagi", typeof(EnemyZombieUsagi), typeof(EnemyHealthZombieUsagi), 2, 500, 50, 0.04f),
		("zombielong", typeof(EnemyZombieLong), typeof(EnemyHealthZombieLong), 4, 500, 50, 0.025f),
		("zombielongmini", typeof(EnemyZombieLongMini), typeof(EnemyHealthZombieLongMini), 1, 100, 10, 0.045f),
		("zombiedrone", typeof(EnemyZombieDrone), typeof(EnemyHealth), 3, 500, 50, 0.04f),
		("zombieFake", typeof(EnemyZombieFake), typeof(EnemyHealth), 2, 300, 30, 0.05f),
		("zombieGunman", typeof(EnemyZombieGunman), typeof(EnemyHealth), 8, 2000, 200, 0.04f),
		("zombieOneEye", typeof(EnemyZombieOneEye), typeof(EnemyHealthZombieOneEye), 3, 3000, 300, 0.05f) };

	// pool "Bullet": hero, guard and enemy shots with their tag, damage (Bullet), lifetime in seconds (a hero shot leaves the
	// screen, z 33, by then) and collider size
	static readonly (string name, Type script, string tag, float damage, float life, Vector3 size)[] Shots = {
		("PlayerArcherBullet", typeof(PlayerArcherBullet), "Bullet", 1, 1.2f, Vector3.one * 0.6f),
		("PlayerSpearBullet", typeof(PlayerSpearBullet), "Bullet", 1, 1.2f, Vector3.one * 0.6f),
		("PlayerSamuraiZangeki", typeof(PlayerSamuraiZangeki), "Bullet", 1, 0.6f, new Vector3(2, 1, 0.6f)),
		("PlayerRoboPunchBullet", typeof(PlayerRoboBullet), "Bullet", 1, 0, Vector3.one * 0.8f),
		("PlayerGunmanBullet", typeof(PlayerGunmanBullet), "Bullet", 1, 1.2f, Vector3.one * 0.5f),
		("PlayerNinjaShuriken", typeof(PlayerNinjaShuriken), "Bullet", 1, 1.2f, Vector3.one * 0.6f),
		("PlayerRiflemanBullet", typeof(PlayerRiflemanBullet), "Bullet", 1, 1.2f, Vector3.one * 0.5f),
		("PlayerMageBullet", typeof(PlayerMageBullet), "Bullet", 1, 1.2f, Vector3.one * 0.6f),
		("PlayerMageFireWall", typeof(PlayerMageFireWall), "Bullet", 1, 1.5f, new Vector3(3, 2, 1)),
		("PlayerBoomerangBullet", typeof(PlayerBoomerangBullet), "Bullet", 1, 0, Vector3.one * 0.8f),
		("PlayerBombermanBullet", typeof(PlayerBombermanBullet), "Bullet", 0, 0, Vector3.one * 0.6f),
		("PlayerBombermanExplosiveBullet", typeof(PlayerBombermanExplosiveBullet), "Bullet", 0, 0, Vector3.one * 0.6f),
		("FortGuardBullet", typeof(FortGuardBullet), "GuardBullet", 1, 2, Vector3.one * 0.5f),
		("ZombieBullet", typeof(ZombieBullet), "EnemyBullet", 0, 5, Vector3.one * 0.5f),
		("EnemyFireball", typeof(Fireball), "EnemyBullet", 0, 4, Vector3.one),
		("EnemyThrowAxe", typeof(ThrowAxe), "PoolEnemy", 0, 4, Vector3.one * 0.8f),
		("EnemyThrowSpear", typeof(ThrowSpear), "PoolEnemy", 0, 4, new Vector3(0.4f, 0.4f, 1.5f)) };

	// pool "Effect": particle effects that despawn when done (the last three are the prefabs' effect names)
	static readonly string[] Effects = {
		"FX_BreakShield", "FX_BreakTreasureBox", "FX_CastSpell", "FX_CoinBurst", "FX_Firewall_Smoke", "FX_GunSmoke", "FX_RescueHuman",
		"FX_ShieldPlus", "FX_ShinyStarsSmall", "FX_SpawnFugitiveDust", "FX_DoubleCoins", "FX_GetBingoBullet", "EFF_BingoLine",
		"EFF_FunConfettiBurstLRFast", "EFF_FunConfettiBurstRLFast", "FX_WoodSpark", "FX_ZombieHit", "FX_BombExplosion" };

	// the heroes in SelectGamePlayCharacter's order (GetCharacterInfo), with their level-1 shots at once, speed and interval
	static readonly (Type type, int max, float speed, float interval)[] Heroes = {
		(typeof(PlayerSpearman), 1, 24, 0.6f), (typeof(PlayerSamurai), 1, 24, 0.6f), (typeof(PlayerGunman), 2, 18, 0.4f),
		(typeof(PlayerArcher), 2, 24, 0.4f), (typeof(PlayerNinja), 3, 18, 0.6f), (typeof(PlayerRifleman), 1, 26, 0.6f),
		(typeof(PlayerMage), 2, 18, 0.6f), (typeof(PlayerBoomerang), 1, 30, 0.6f), (typeof(PlayerRobo), 2, 22, 0.5f),
		(typeof(PlayerBomberman), 2, 14, 0.6f) };

	static void BuildPools()
	{
		// The pool names match those in the table comments above. Each Add below registers a
		// prefab's transform in one of these three pools, and later code looks a prefab up by name
		// through pool.prefabs.
		SpawnPool enemy = PoolManager.Pools.Create("Enemy"), bullet = PoolManager.Pools.Create("Bullet"), effect = PoolManager.Pools.Create("Effect");
		// The prefab's transform is wrapped in a PrefabPool. The lookups by name further down (Z,
		// bullet.prefabs[...]) expect the GameObject's name as the key, so each name given to
		// Model must be unique within its pool.
		void Add(SpawnPool pool, GameObject go) => pool.CreatePrefabPool(new PrefabPool(go.transform));
		// A single shadow model is shared. It is handed to both zombielongmini and
		// treasureBulletBox as their split shadow prefab.
		var shadow = Model("Shadow", "EnemyShadow", null, typeof(MeshRenderer));

		foreach (var z in Zombies) {
			// Model adds the row's enemy script, its health script and an Animation. Parts and
			// Fill then run on both scripts before any of the values below are set.
			var go = Model(z.name, "Enemy", null, z.enemy, z.health, typeof(Animation));
			go.layer = 8;
			// With dynamic left false the Rigidbody is kinematic, so the enemy script moves the
			// transform inside a 1.2 x 2 x 1.2 trigger box.
			Body(go, new Vector3(1.2f, 2, 1.2f));
			// The row's script is reached through the Enemy base, so every enemy type in the table
			// has to be one. At one step every 0.02 s, zombie1's 0.04 a step is 2 units a second.
			go.GetComponent<Enemy>().m_MoveValue = z.move;
			// The health subtypes in the table (the shield, split, long and other variants) are
			// reached here through EnemyHealth, so each has to be one. Otherwise h is null and the
			// next line throws.
			var h = go.GetComponent<EnemyHealth>();
			(h.maxHealth, h.score, h.coin, h.m_DamageEffectName) = (z.life, z.score, z.coin, "FX_ZombieHit");
			Add(enemy, go);
		}
		// Z throws KeyNotFoundException for a name the loops above did not add, so every tweak
		// below must follow the loop that registered its prefab.
		GameObject Z(string name) => enemy.prefabs[name].gameObject;
		// The metal shield takes 6 shield hits against the plain shield's 3.
		Z("zombieShield").GetComponent<EnemyHealthZombieShield>().shieldHealth = 3;
		Z("zombieShieldMetal").GetComponent<EnemyHealthZombieShield>().shieldHealth = 6;
		Z("zombielong").GetComponent<EnemyHealth>().m_BulletSpeed = 8;
		// Parts has already filled this field with a plain model, because its name ends in
		// "prefab". This assignment replaces that model with the shared shadow.
		Z("zombielongmini").GetComponent<EnemyZombieLongMini>().m_SplitShadowPrefab = shadow;
		// Body made every zombie kinematic, so this override has to run after the loop.
		Z("zombielongmini").GetComponent<Rigidbody>().isKinematic = false;	// flung by AddForce, falls by gravity
		Z("zombieSplitRed").GetComponent<EnemyZombieSplitRed>().m_RightArmTransform.localPosition = new Vector3(0.9f, 1, 0.2f);	// where its spear is, clear of its body
		Z("zombieusagi").GetComponent<EnemyZombieUsagi>().m_BulletSpeed = 10;
		Z("zombiedrone").GetComponent<EnemyZombieDrone>().m_BulletSpeed = 10;
		Child<ZombieDronePropeller>(Z("zombiedrone").transform, "Propeller");
		var oneEye = Z("zombieOneEye");
		// At 0.02 s a step, 0.12 is 6 units a second when running, against 2.5 a second for its
		// walk of 0.05.
		oneEye.GetComponent<EnemyZombieOneEye>().m_MoveRunValue = 0.12f;
		oneEye.GetComponent<EnemyHealthZombieOneEye>().damageCoin = 50;
		// the gunman's guns point level (its body leans back 15 degrees)
		var gunman = Z("zombieGunman").GetComponent<EnemyZombieGunman>();
		gunman.rightGunTransform.localRotation = gunman.leftGunTransform.localRotation = Quaternion.Euler(15, 0, 0);

		// Helpmen are registered in the Enemy pool too. GetComponent<Helpman> must also find
		// HelpmanFake, so HelpmanFake has to be a Helpman; each gets a health of 2.
		foreach (var (name, type) in new[] { ("helpman", typeof(Helpman)), ("helpmanFake", typeof(HelpmanFake)) }) {
			var go = Model(name, "Helpman", null, type, typeof(Animation));
			Body(go, new Vector3(1.2f, 2, 1.2f));
			go.GetComponent<Helpman>().health = 2;
			Add(enemy, go);
		}
		var box = Model("treasureBox", "BreakItemBox", null, typeof(TreasureBox));
		Body(box, Vector3.one * 1.5f);
		Add(enemy, box);
		// The wire callback sets the shadow before Parts runs. Parts then skips
		// m_SplitShadowPrefab instead of building a plain model for it.
		var bulletBox = Model("treasureBulletBox", "ItemBox", go => go.GetComponent<TreasureBulletBox>().m_SplitShadowPrefab = shadow, typeof(TreasureBulletBox));
		// Being dynamic without gravity, the box is moved by velocity and forces rather than by
		// its script.
		Body(bulletBox, Vector3.one * 0.8f, dynamic: true);
		Add(enemy, bulletBox);

		foreach (var s in Shots) {
			var go = Model(s.name, s.tag, null, s.script);
			// Every shot gets a dynamic Rigidbody. Only the two rows whose script name starts with
			// PlayerBomberman also get gravity.
			Body(go, s.size, dynamic: true, gravity: s.script.Name.StartsWith("PlayerBomberman"));	// bombs fall to the field
			// The script is the only MonoBehaviour on a shot, since BoxCollider and Rigidbody are
			// not MonoBehaviours. Cases are tested in order and the first matching pattern wins.
			// EnemyBullet rows set only the lifetime, so their table damage is not used.
			switch (go.GetComponent<MonoBehaviour>()) {
				case Bullet b: (b.bulletDamage, b.bulletLifeTime) = (s.damage, s.life); break;
				case EnemyBullet b: b.bulletLifeTime = s.life; break;
				case PlayerBombermanBullet b: b.m_ExplosionEffectName = "FX_BombExplosion"; break;
				case PlayerBombermanExplosiveBullet b: b.m_ExplosionEffectName = "FX_BombExplosion"; break;
			}
			// The thrown axe and spear share layer 8 with the zombies. Each gets an EnemyHealth of
			// 1 life worth 50 score and 5 coins.
			if (s.tag == "PoolEnemy") {
				go.layer = 8;
				var h = go.AddComponent<EnemyHealth>();
				(h.maxHealth, h.score, h.coin, h.m_DamageEffectName) = (1, 50, 5, "FX_WoodSpark");
				// Model's Fill ran before this EnemyHealth existed, so the added component is
				// filled here.
				Fill(h);
			}
			Add(bullet, go);
		}
		// This replaces the plain model that Parts put into m_StabBulletPrfab, because that field
		// name ends in "prfab". It therefore has to come after the loop.
		bullet.prefabs["PlayerArcherBullet"].GetComponent<PlayerArcherBullet>().m_StabBulletPrfab = Model("StabArrow", null, null, typeof(PlayerArcherStabArrow));
		bullet.prefabs["PlayerSpearBullet"].GetComponent<PlayerSpearBullet>().m_StabBulletPrfab = Model("StabSpear", null, null, typeof(PlayerSpearStabBullet));

		// Each effect prefab carries a ParticleSystem and an FX_AutoDespawn.
		foreach (var name in Effects) Add(effect, Model(name, "Effect", null, typeof(ParticleSystem), typeof(FX_AutoDespawn)));
		// The wire callback gives ScoreText its Text child before Fill runs on it.
		Add(effect, Model("ScoreText", "Effect", go => Child<TextMeshProUGUI>(go.transform, "Text"), typeof(ScoreText)));
	}

	/// <summary>
	/// The ground, the fort line, AdmobController and GameplayController are built here, along with
	/// everything hung on GameplayController. The callback copies resultBoardPrefab and the other
	/// board prefabs that BuildResult assigns, so BuildResult must already have run.
	/// </summary>
	static void BuildPlay()
	{
		// the field (the ground, layer Field) and the fort line that zombies and helpmen reach
		var ground = New("Field", null, "Field", typeof(BoxCollider)).GetComponent<BoxCollider>();
		// With the center and size on the next line, the ground spans x -20..20 and z -20..60, and
		// its top sits at y -0.1 (center -0.6, height 1).
		ground.gameObject.layer = 9;
		(ground.center, ground.size) = (new Vector3(0, -0.6f, 20), new Vector3(40, 1, 80));
		// The fort line is a trigger 30 wide and 1 deep, spanning z 9.5..10.5 and y -1..3.
		var line = New("FortLine", null, "Boader", typeof(BoxCollider)).GetComponent<BoxCollider>();
		(line.isTrigger, line.center, line.size) = (true, new Vector3(0, 1, 10), new Vector3(30, 4, 1));
		New("AdmobController", null, "AdmobController", typeof(AdmobController));

		Build<GameplayController>("GameplayController", null, "GameController", gc => {
			var go = gc.gameObject;
			(gc.canvasParent, gc.titleController) = (canvas, titleController);
			(gc.resultBoardPrefab, gc.infiniteResultBoardPrefab, gc.maskBGPrefab, gc.watchAdsBoardPrefab) = (resultBoardPrefab, infiniteResultBoardPrefab, maskBGPrefab, watchAdsBoardPrefab);
			// A single looping AudioSource serves as both GameplayController's source and
			// audioController's music source.
			gc.m_AudioSource = go.AddComponent<AudioSource>();
			gc.m_AudioSource.loop = true;
			audioController.m_MusicAudioSource = gc.m_AudioSource;

			// the HUD: score, the fort's three shields, the Infinity round
			gc.gameplayUIObj = Build<GamePlayUI>("GamePlayUI", canvas, null, ui => {
				gc.scoreText = Child<TextMeshProUGUI>(ui, "Score");
				// Commands.Status counts the shields by checking each of these three UIShield
				// objects for an active m_ShieldObj.
				var shields = Build<GamePlayUIShield>("Shields", ui.transform, null, s =>
					(s.m_Shield1Obj, s.m_Shield2Obj, s.m_Shield3Obj) = (Build<UIShield>("Shield1", s.transform, null).gameObject,
						Build<UIShield>("Shield2", s.transform, null).gameObject, Build<UIShield>("Shield3", s.transform, null).gameObject));
				var round = Child<RectTransform>(ui, "Round");
				(gc.roundText, gc.roundLocalText) = (Child<TextMeshProUGUI>(round, "RoundText"), Child<Text>(round, "RoundTextLocal"));
				(gc.gamePlayUIShieldObj, gc.gamePlayRoundObj, gc.roundTextObj, gc.roundTextLocalObj) = (shields.gameObject, round.gameObject, gc.roundText.gameObject, gc.roundLocalText.gameObject);
				(ui.m_ScoreObj, ui.m_ShieldObj, ui.m_RoundObj) = (gc.scoreText.gameObject, shields.gameObject, round.gameObject);
			}).gameObject;
			gc.coinTopObj = Build<CoinTop>("CoinTop", canvas, null).gameObject;
			gc.gameStartObj = Build<GameStartText>("GameStart", canvas, null, s => {
				(s.m_GameStartText, s.m_GameStartLocalText) = (Child<TextMeshProUGUI>(s, "GameStartText"), Child<Text>(s, "GameStartTextLocal"));
				(s.m_GameStartTextObj, s.m_GameStartTextLocalObj) = (s.m_GameStartText.gameObject, s.m_GameStartLocalText.gameObject);
			}, active: false).gameObject;
			(gc.gameClearObj, gc.gameClearTextObj, gc.gameClearTextLocalObj, gc.gameClearLocalText) = Banner("GameClear", "GAME CLEAR !!!");
			(gc.gameOverObj, gc.gameOverTextObj, gc.gameOverTextLocalObj, gc.gameOverLocalText) = Banner("GameOver", "GAME OVER");

			// pause: the button, the board (retry, back to title, its sliders wired as the inspector does) and the 3-2-1 countdown
			gc.pauseButtonObj = Build<PauseButton>("PauseButton", canvas, "PauseButton", p => Wire(p.gameObject, p, "OnPauseButton"), active: false).gameObject;
			// Fill(b) runs before closeButtonObj is wired, because this callback never assigns
			// closeButtonObj and Wire needs it set.
			gc.pauseBoardObj = Build<PauseBoard>("PauseBoard", canvas, null, b => {
				(b.musicVolumeSlider, b.effectVolumeSlider) = (Child<Slider>(b, "MusicVolumeSlider"), Child<Slider>(b, "EffectVolumeSlider"));
				var retry = Child<RetryButton>(b, "RetryButton");
				Wire(retry.gameObject, retry, "OnRetryButton");
				var goTitle = Child<GoTitleButton>(b, "GoTitleButton");
				Wire(goTitle.gameObject, goTitle, "OnGoTitleButton");
				Fill(b);
				Wire(b.closeButtonObj, b, "OnPlayButton");	// its close button resumes
				// These listeners make "click SLIDER value V" reach the audio controller's volume
				// setters, since setting Slider.value raises onValueChanged.
				b.musicVolumeSlider.onValueChanged.AddListener(audioController.SetMusicVolumeValue);
				b.effectVolumeSlider.onValueChanged.AddListener(audioController.SetEffectVolumeValue);
			}, active: false).gameObject;
			gc.releasePauseTimerPrefab = Prefab<TextMeshProUGUI>("ReleasePauseTimer").gameObject;

			// the Infinity round pop-up
			var ec = go.AddComponent<EnemyController>();
			// EnemyController sits on the same GameObject as GameplayController. Its round pop-up
			// starts hidden.
			ec.roundObj = Build<RoundText>("RoundPopup", canvas, null, r => {
				(ec.roundText, ec.roundLocalText) = (Child<TextMeshProUGUI>(r, "RoundPopupText"), Child<Text>(r, "RoundPopupTextLocal"));
				(ec.roundTextObj, ec.roundTextLocalObj) = (ec.roundText.gameObject, ec.roundLocalText.gameObject);
			}, active: false).gameObject;

			// the forts (level 1, 2, 3) and the fort guard
			var forts = go.AddComponent<SelectFort>();
			(forts.fort1Prefab, forts.fort2Prefab, forts.fort3Prefab) = (Model("fort1", null, null, typeof(MeshRenderer)), Model("fort2", null, null, typeof(MeshRenderer)), Model("fort3", null, null, typeof(MeshRenderer)));
			forts.fortGuardPrefab = Model("FortGuard", "FortGuard", null, typeof(FortGuard), typeof(Animation));
			// The fort guard fires at a bullet speed of 20, one shot a second.
			var guard = forts.fortGuardPrefab.GetComponent<FortGuard>();
			(guard.bulletSpeed, guard.bulletInterval) = (20, 1);

			// the ten heroes and the archer's dogs
			var heroes = go.AddComponent<SelectGamePlayCharacter>();
			// A single stun prefab is shared by all heroes. It is set through wire before Parts
			// runs, so Parts keeps it rather than replacing stunAnimePrefab with a plain model.
			var stun = Model("StunAnime", null, null, typeof(StunAnimeObj));
			// Row i goes into the field named player{i+1}Prefab through reflection, so the table
			// order decides the slot. A row beyond the existing fields makes GetField return null
			// and SetValue throw.
			for (int i = 0; i < Heroes.Length; i++) {
				var (type, max, speed, interval) = Heroes[i];
				// The prefab's name is the type name with its first six characters cut, so
				// PlayerSpearman becomes "Spearman". Every hero type name must start with
				// "Player".
				var hero = Model(type.Name.Substring("Player".Length), "Player", h => h.GetComponent<Player>().stunAnimePrefab = stun, type, typeof(Animation));
				Body(hero, new Vector3(1, 2, 1));
				var p = hero.GetComponent<Player>();
				(p.numberOfBulletsMax, p.bulletSpeed, p.bulletInterval) = (max, speed, interval);
				typeof(SelectGamePlayCharacter).GetField("player" + (i + 1) + "Prefab").SetValue(heroes, hero);
			}
			// player9Prefab is row index 8, PlayerRobo; player10Prefab below is index 9,
			// PlayerBomberman.
			var robo = heroes.player9Prefab.GetComponent<PlayerRobo>();
			robo.m_BulletReturnTime = 1.2f;
			robo.m_HeadPrefab = Model("m_HeadPrefab", null, null, typeof(MeshRenderer), typeof(Animation));	// the head turns: an Animation with the clips that play once
			heroes.player10Prefab.GetComponent<PlayerBomberman>().m_GunTransform.localRotation = Quaternion.Euler(-15, 0, 0);	// lobs the bomb
			(heroes.archerDogPrefab, heroes.archerDog2Prefab) = (Dog("ArcherDog", false), Dog("ArcherDog2", true));
		});
	}

	/// <summary>An archer dog: runs at a zombie (velocity) and bites it.</summary>
	static GameObject Dog(string name, bool priorityRight)
	{
		// Dogs are dynamic bodies without gravity, moved by velocity. Each bites for 1 damage and
		// moves at a speed of 12.
		var go = Model(name, "ArcherDog", null, typeof(ArcherDog), typeof(Animation));
		Body(go, new Vector3(1, 1, 1.2f), dynamic: true);
		var dog = go.GetComponent<ArcherDog>();
		(dog.m_OnPriorityRight, dog.m_AttackDamage, dog.m_MoveSpeed) = (priorityRight, 1, 12);
		return go;
	}

	/// <summary>A clear/over banner under the canvas (hidden): its English text and its local-language text.</summary>
	static (GameObject, GameObject, GameObject, Text) Banner(string name, string english)
	{
		// The returned tuple is in the order of GameplayController's banner fields at the call:
		// banner, English text object, local text object, local Text.
		var banner = Child<RectTransform>(canvas, name, false);
		var text = Child<Text>(banner, name + "Text");
		text.text = english;
		var local = Child<Text>(banner, name + "TextLocal");
		return (banner.gameObject, text.gameObject, local.gameObject, local);
	}

	/// <summary>A prefab with these components (wire sets what it must before the rest is filled): every script gets its
	/// attachment points, part prefabs and placeholders, an Animation gets the clips that play once.</summary>
	static GameObject Model(string name, string tag, Action<GameObject> wire, params Type[] types)
	{
		// Every prefab gets a RectTransform, including the world ones. It is parented under
		// Engine.PrefabRoot without keeping its world position.
		var go = new GameObject(name, typeof(RectTransform));
		go.tag = tag ?? "Untagged";
		go.transform.SetParent(Engine.PrefabRoot.transform, false);
		foreach (var t in types) go.AddComponent(t);
		// The wire callback runs before Parts and Fill. Any field it sets is therefore left alone
		// by Parts.
		wire?.Invoke(go);
		foreach (var c in go.GetComponents<MonoBehaviour>()) { Parts(c); Fill(c); }
		var anim = go.GetComponent<Animation>();
		// Only the clips in OnceClips are added here; the names and lengths come from that table.
		if (anim != null) foreach (var (clip, length) in OnceClips) anim.AddClip(Clip(clip, length, false), clip);
		return go;
	}

	/// <summary>Every still-empty Transform field gets a point ahead of the body (to the side for right/left, behind for
	/// back, above for head); every still-empty prefab field a plain model.</summary>
	static void Parts(Component c)
	{
		// Only public instance fields are considered, so private or static attachment points are
		// never filled.
		foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			// Unity's overloaded null check also treats a destroyed object as empty, so a field
			// holding one is refilled.
			if (f.GetValue(c) is UnityEngine.Object o && o != null) continue;
			string n = f.Name.ToLowerInvariant();
			if (f.FieldType == typeof(Transform)) {
				var t = Child<Transform>(c, f.Name);
				// Worked examples: "m_RightArmTransform" lands at (0.4, 0, 0.8) and a name
				// containing "head" at (0, 1, 0.8). "right" is tested before "left", and "back"
				// flips z to -0.3.
				t.localPosition = new Vector3(n.Contains("right") ? 0.4f : n.Contains("left") ? -0.4f : 0, n.Contains("head") ? 1 : 0, n.Contains("back") ? -0.3f : 0.8f);
				f.SetValue(c, t);
			}
			else if (f.FieldType == typeof(GameObject) && (n.EndsWith("prefab") || n.EndsWith("prefb") || n.EndsWith("prfab")))
				f.SetValue(c, Model(f.Name, null, null, typeof(MeshRenderer)));
		}
	}

	/// <summary>A trigger box and a Rigidbody: kinematic when the script moves the transform, dynamic (gravity only when
	/// asked) when velocity and forces move it.</summary>
	static void Body(GameObject go, Vector3 size, bool dynamic = false, bool gravity = false)
	{
		// Every body is a trigger. Contacts are reported as trigger events and never as
		// collisions.
		var box = go.AddComponent<BoxCollider>();
		(box.isTrigger, box.size) = (true, size);
		var rb = go.AddComponent<Rigidbody>();
		(rb.isKinematic, rb.useGravity) = (!dynamic, gravity);
	}
}
