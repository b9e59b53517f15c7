/*
 * Keeps all saved progress, settings and counters in static fields that any script reads and
 * writes directly. Nothing here writes them back, so each change must be saved to PlayerPrefs by
 * the code that makes it, as BulletBox and SavePlayerPrefs do. Array fields are stored as digit
 * strings, one character per element, so every element must stay within 0..9. Because Awake
 * replaces the fields, another object that reads them in its own Awake may see the initial values
 * instead of the saved ones.
 */
using UnityEngine;

// アプリ全体の状態（static）とプログラムの開始
// Awake で PlayerPrefs から全ての状態を読み込み、Start でアプリ内課金を初期化してタイトルを表示する
public class ApplicationController : MonoBehaviour {

	/// <summary>
	/// Length of playerLevel and of its saved digit string, one element per hero;
	/// GetCharacterInfo's tables also hold ten heroes.
	/// </summary>
	private const int PLAYER_COUNT = 10;	// ヒーロー数
	/// <summary>
	/// Length of each awards array, one element per stage.
	/// </summary>
	private const int STAGE_COUNT = 30;		// ステージ数
	private const int HELP_TIPS_COUNT = 4;	// Const.HelpTips.FIRST_* の数
	/// <summary>
	/// Length of hitBingoCard and of its saved digit string.
	/// </summary>
	private const int BINGO_SQUARE_COUNT = 9;	// ビンゴカード 3x3

	// アプリのバージョン（3桁: 100 = "1.0.0"）
	public static int versionNo = 100;

	// ヒーローのレベルアップに必要なコイン（添字 = 現在のレベル 1..MAX_LEVEL-1）
	public static int[] levelupCoinTable = new int[] { 0, 10000, 100000, 300000 };

	// 設定
	public static int language;
	public static float musicVolume;
	public static float effectVolume;

	// コイン・課金
	public static int coinCount;
	public static int doubleCoins;
	public static int chargeOn;

	// ステージ
	public static int stageLevel;
	public static int clearStageLevel;
	public static int levelInfinity;

	// ヒーロー（playerLevel 0 = 未開放）
	public static int selectPlayerNo;
	public static int[] playerLevel = new int[PLAYER_COUNT];

	// ゲームレベル・要塞レベル
	public static int gameLevel;
	public static int gamePoint;
	public static int fortLevel;
	public static int fortPoint;

	// アワード（ステージ毎）
	public static int[] awardsAllDestroy = new int[STAGE_COUNT];
	public static int[] awardsNoDamage = new int[STAGE_COUNT];
	public static int[] awardsAllRescue = new int[STAGE_COUNT];

	// 初回ヘルプ
	public static int[] helpTips = new int[HELP_TIPS_COUNT];

	// ビンゴ（bingoCard 0 = カードなし）
	public static int bingoBullet;
	public static int bingoCard;
	public static int[] hitBingoCard = new int[BINGO_SQUARE_COUNT];

	// 各種カウンター
	public static int needPowerCount;
	public static int reviewCount;
	public static int reviewOn;
	public static int watchAdsCount;
	public static int admobCount;
	public static int oneEyeLotCount;
	public static int enemyHeroCount;

	// 無限モードのベスト・ランキング
	public static int bestScore;
	public static int bestRound;
	public static int bestHero;
	public static int topScore;		// ランキング１位（サーバーから）
	public static int topHero;
	public static int updateRanking;
	public static string userKey;
	public static string userName;

	void Awake () {
		LoadPlayerPrefs ();
	}

	void Start () {
		// アプリ内課金の初期化
		GameObject iapObj = GameObject.FindWithTag ("IAPController");
		if (iapObj != null) {
			iapObj.SendMessage ("IAPInitProc");
		}

		// タイトル表示
		GameObject.FindWithTag ("GameController").GetComponent<GameplayController> ().DispTitleProc ();
	}

	// PlayerPrefs から読み込み（無い場合は初回起動の値）
	private void LoadPlayerPrefs () {
		// GetInt, GetFloat and GetString return the second argument for a key that was never
		// saved, which is how a first launch gets these defaults.
		language = PlayerPrefs.GetInt (Const.PlayerPrefsKey.Language, Const.Language.ENGLISH);
		musicVolume = PlayerPrefs.GetFloat (Const.PlayerPrefsKey.MusicVolume, 1.0f);
		effectVolume = PlayerPrefs.GetFloat (Const.PlayerPrefsKey.EffectVolume, 1.0f);

		coinCount = PlayerPrefs.GetInt (Const.PlayerPrefsKey.CoinCount, 0);
		doubleCoins = PlayerPrefs.GetInt (Const.PlayerPrefsKey.DoubleCoins, Const.DoubleCoins.DOUBLE_COINS_OFF);
		chargeOn = PlayerPrefs.GetInt (Const.PlayerPrefsKey.ChargeOn, Const.Charge.CHARGE_OFF);

		stageLevel = PlayerPrefs.GetInt (Const.PlayerPrefsKey.StageLevel, 1);
		clearStageLevel = PlayerPrefs.GetInt (Const.PlayerPrefsKey.ClearStageLevel, 0);
		levelInfinity = PlayerPrefs.GetInt (Const.PlayerPrefsKey.LevelInfinity, Const.LevelInfinity.CLOSE);

		selectPlayerNo = PlayerPrefs.GetInt (Const.PlayerPrefsKey.PlayerNo, 0);
		int[] firstPlayerLevel = new int[PLAYER_COUNT];
		firstPlayerLevel [0] = 1;	// 最初のヒーローだけ開放
		// With no saved string the default survives, so a first launch has hero 0 at level 1 and
		// the other nine at 0; a saved "21" would give levels 2 and 1, with the rest at 0.
		playerLevel = LoadDigits (Const.PlayerPrefsKey.PlayerLevel, firstPlayerLevel);

		gameLevel = PlayerPrefs.GetInt (Const.PlayerPrefsKey.GameLevel, 1);
		gamePoint = PlayerPrefs.GetInt (Const.PlayerPrefsKey.GamePoint, 0);
		fortLevel = PlayerPrefs.GetInt (Const.PlayerPrefsKey.FortLevel, 1);
		fortPoint = PlayerPrefs.GetInt (Const.PlayerPrefsKey.FortPoint, 0);

		// Each call gets a fresh array because LoadDigits writes into the array it is given.
		awardsAllDestroy = LoadDigits (Const.PlayerPrefsKey.AwardsAllDestroy, new int[STAGE_COUNT]);
		awardsNoDamage = LoadDigits (Const.PlayerPrefsKey.AwardsNoDamage, new int[STAGE_COUNT]);
		awardsAllRescue = LoadDigits (Const.PlayerPrefsKey.AwardsAllRescue, new int[STAGE_COUNT]);

		helpTips = LoadDigits (Const.PlayerPrefsKey.HelpTips, new int[HELP_TIPS_COUNT]);

		bingoBullet = PlayerPrefs.GetInt (Const.PlayerPrefsKey.BingoBullet, 0);
		bingoCard = PlayerPrefs.GetInt (Const.PlayerPrefsKey.BingoCard, 0);
		hitBingoCard = LoadDigits (Const.PlayerPrefsKey.HitBingoCard, new int[BINGO_SQUARE_COUNT]);

		needPowerCount = PlayerPrefs.GetInt (Const.PlayerPrefsKey.NeedPowerCount, 0);
		reviewCount = PlayerPrefs.GetInt (Const.PlayerPrefsKey.ReviewCount, 0);
		reviewOn = PlayerPrefs.GetInt (Const.PlayerPrefsKey.ReviewOn, Const.Review.REVIEW_OFF);
		watchAdsCount = PlayerPrefs.GetInt (Const.PlayerPrefsKey.WatchAdsCount, 0);
		admobCount = PlayerPrefs.GetInt (Const.PlayerPrefsKey.AdmobCount, 0);
		oneEyeLotCount = PlayerPrefs.GetInt (Const.PlayerPrefsKey.OneEyeLotCount, 0);
		enemyHeroCount = PlayerPrefs.GetInt (Const.PlayerPrefsKey.EnemyHeroCount, 0);

		bestScore = PlayerPrefs.GetInt (Const.PlayerPrefsKey.BestScore, 0);
		bestRound = PlayerPrefs.GetInt (Const.PlayerPrefsKey.BestRound, 0);
		bestHero = PlayerPrefs.GetInt (Const.PlayerPrefsKey.BestHero, 0);
		// Not read from PlayerPrefs: these restart at 0 on every launch.
		topScore = 0;
		topHero = 0;
		updateRanking = PlayerPrefs.GetInt (Const.PlayerPrefsKey.UpdateRanking, Const.Ranking.UPDATE_OFF);
		// An unset key reads back as a one-space string, not an empty one.
		userKey = PlayerPrefs.GetString (Const.PlayerPrefsKey.UserKey, " ");
		userName = PlayerPrefs.GetString (Const.PlayerPrefsKey.UserName, " ");
	}

	// 数字文字列（1文字 = 1要素、"0100..."）を配列に読み込む。足りない要素は初期値のまま
	private int[] LoadDigits (string _key, int[] _defaultValues) {
		// Reads at most as many characters as the array has. E.g. "1x1" into three zeros gives
		// {1,0,1}, because a non-digit leaves its element unchanged, and characters past the
		// array's end are ignored.
		string digits = PlayerPrefs.GetString (_key, string.Empty);
		for (int i = 0; i < _defaultValues.Length && i < digits.Length; i++) {
			if (char.IsDigit (digits [i])) {
				// Subtracting '0' turns a character '0'..'9' into the number 0..9.
				_defaultValues [i] = digits [i] - '0';
			}
		}
		return _defaultValues;
	}
}
