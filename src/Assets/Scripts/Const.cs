// ゲーム全体の定数
public static class Const {

	// 言語
	public static class Language {
		/// <summary>
		/// Values stored in ApplicationController.language; ENGLISH is what a first launch reads.
		/// </summary>
		public const int ENGLISH = 0;
		public const int JAPANESE = 1;
		public const int CHINESE_SIMPLIFIED = 2;
		public const int CHINESE_TRADITIONAL = 3;
		public const int KOREAN = 4;
	}

	// 無限モード（CLOSE:未開放 OPEN:開放済み SELECT:選択中）
	public static class LevelInfinity {
		/// <summary>
		/// CLOSE is the value a first launch reads for ApplicationController.levelInfinity.
		/// </summary>
		public const int CLOSE = 0;
		public const int OPEN = 1;
		/// <summary>
		/// EnemyHealth adds EnemyController.infiniteAddHealth to each spawned enemy's life only
		/// while the value equals SELECT, not when it is merely OPEN.
		/// </summary>
		public const int SELECT = 2;
	}

	// アワード（数字文字列で保存するので１桁）
	public static class Awards {
		public const int AWARD_OFF = 0;
		public const int AWARD_ON = 1;
	}

	// 課金済み
	public static class Charge {
		/// <summary>
		/// CHARGE_OFF is the first-launch value of ApplicationController.chargeOn.
		/// </summary>
		public const int CHARGE_OFF = 0;
		public const int CHARGE_ON = 1;
	}

	// ダブルコイン購入
	public static class DoubleCoins {
		/// <summary>
		/// DOUBLE_COINS_OFF is the first-launch value of ApplicationController.doubleCoins.
		/// </summary>
		public const int DOUBLE_COINS_OFF = 0;
		public const int DOUBLE_COINS_ON = 1;
	}

	// ヘルプ表示（FIRST_* は ApplicationController.helpTips の添字、UNDONE/DONE は値）
	public static class HelpTips {
		/// <summary>
		/// UNDONE is 0, which is what a fresh helpTips array and a missing saved string both give,
		/// so every tip starts undone.
		/// </summary>
		public const int UNDONE = 0;
		public const int DONE = 1;

		/// <summary>
		/// These indices must stay below 4, the helpTips length set in ApplicationController.
		/// </summary>
		public const int FIRST_PLAY = 0;
		public const int FIRST_SELECT_LEVEL = 1;
		public const int FIRST_RANKING = 2;
		public const int FIRST_RANKING_GUIDE = 3;
	}

	// アプリ内課金初期化
	public static class IAP {
		public const int INIT_OFF = 0;
		public const int INIT_ON = 1;
	}

	// リザルトのお知らせボード（0 は空き枠なので使わない）
	public static class NoticeBoardType {
		public const int GameLevelBoard = 1;
		public const int FortLevelBoard = 2;
		public const int NeedPowerBoard = 3;
		public const int UnlockInfinityBoard = 4;
		public const int ReviewBoard = 5;
		public const int PlayBingoBoard = 6;
	}

	// プレイヤー（ヒーロー）
	public static class Player {
		/// <summary>
		/// Matches the four star objects of SelectPlayerDispStar and the four entries of
		/// ApplicationController.levelupCoinTable.
		/// </summary>
		public const int MAX_LEVEL = 4;
	}

	// ランキング更新
	public static class Ranking {
		/// <summary>
		/// UPDATE_OFF is the first-launch value of updateRanking.
		/// </summary>
		public const int UPDATE_OFF = 0;
		public const int UPDATE_ON = 1;
	}

	// レビュー
	public static class Review {
		/// <summary>
		/// REVIEW_OFF is the first-launch value of reviewOn.
		/// </summary>
		public const int REVIEW_OFF = 0;
		public const int REVIEW_ON = 1;
	}

	// シェア種別
	public static class ShareType {
		public const int SCORE = 1;
		public const int GAME_LEVEL = 2;
		public const int FORT_LEVEL = 3;
		public const int RANKING = 4;
	}

	// PlayerPrefs のキー（キー文字列 = 定数名）
	public static class PlayerPrefsKey {
		/// <summary>
		/// Saved values stay under their old key string, so changing a string here makes that
		/// setting read back as its default.
		/// </summary>
		public const string Language = "Language";
		public const string MusicVolume = "MusicVolume";
		public const string EffectVolume = "EffectVolume";
		public const string CoinCount = "CoinCount";
		public const string DoubleCoins = "DoubleCoins";
		public const string ChargeOn = "ChargeOn";
		public const string StageLevel = "StageLevel";
		public const string ClearStageLevel = "ClearStageLevel";
		public const string LevelInfinity = "LevelInfinity";
		public const string PlayerNo = "PlayerNo";
		/// <summary>
		/// PlayerLevel, the three Awards keys, HelpTips and HitBingoCard hold digit strings written
		/// with SetString. The other keys hold ints, floats or strings, matching how their loaders
		/// read them.
		/// </summary>
		public const string PlayerLevel = "PlayerLevel";
		public const string GameLevel = "GameLevel";
		public const string GamePoint = "GamePoint";
		public const string FortLevel = "FortLevel";
		public const string FortPoint = "FortPoint";
		public const string AwardsAllDestroy = "AwardsAllDestroy";
		public const string AwardsNoDamage = "AwardsNoDamage";
		public const string AwardsAllRescue = "AwardsAllRescue";
		public const string HelpTips = "HelpTips";
		public const string BingoBullet = "BingoBullet";
		public const string BingoCard = "BingoCard";
		public const string HitBingoCard = "HitBingoCard";
		public const string NeedPowerCount = "NeedPowerCount";
		public const string ReviewCount = "ReviewCount";
		public const string ReviewOn = "ReviewOn";
		public const string WatchAdsCount = "WatchAdsCount";
		public const string AdmobCount = "AdmobCount";
		public const string OneEyeLotCount = "OneEyeLotCount";
		public const string EnemyHeroCount = "EnemyHeroCount";
		public const string BestScore = "BestScore";
		public const string BestRound = "BestRound";
		public const string BestHero = "BestHero";
		public const string UpdateRanking = "UpdateRanking";
		public const string UserKey = "UserKey";
		public const string UserName = "UserName";
	}
}
