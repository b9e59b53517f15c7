/*
 * Schedules enemy spawns from per-stage tables and, in infinite mode, from three rotating tables,
 * placing each group through pooled prefabs. StartSpawnEnemy picks a mode, loads enemyType and
 * enemyNumber, and sets onStart or onInfiniteStart; Update then calls LevelGameProc or
 * InfiniteGameProc each frame, and each of those advances waveCount on a timer and calls
 * SpawnEnemyProc. SpawnEnemyProc maps a type code to a prefab name and asks SetSpawnPosition for X
 * slots, which HelpmanCheck and helpmanPosX shift away from the helper. Once a level schedule runs
 * out, onLastEnemy makes Update poll tagged objects and send GameClear. Before each table entry,
 * two rare enemies are also rolled, with miss counters saved to PlayerPrefs.
 */
using UnityEngine;
using PathologicalGames;

public class EnemyController : MonoBehaviour {

	public GameObject roundObj;
	public GameObject roundTextObj;
	public GameObject roundTextLocalObj;
	public TMPro.TextMeshProUGUI roundText;
	public UnityEngine.UI.Text roundLocalText;

	// ゾンビタイプ（0=増援）
	private int[] enemyType;

	// ゾンビ生成数
	private int[] enemyNumber;

	// ゾンビ
	private int[] level1EnemyType = new int[9]{1,1,1,1,0,1,1,1,1};
	/// <summary>
	/// Each levelN pair is read in parallel: entry i of the Type array picks what spawns at
	/// spawnTime[i], and entry i of the Number array picks how many. Type 0 spawns one helper at
	/// helpmanPosX and ignores its count. In every table except level 7 that 0 sits at index 4; in
	/// level 7 it sits at index 7, which is why HelpmanCheck uses different wave indices for stage
	/// 7.
	/// </summary>
	private int[] level1EnemyNumber = new int[9]{3,2,2,1,1,1,2,2,3};
	private int[] level2EnemyType = new int[9]{4,1,4,1,0,4,1,1,4};
	private int[] level2EnemyNumber = new int[9]{1,2,1,1,1,1,3,1,2};
	private int[] level3EnemyType = new int[9]{5,1,1,4,0,1,5,4,1};
	private int[] level3EnemyNumber = new int[9]{1,2,3,1,1,1,2,1,3};
	private int[] level4EnemyType = new int[9]{16,1,3,1,0,5,16,3,1};
	private int[] level4EnemyNumber = new int[9]{1,3,1,2,1,2,1,1,3};
	private int[] level5EnemyType = new int[9]{7,1,1,7,0,1,5,7,1};
	private int[] level5EnemyNumber = new int[9]{1,2,2,2,1,1,2,3,2};
	private int[] level6EnemyType = new int[9]{6,1,7,1,0,4,1,6,7};
	private int[] level6EnemyNumber = new int[9]{1,2,2,1,1,1,2,1,2};
	private int[] level7EnemyType = new int[9]{8,1,1,16,8,5,7,0,1};
	private int[] level7EnemyNumber = new int[9]{2,3,2,1,1,2,2,1,2};
	private int[] level8EnemyType = new int[9]{10,1,1,4,0,1,1,10,1};
	private int[] level8EnemyNumber = new int[9]{1,2,3,2,1,1,2,2,2};
	private int[] level9EnemyType = new int[9]{1,9,1,16,0,1,1,1,9};
	private int[] level9EnemyNumber = new int[9]{2,1,1,1,1,1,2,2,1};
	private int[] level10EnemyType = new int[9]{11,1,1,1,0,1,7,1,11};
	private int[] level10EnemyNumber = new int[9]{1,2,2,1,1,1,2,2,1};
	private int[] level11EnemyType = new int[9]{12,1,1,1,0,12,1,12,1};
	private int[] level11EnemyNumber = new int[9]{1,2,3,1,1,1,2,1,2};
	private int[] level12EnemyType = new int[9]{13,1,1,1,0,1,1,13,1};
	private int[] level12EnemyNumber = new int[9]{1,2,2,1,1,1,3,1,1};
	private int[] level13EnemyType = new int[9]{14,14,14,14,0,14,14,14,14};
	private int[] level13EnemyNumber = new int[9]{1,2,2,1,1,1,2,1,3};
	private int[] level14EnemyType = new int[9]{15,1,15,16,0,1,15,1,15};
	private int[] level14EnemyNumber = new int[9]{1,2,1,1,1,2,2,2,2};
	private int[] level15EnemyType = new int[9]{19,1,1,1,0,1,1,19,1};
	private int[] level15EnemyNumber = new int[9]{1,2,1,2,1,1,2,1,2};
	private int[] level16EnemyType = new int[9]{17,1,6,7,0,1,17,1,17};
	private int[] level16EnemyNumber = new int[9]{1,2,1,2,1,1,1,3,1};
	private int[] level17EnemyType = new int[9]{1,4,14,1,0,1,12,16,1};
	private int[] level17EnemyNumber = new int[9]{5,2,3,2,1,2,2,1,3};
	private int[] level18EnemyType = new int[9]{13,1,14,1,0,19,1,5,16};
	private int[] level18EnemyNumber = new int[9]{1,3,2,2,1,1,3,2,1};
	private int[] level19EnemyType = new int[9]{18,1,5,7,0,1,18,1,18};
	private int[] level19EnemyNumber = new int[9]{1,3,3,2,1,2,1,3,2};
	private int[] level20EnemyType = new int[9]{5,10,4,15,0,1,14,6,15};
	private int[] level20EnemyNumber = new int[9]{3,2,2,2,1,2,2,2,2};
	private int[] level21EnemyType = new int[9]{3,7,16,7,0,3,8,17,7};
	private int[] level21EnemyNumber = new int[9]{2,2,2,2,1,2,1,2,2};
	private int[] level22EnemyType = new int[9]{6,9,14,1,0,19,1,1,7};
	private int[] level22EnemyNumber = new int[9]{2,1,2,2,1,1,3,3,2};
	private int[] level23EnemyType = new int[9]{11,1,14,1,0,11,1,15,1};
	private int[] level23EnemyNumber = new int[9]{2,4,3,2,1,2,4,2,5};
	private int[] level24EnemyType = new int[9]{13,1,10,1,0,1,13,16,10};
	private int[] level24EnemyNumber = new int[9]{1,3,2,2,1,2,1,1,2};
	private int[] level25EnemyType = new int[9]{5,15,8,1,0,6,14,1,12};
	private int[] level25EnemyNumber = new int[9]{5,2,2,2,1,2,4,3,2};
	private int[] level26EnemyType = new int[9]{3,18,16,1,0,16,1,18,16};
	private int[] level26EnemyNumber = new int[9]{2,2,1,2,1,2,5,1,1};
	private int[] level27EnemyType = new int[9]{13,13,1,7,0,1,17,13,7};
	private int[] level27EnemyNumber = new int[9]{1,1,4,2,1,2,3,1,2};
	private int[] level28EnemyType = new int[9]{1,14,15,16,0,4,14,1,18};
	private int[] level28EnemyNumber = new int[9]{5,4,2,2,1,2,3,5,2};
	private int[] level29EnemyType = new int[9]{9,14,1,14,0,11,1,17,16};
	private int[] level29EnemyNumber = new int[9]{1,4,3,2,1,2,5,2,1};
	private int[] level30EnemyType = new int[9]{5,7,10,1,0,12,19,14,1};
	private int[] level30EnemyNumber = new int[9]{5,3,1,2,1,2,1,5,5};

	// ゾンビ発生時間
	private float[] spawnTime = new float[9]{0f,1.8f,3.6f,5.4f,7.2f,9.0f,10.8f,12.6f,14.4f};

	// ヘルプマン位置
	private float helpmanPosX;

	/// <summary>
	/// True while a level-mode schedule runs; LevelGameProc is only driven while this is set.
	/// </summary>
	private bool onStart;
	/// <summary>
	/// These four counters are static, so their values belong to the class rather than to one
	/// component instance.
	/// </summary>
	public static int infiniteWave;
	public static int dispRound;
	public static int infiniteRound;
	public static int infiniteAddHealth;
	/// <summary>
	/// Seconds between infinite-mode spawns; it starts at 2.2, drops by 0.03 per round and is reset
	/// at each wave boundary.
	/// </summary>
	private float infiniteSpawnInterval;
	/// <summary>
	/// Three infinite-mode tables of 25 entries each, using the same type codes as the level
	/// tables; one full pass through a table is one round.
	/// </summary>
	private int[] levelInfinityType1EnemyType = new int[25]{ 1, 1, 4, 1, 5, 7, 3, 16, 15, 6, 10, 1, 14, 17, 9, 12, 1, 13, 15, 1, 11, 16, 18, 1, 19 };
	private int[] levelInfinityType1EnemyNumber = new int[25]{ 5, 3, 2, 5, 3, 3, 2, 2, 2, 3, 2, 5, 3, 2, 1, 2, 4, 1, 3, 5, 3, 2, 3, 5, 1 };
	private int[] levelInfinityType2EnemyType = new int[25]{ 1, 1, 5, 3, 7, 14, 5, 3, 16, 15, 1, 6, 10, 4, 6, 12, 17, 11, 7, 9, 1, 6, 13, 16, 18 };
	private int[] levelInfinityType2EnemyNumber = new int[25]{ 5, 3, 3, 2, 3, 3, 3, 2, 2, 2, 5, 3, 2, 2, 3, 2, 2, 2, 3, 1, 3, 2, 1, 2, 2 };
	private int[] levelInfinityType3EnemyType = new int[25]{ 1, 1, 7, 4, 14, 1, 19, 16, 1, 12, 15, 9, 1, 17, 4, 7, 10, 18, 1, 14, 19, 16, 13, 1, 15 };
	private int[] levelInfinityType3EnemyNumber = new int[25]{ 5, 3, 3, 2, 4, 5, 1, 2, 4, 2, 3, 1, 3, 2, 3, 3, 2, 2, 4, 4, 1, 2, 1, 5, 3 };
	/// <summary>
	/// Play order of the three infinite tables, as values 1 to 3, filled by SetInfinityType.
	/// </summary>
	private int[] levelInfinityType = new int[3];
	/// <summary>
	/// Index into levelInfinityType; it runs 0 to 2 and wraps back to 0.
	/// </summary>
	private int levelInfinityIdx;

	/// <summary>
	/// Seconds since the last spawn in infinite mode, or since StartSpawnEnemy in level mode.
	/// </summary>
	private float timer = 0f;
	// ゾンビタイプ配列のカウント
	private int waveCount;
	// ゾンビが全て倒れたら、クリア判定を出す
	private bool onLastEnemy;
	/// <summary>
	/// True while an infinite-mode run is active; InfiniteGameProc only runs while this is set.
	/// </summary>
	private bool onInfiniteStart;


	/// <summary>
	/// Both spawn loops and the clear check start disabled, so nothing spawns until StartSpawnEnemy
	/// is called.
	/// </summary>
	void Start () {
		onStart = false;
		onInfiniteStart = false;
        onLastEnemy = false;
	}

	/// <summary>
	/// ゾンビスポーン処理を開始する
	/// </summary>
	public void StartSpawnEnemy () {
		// The round banner is hidden here and shown again only by infinite mode, so level mode
		// never displays it.
		roundObj.SetActive (false);
		// 二重スタート防止
		onInfiniteStart = false;
		// Clearing both flags first means a restart cannot leave the other mode's loop running in
		// Update.
		onStart = false;

		if (ApplicationController.levelInfinity == Const.LevelInfinity.SELECT) {
			// 無限モード
			levelInfinityIdx = 0;
			SetInfinityType ();
			// The first table of a freshly shuffled order is loaded, so every start begins a new
			// random rotation.
			SetInfinityTable (levelInfinityType[levelInfinityIdx]);
			infiniteWave = 1;
			dispRound = 1;
			infiniteRound = 1;
			infiniteAddHealth = 0;
			roundObj.SetActive (true);
			// The first banner is placed 20 units higher than the banners shown between rounds.
			roundObj.transform.localPosition = new Vector3 (0.0f, 20f, 0.0f);
			SetRoundText (dispRound);
			timer = 0f;
			waveCount = 0;
			// With timer at 0, the first infinite spawn comes only after this interval has passed.
			infiniteSpawnInterval = 2.2f;
			onInfiniteStart = true;

		} else {
			// レベルモード
			// ステージテーブル
			if (ApplicationController.stageLevel <= 10) {
				// Stages go in bands of ten, and each band's default case covers the band's first
				// stage. For example, stage 0 or below gets the level 1 table and stage 31 or
				// above gets the level 21 table.
				SetEnemyTable10 ();
			} else if (ApplicationController.stageLevel <= 20) {
				SetEnemyTable20 ();
			} else {
				SetEnemyTable30 ();
			}

			// The helper's X is drawn once per stage, so the type-0 spawn and the placement checks
			// that avoid it use the same value.
			helpmanPosX = Random.Range (-5.0f, 5.0f);
			timer = 0f;
			waveCount = 0;
			onLastEnemy = false;
			// onLastEnemy is reset before the loop starts, so Update cannot send GameClear from a
			// previous run.
			onStart = true;
		}
	}

	/// <summary>
	/// 無限モードの敵セットの並びを決める.
	/// </summary>
	private void SetInfinityType() {
		// The integer overload excludes the upper bound, so this yields 0 to 5, one case for each
		// of the six orderings of tables 1, 2 and 3.
		switch (Random.Range (0, 6)) {
		case 0 :
			levelInfinityType [0] = 1;
			levelInfinityType [1] = 2;
			levelInfinityType [2] = 3;
			break;
		case 1 :
			levelInfinityType [0] = 1;
			levelInfinityType [1] = 3;
			levelInfinityType [2] = 2;
			break;
		case 2 :
			levelInfinityType [0] = 2;
			levelInfinityType [1] = 3;
			levelInfinityType [2] = 1;
			break;
		case 3 :
			levelInfinityType [0] = 2;
			levelInfinityType [1] = 1;
			levelInfinityType [2] = 3;
			break;
		case 4 :
			levelInfinityType [0] = 3;
			levelInfinityType [1] = 1;
			levelInfinityType [2] = 2;
			break;
		default :
			levelInfinityType [0] = 3;
			levelInfinityType [1] = 2;
			levelInfinityType [2] = 1;
			break;
		}
	}

	/// <summary>
	/// 無限モードの敵セットの割り当て.
	/// </summary>
	/// <param name="_type">Type.</param>
	private void SetInfinityTable(int _type) {
		// Any value other than 1 or 2 loads table 3.
		switch (_type) {
		case 1 :
			enemyType = levelInfinityType1EnemyType;
			enemyNumber = levelInfinityType1EnemyNumber;
			break;
		case 2 :
			enemyType = levelInfinityType2EnemyType;
			enemyNumber = levelInfinityType2EnemyNumber;
			break;
		default :
			enemyType = levelInfinityType3EnemyType;
			enemyNumber = levelInfinityType3EnemyNumber;
			break;
		}
	}

	/// <summary>
	/// ゾンビスポーン処理をキャンセルする
	/// </summary>
	public void StopSpawnEnemy() {
		// All three flags are cleared, which also stops the clear check, so GameClear is not sent
		// after a cancel.
		onLastEnemy = false;
		onInfiniteStart = false;
		onStart = false;
	}

	void Update () {
		// The two modes are checked separately, but StartSpawnEnemy sets only one of their flags
		// at a time.
		if (onStart) {
			LevelGameProc ();
		}
		if (onInfiniteStart) {
			InfiniteGameProc ();
		}

		if (onLastEnemy) {
			// 特定のタグを持つ、ゾンビかヘルプマンのいずれかが存在するかチェック
			GameObject[] countEnemy = GameObject.FindGameObjectsWithTag("Enemy");
			int c1 = countEnemy.Length;

			GameObject[] countHelpman = GameObject.FindGameObjectsWithTag("Helpman");
			int c2 = countHelpman.Length;

			// ゾンビもいずれかもいなくなったら、クリア条件達成判定
			if (c1 <= 0 && c2 <= 0) {
				// The flag is cleared before the message is sent, so the check does not repeat on
				// the same frame's result.
				onLastEnemy = false;
				// ゲームモード側に結果を送る
                GameObject gameCtrl = GameObject.Find ("GameplayController");
				// GameClear is delivered by name through SendMessage to the object called
				// GameplayController, found at the moment of clearing.
				gameCtrl.SendMessage ("GameClear");
			}
		}

	}

	/// <summary>
	/// ゾンビの生成処理.
	/// ・レベルモード
	/// </summary>
	private void LevelGameProc() {
		// Level-mode timing is absolute: timer is never reset, and each entry fires once timer
		// reaches its spawnTime slot.
		timer += Time.deltaTime;

		// spawnTime has nine slots, matching the nine entries of each level table. For example,
		// entry 3 fires at 5.4 seconds and the last one at 14.4 seconds.
		if (spawnTime.Length > waveCount) {
			if (spawnTime [waveCount] <= timer) {
				// spawnTimeの配列数がなくなるまでは、発生時間を経過したらゾンビを発生させる
				LotSpawnEnemyOneEye ();
				LotSpawnEnemyHero ();
				// SpawnEnemyProc runs before waveCount is incremented, so HelpmanCheck inside it
				// sees the index of the entry being spawned.
				SpawnEnemyProc (waveCount);
				waveCount++;
			}
		} else {
			// 配列数出したら、クリア条件達成ロジックに入る
			onLastEnemy = true;
		}
	}

	/// <summary>
	/// ゾンビの生成処理.
	/// ・無限モード
	/// </summary>
	private void InfiniteGameProc() {
		// Infinite-mode timing is relative: timer is reset after each tick, so each entry or round
		// change uses up one interval.
		timer += Time.deltaTime;

		if (timer >= infiniteSpawnInterval) {
			// When all 25 entries have been spawned, this tick ends the round instead of spawning,
			// and waveCount returns to 0.
			if (enemyType.Length > waveCount) {
				// enemyTypeの配列数がなくなるまでは、発生間隔を経過したらゾンビを発生させる
				LotSpawnEnemyOneEye ();
				LotSpawnEnemyHero ();
				SpawnEnemyProc (waveCount);
				waveCount++;
			} else {
				// ラウンド表示数がインクリメント
				dispRound++;
				// ラウンド表示の再度アニメ表示
				roundObj.SetActive (true);
				// Later banners appear at height 0 instead of the 20 used at the start.
				roundObj.transform.localPosition = new Vector3 (0.0f, 0.0f, 0.0f);
				SetRoundText (dispRound);
				GameObject g = GameObject.FindWithTag ("GameController");
				// The new round number is sent by name to the object tagged GameController through
				// SendMessage.
				g.SendMessage ("UpdateDispRound", dispRound);

				infiniteRound++;
				infiniteAddHealth++;
				// Worked example: during wave 1 the interval goes 2.2, 2.17, 2.14, and so on,
				// reaching 1.84 after twelve rounds before the wave-boundary reset.
				infiniteSpawnInterval -= 0.03f;

				// infiniteRound counts 1 to 4, so each table plays four rounds before a treasure
				// box appears and the next table loads.
				if (infiniteRound > 4) {
					SpawnTreasureBox ();
					infiniteRound = 1;
					// The health bonus rises by 4 over the four rounds of a table and falls by 3
					// here, a net +1 per table. For example, in wave 1 it goes 0 → 4 → 1, then 1 →
					// 5 → 2.
					infiniteAddHealth -= 3;
					levelInfinityIdx++;
					if (levelInfinityIdx > 2) {
						levelInfinityIdx = 0;
						// After all three tables, the interval is rebuilt from the wave number, so
						// the speed-ups within a wave do not carry over. For example, the end of
						// wave 1 sets 2.2 − 0.1 = 2.1.
						infiniteSpawnInterval = 2.2f - (0.1f * infiniteWave);
						// The bonus is set from infiniteWave before it is incremented, so wave 2
						// starts with a bonus of 1.
						infiniteAddHealth = infiniteWave;
						infiniteWave++;
						SetInfinityType ();
					}
					// The next table is loaded only when the round count has passed 4, so rounds 2
					// to 4 replay the same table.
					SetInfinityTable (levelInfinityType[levelInfinityIdx]);
				}

				waveCount = 0;
			}
			// The reset happens on both branches, so a round change takes a full interval just
			// like a spawn.
			timer = 0f;
		}
	}

	/// <summary>
	/// OneEyeの生成処理.
	/// </summary>
	private void LotSpawnEnemyOneEye() {
		// The roll gives 0 to 149, so exactly one value in 150 spawns the enemy. If it misses, the
		// counter guarantees a spawn on the 151st miss in a row.
		int lot = Random.Range (0, 150);	
		if (lot == 26) {
			ApplicationController.oneEyeLotCount = 0;
			SpawnEnemyOneEye ();
		} else { 
			ApplicationController.oneEyeLotCount++;
			if (ApplicationController.oneEyeLotCount > 150) {
				ApplicationController.oneEyeLotCount = 0;
				SpawnEnemyOneEye ();
			}
		}
		// The counter is saved after every roll, so the guaranteed spawn counts misses across
		// sessions.
		PlayerPrefs.SetInt (Const.PlayerPrefsKey.OneEyeLotCount, ApplicationController.oneEyeLotCount);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// ゾンビ遠距離狙撃タイプの生成処理.
	/// </summary>
	private void LotSpawnEnemyHero() {
		// Uses the same rule as the one-eye roll, with its own counter and its own single winning
		// value.
		int lot = Random.Range(0, 150);	
		if (lot == 19) {
			ApplicationController.enemyHeroCount = 0;
			SpawnEnemyHero ();
		} else {
			ApplicationController.enemyHeroCount++;
			if (ApplicationController.enemyHeroCount > 150) {
				ApplicationController.enemyHeroCount = 0;
				SpawnEnemyHero ();
			}
		}
		PlayerPrefs.SetInt (Const.PlayerPrefsKey.EnemyHeroCount, ApplicationController.enemyHeroCount);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// ゾンビの生成処理.
	/// 共通系
	/// </summary>
	/// <param name="_wave">Wave.</param>
	private void SpawnEnemyProc(int _wave) {
		// Type codes without a case, such as 2, fall to default and spawn nothing while still
		// using up the entry's time slot.
		switch (enemyType [_wave]) {

		case 0:
			// 複数ゾンビの中に足を引っ張るゾンビを増援参加させる(いない場合もある)
			float helpmanZ = Random.Range (40.0f, 42.0f);
			Vector3 helpmanPos = new Vector3 (helpmanPosX, 1.0f, helpmanZ);
			// The helper spawns alone at the stage-wide helpmanPosX, with a random depth of 40 to
			// 42 like other enemies.
			var helpmanXform = PoolManager.Pools ["Enemy"].prefabs ["helpman"];
			PoolManager.Pools ["Enemy"].Spawn (helpmanXform, helpmanPos, Quaternion.Euler(-15.0f, 180.0f, 0.0f));
			break;

		case 1:
			SpawnEnemy (_wave, "zombie1");
			break;

		case 3:
			SpawnEnemy (_wave, "zombieBig");
			break;

		case 4:
			SpawnEnemy (_wave, "zombieKoumori");
			break;

		case 5:
			SpawnEnemy (_wave, "zombieShield");
			break;

		case 6:
			SpawnEnemy (_wave, "zombieShieldMetal");
			break;

		case 7:
			SpawnEnemy (_wave, "zombieAxe");
			break;

		case 8:
			SpawnEnemy (_wave, "helpmanFake");
			break;

		case 9:
			SpawnEnemy (_wave, "zombieJiji");
			break;

		case 10:
			SpawnEnemy (_wave, "zombieDragon");
			break;

		case 11:
			SpawnEnemy (_wave, "zombieSplit");
			break;

		case 12:
			SpawnEnemy (_wave, "zombieusagi");
			break;

		case 13:
			SpawnEnemy (_wave, "zombielong");
			break;

		case 14:
			SpawnEnemy (_wave, "zombie1a");
			break;

		case 15:
			SpawnEnemy (_wave, "zombie1b");
			break;

		case 16:
			SpawnEnemy (_wave, "zombie1c");
			break;

		case 17:
			SpawnEnemy (_wave, "zombie1d");
			break;

		case 18:
			SpawnEnemy (_wave, "zombie1e");
			break;

		case 19:
			// ドローンゾンビ
			SpawnEnemyDrone ();
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// ゾンビの生成処理.
	/// </summary>
	/// <param name="_wave">Wave.</param>
	/// <param name="_enemyName">Enemy name.</param>
	private void SpawnEnemy(int _wave, string _enemyName) {
		// Position slots are made for the entry's count; the loop below reads one slot per enemy.
		float[] pos = SetSpawnPosition (enemyNumber [_wave]);

		for (int i = 0; i < enemyNumber[_wave]; i++) {
			// Each enemy gets its own depth, so a group is staggered between Z 40 and 42 rather
			// than in a straight line.
			float enemyZ = Random.Range (40.0f, 42.0f);
			Vector3 enemyPos = new Vector3 (pos[i], 1.0f, enemyZ);
			var enemyXform = PoolManager.Pools ["Enemy"].prefabs [_enemyName];
			PoolManager.Pools ["Enemy"].Spawn (enemyXform, enemyPos, Quaternion.Euler(-15.0f, 180.0f, 0.0f));
		}
	}

	/// <summary>
	/// ゾンビの生成処理.
	/// ドローンゾンビの2体生成.
	/// </summary>
	private void SpawnEnemyDrone() {
		// The drone entry always spawns exactly two, at fixed positions on both sides, and ignores
		// enemyNumber.
		var drone = PathologicalGames.PoolManager.Pools ["Enemy"].prefabs ["zombiedrone"];
		PoolManager.Pools ["Enemy"].Spawn (drone, new Vector3 (-5.5f, 1.0f, 42.0f), Quaternion.Euler(20.0f, 180.0f, 0.0f));
		PoolManager.Pools ["Enemy"].Spawn (drone, new Vector3 (5.5f, 1.0f, 42.0f), Quaternion.Euler(20.0f, 180.0f, 0.0f));
	}

	/// <summary>
	/// 生成場所のテーブルを取得する.
	/// </summary>
	/// <returns>ランダム生成位置のテーブル.</returns>
	/// <param name="_number">Number.</param>
	private float[] SetSpawnPosition(int _number) {
		// The tables use counts 1 to 5; counts 3, 4 and 5 have their own layouts, and 2 goes to
		// the default case.
		float[] posTable = new float[_number];
		if (_number > 1) {
			switch (_number) {
			case 3 :
				posTable = Set3ZombiesSpawnPos();
				break;
			case 4 :
				posTable = Set4ZombiesSpawnPos();
				break;
			case 5 :
				posTable = Set5ZombiesSpawnPos();
				break;
			case 6 :
				// ランダム位置とは、まったく別に配置設計する
				posTable = new float[6]{ -5, -3, -1, 1, 3, 5 };
				break;
			default :
				posTable = Set2ZombiesSpawnPos ();
				break;
			}
		} else {
			// A single enemy goes anywhere between −5 and 5, unless the helper check moves it to
			// the side away from the helper.
			posTable = new float[1]{ Random.Range ( -5f, 5f) };

			// For example, with the helper at X 2.3 on wave index 3, the single enemy is placed
			// between −5 and −2.
			if (HelpmanCheck()) {
				// 右寄りにヘルプマンが出てきたなら
				if (helpmanPosX > 0) {
					// ゾンビの生成位置の調整（左寄り） 
					posTable = new float[1]{Random.Range ( -5f, -2f)};
				} else {
					// ゾンビの生成位置（右寄り）
					posTable = new float[1]{Random.Range (5f, 2f)};
				}
			}
		}

		return posTable;
	}

	/// <summary>
	/// ヘルプマンとの位置関係をチェック.
	/// </summary>
	/// <returns><c>true</c>, if check was helped, <c>false</c> otherwise.</returns>
	private bool HelpmanCheck() {
		// Infinite mode always returns false, since its tables have no type-0 entries to avoid.
		bool onHelp = false;
		if (ApplicationController.levelInfinity != Const.LevelInfinity.SELECT) {
			if (ApplicationController.stageLevel == 7) {
				// These are the entries just before and after each level's helper slot: indices 6
				// and 8 around 7 for stage 7, and indices 3 and 5 around 4 otherwise.
				if (waveCount == 6 || waveCount == 8)
					onHelp = true;
			} else {
				if (waveCount == 3 || waveCount == 5)
					onHelp = true;
			}
		}
		return onHelp;
	}

	/// <summary>
	/// By default one enemy goes left of −1 and one right of 1. If the helper is flagged and sits
	/// beyond ±3, the pair shifts away from it; otherwise they stay as drawn.
	/// </summary>
	private float[] Set2ZombiesSpawnPos() {
		float firstPosX = Random.Range (-5.0f, -1.0f);
		float secondPosX = Random.Range (1.0f, 5.0f);

		if (HelpmanCheck()) {
			// 左寄りにヘルプマンが出てきたなら
			if (helpmanPosX < -3) {
				// ゾンビの生成位置の調整（右寄り）
				firstPosX = Random.Range ( -1f, 1f);
				secondPosX = Random.Range (3f, 5.0f);
			} else if (helpmanPosX > 3) {
				// ゾンビの生成位置（左寄り）
				firstPosX = Random.Range (-5.0f, -3.0f);
				secondPosX = Random.Range ( -1f, 1f);
			}
		}
		float[] first2posTable = new float[2]{ firstPosX, secondPosX};
		return first2posTable;
	}

	/// <summary>
	/// Three fixed bands, left, center and right, separated by 2-unit gaps.
	/// </summary>
	private float[] Set3ZombiesSpawnPos() {
		float firstPosX = Random.Range (-5.0f, -3.0f);
		float secondPosX = Random.Range (-1.0f, 1.0f);
		float thirdPosX = Random.Range (3.0f, 5.0f);
		float[] first3posTable = new float[3]{ firstPosX, secondPosX, thirdPosX};

		return first3posTable;
	}

	/// <summary>
	/// 4体の出現位置が均等になるようにエリアを分けています
	/// </summary>
	/// <returns>The _4zombies spawn position.</returns>
	private float[] Set4ZombiesSpawnPos() {
		// The four bands run left to right with 1.5-unit gaps between them; the last band is wider
		// than the first three.
		float firstPosX = Random.Range (-5.0f, -3.75f);
		float secondPosX = Random.Range (-2.25f, -1.0f);
		float thirdPosX = Random.Range (0.5f, 1.75f);
		float fourthrdPosX = Random.Range (3.25f, 5.0f);
		float[] first3posTable = new float[4]{ firstPosX, secondPosX, thirdPosX, fourthrdPosX};

		return first3posTable;
	}

	/// <summary>
	/// 5体の出現位置が均等になるようにエリアを分けています
	/// </summary>
	/// <returns>The _5zombies spawn position.</returns>
	private float[] Set5ZombiesSpawnPos() {
		// One of three fixed five-slot layouts is chosen at random; none of them have any jitter
		// within a layout.
		int rand = Random.Range (0, 3);
		float[] first5posTable;
		switch (rand) {
		case 0:
			first5posTable = new float[5]{ -5, -2.5f, 0, 2.5f, 5 };
			break;
		case 1:
			first5posTable = new float[5]{ -5, -3, -1.5f, 2f, 4.5f };
			break;
		default:
			first5posTable = new float[5]{ -4, -2, 0.5f, 2.5f, 5 };
			break;
		}
		return first5posTable;
	}

	private void SpawnEnemyOneEye() {
		Vector3 enemyPos;

		// Rare enemies come from the side edges at X ±10 and mid depth, not from the usual spawn
		// line at depth 40 to 42.
		enemyPos = SetRandomLRPos ();
		var enemyXform = PoolManager.Pools ["Enemy"].prefabs ["zombieOneEye"];
		PoolManager.Pools ["Enemy"].Spawn (enemyXform, enemyPos, Quaternion.Euler(-15.0f, 180.0f, 0.0f));
	}

	/// <summary>
	/// 画面の左右の奥の発生位置.
	/// 「左右に振り分けて発生」
	/// </summary>
	/// <returns>The random L R position.</returns>
	private Vector3 SetRandomLRPos() {
		float posX = 0;
		float posZ = 0;

		// The integer roll gives 0 or 1, an even chance for each side.
		int lr = Random.Range (0, 2);
		if (lr == 0) {
			posX = 10f;
		} else {
			posX = -10f;
		}
		posZ = Random.Range (20.0f, 25.0f);
		Vector3 enemyPos = new Vector3 (posX, 1.0f, posZ);
		return enemyPos;
	}

	private void SpawnEnemyHero() {
		Vector3 enemyPos;

		enemyPos = SetRandomLRPos ();
		var enemyXform = PoolManager.Pools ["Enemy"].prefabs ["zombieGunman"];
		PoolManager.Pools ["Enemy"].Spawn (enemyXform, enemyPos, Quaternion.Euler(-15.0f, 180.0f, 0.0f));
	}

	private void SpawnTreasureBox() {
		Vector3 treasurePos;

		// The box is placed at the center, below the ground line at depth 22.
		treasurePos = new Vector3 (0f, -2f, 22f);
		var treasureXform = PoolManager.Pools ["Enemy"].prefabs ["treasureBox"];
		PoolManager.Pools ["Enemy"].Spawn (treasureXform, treasurePos, Quaternion.Euler (-15.0f, 180.0f, 0.0f));

		Vector3 spawnPos;
		spawnPos = treasurePos;
		spawnPos.y = 1f;
		// The dust puffs sit at height 1 and depth 20; they appear at X 0, then −1, then +1 around
		// the box.
		spawnPos.z = spawnPos.z - 2f;

		// The effects come from the Effect pool, which is separate from the Enemy pool used for
		// spawns.
		var dustXform = PoolManager.Pools ["Effect"].prefabs ["FX_SpawnFugitiveDust"];
		PoolManager.Pools ["Effect"].Spawn (dustXform, spawnPos, Quaternion.identity);
		spawnPos.x = treasurePos.x - 1f;

		PoolManager.Pools ["Effect"].Spawn (dustXform, spawnPos, Quaternion.identity);
		spawnPos.x = treasurePos.x + 1f;

		PoolManager.Pools ["Effect"].Spawn (dustXform, spawnPos, Quaternion.identity);
	}

	/// <summary>
	/// Stage 1 and any value not listed, such as 0, fall to the level 1 table.
	/// </summary>
	private void SetEnemyTable10 () {
		switch (ApplicationController.stageLevel) {
		case 2 :
			enemyType = level2EnemyType;
			enemyNumber = level2EnemyNumber;
			break;
		case 3 :
			enemyType = level3EnemyType;
			enemyNumber = level3EnemyNumber;
			break;
		case 4 :
			enemyType = level4EnemyType;
			enemyNumber = level4EnemyNumber;
			break;
		case 5 :
			enemyType = level5EnemyType;
			enemyNumber = level5EnemyNumber;
			break;
		case 6 :
			enemyType = level6EnemyType;
			enemyNumber = level6EnemyNumber;
			break;
		case 7 :
			enemyType = level7EnemyType;
			enemyNumber = level7EnemyNumber;
			break;
		case 8 :
			enemyType = level8EnemyType;
			enemyNumber = level8EnemyNumber;
			break;
		case 9 :
			enemyType = level9EnemyType;
			enemyNumber = level9EnemyNumber;
			break;
		case 10 :
			enemyType = level10EnemyType;
			enemyNumber = level10EnemyNumber;
			break;
		default :
			enemyType = level1EnemyType;
			enemyNumber = level1EnemyNumber;
			break;
		}
	}

	/// <summary>
	/// Stage 11 and any unlisted value in this band fall to the level 11 table.
	/// </summary>
	private void SetEnemyTable20 () {
		switch (ApplicationController.stageLevel) {
		case 12 :
			enemyType = level12EnemyType;
			enemyNumber = level12EnemyNumber;
			break;
		case 13 :
			enemyType = level13EnemyType;
			enemyNumber = level13EnemyNumber;
			break;
		case 14 :
			enemyType = level14EnemyType;
			enemyNumber = level14EnemyNumber;
			break;
		case 15 :
			enemyType = level15EnemyType;
			enemyNumber = level15EnemyNumber;
			break;
		case 16 :
			enemyType = level16EnemyType;
			enemyNumber = level16EnemyNumber;
			break;
		case 17 :
			enemyType = level17EnemyType;
			enemyNumber = level17EnemyNumber;
			break;
		case 18 :
			enemyType = level18EnemyType;
			enemyNumber = level18EnemyNumber;
			break;
		case 19 :
			enemyType = level19EnemyType;
			enemyNumber = level19EnemyNumber;
			break;
		case 20 :
			enemyType = level20EnemyType;
			enemyNumber = level20EnemyNumber;
			break;
		default :
			enemyType = level11EnemyType;
			enemyNumber = level11EnemyNumber;
			break;
		}
	}

	/// <summary>
	/// Stage 21, and any stage above 30, use the level 21 table.
	/// </summary>
	private void SetEnemyTable30 () {
		switch (ApplicationController.stageLevel) {
		case 22 :
			enemyType = level22EnemyType;
			enemyNumber = level22EnemyNumber;
			break;
		case 23 :
			enemyType = level23EnemyType;
			enemyNumber = level23EnemyNumber;
			break;
		case 24 :
			enemyType = level24EnemyType;
			enemyNumber = level24EnemyNumber;
			break;
		case 25 :
			enemyType = level25EnemyType;
			enemyNumber = level25EnemyNumber;
			break;
		case 26 :
			enemyType = level26EnemyType;
			enemyNumber = level26EnemyNumber;
			break;
		case 27 :
			enemyType = level27EnemyType;
			enemyNumber = level27EnemyNumber;
			break;
		case 28 :
			enemyType = level28EnemyType;
			enemyNumber = level28EnemyNumber;
			break;
		case 29 :
			enemyType = level29EnemyType;
			enemyNumber = level29EnemyNumber;
			break;
		case 30 :
			enemyType = level30EnemyType;
			enemyNumber = level30EnemyNumber;
			break;
		default :
			enemyType = level21EnemyType;
			enemyNumber = level21EnemyNumber;
			break;
		}
	}
	/// <summary>
	/// Both labels are hidden first so that only one stays visible: the localized Text shows for
	/// simplified Chinese, traditional Chinese and Korean, and the TextMeshPro label shows for
	/// every other language.
	/// </summary>
	private void SetRoundText(int _round) {
		roundTextObj.SetActive (false);
		roundTextLocalObj.SetActive (false);
		if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
			roundTextLocalObj.SetActive (true);
			roundLocalText.text = "局 " + _round.ToString ();
		} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
			roundTextLocalObj.SetActive (true);
			roundLocalText.text = "局 " + _round.ToString ();
		} else if (ApplicationController.language == Const.Language.KOREAN) {
			roundTextLocalObj.SetActive (true);
			roundLocalText.text = "라운드 " + _round.ToString ();
		} else {
			roundTextObj.SetActive (true);
			roundText.text = "ROUND " + _round.ToString ();
		}
	}
}
