// ビンゴのマス情報（BingoBoard → BingoSquare）
public class BingoInfo {
	public int bingoNo;		// マスの数字
	public int hitStatus;	// 1 = ヒット済み

	/// <summary>
	/// Stores the number and hit status as given, with no range check.
	/// </summary>
	public BingoInfo (int _bingoNo, int _hitStatus) {
		bingoNo = _bingoNo;
		hitStatus = _hitStatus;
	}
}
