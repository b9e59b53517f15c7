// ヒーロー番号（ApplicationController.selectPlayerNo、0..9）からヒーローの画像名と名前を取得する
// 番号はゲームレベルで開放される順（SelectGamePlayCharacter の player1Prefab..player10Prefab と同じ順、3 = 弓矢兵）
public class GetCharacterInfo
{
	// Resources 内の画像名
	private static readonly string[] textureNames = {
		"spearman", "samurai", "gunman", "archer", "ninja",
		"rifleman", "mage", "boomerang", "robo", "bomberman"
	};
	/// <summary>
	/// All five tables must keep one order and length. Index checks only against textureNames, so a
	/// shorter table would throw for the highest numbers.
	/// </summary>
	private static readonly string[] names = {
		"SPEARMAN", "SAMURAI", "GUNMAN", "ARCHER", "NINJA",
		"RIFLEMAN", "MAGE", "BOOMERANG MAN", "ROBO", "BOMBERMAN"
	};
	private static readonly string[] namesZhcn = {
		"枪兵", "武士", "枪手", "弓箭手", "忍者",
		"步枪兵", "魔法师", "回旋镖手", "机器人", "炸弹人"
	};
	private static readonly string[] namesZhtw = {
		"槍兵", "武士", "槍手", "弓箭手", "忍者",
		"步槍兵", "魔法師", "迴旋鏢手", "機器人", "炸彈人"
	};
	private static readonly string[] namesKo = {
		"창병", "사무라이", "건맨", "궁수", "닌자",
		"소총병", "마법사", "부메랑맨", "로봇", "폭탄맨"
	};

	/// <summary>
	/// Each accessor passes the number through Index first, so no accessor throws on a bad number.
	/// </summary>
	public string CharacterTexture(int _playerNo)
	{
		return textureNames[Index(_playerNo)];
	}

	public string CharacterName(int _playerNo)
	{
		return names[Index(_playerNo)];
	}

	public string CharacterNameZhcn(int _playerNo)
	{
		return namesZhcn[Index(_playerNo)];
	}

	public string CharacterNameZhtw(int _playerNo)
	{
		return namesZhtw[Index(_playerNo)];
	}

	public string CharacterNameKo(int _playerNo)
	{
		return namesKo[Index(_playerNo)];
	}

	// 範囲外（サーバーの不正なデータなど）は最初のヒーロー
	private int Index(int _playerNo)
	{
		// Any number outside 0..9, such as -1 or 10, falls back to hero 0.
		if (_playerNo < 0 || _playerNo >= textureNames.Length) {
			return 0;
		}
		return _playerNo;
	}
}
