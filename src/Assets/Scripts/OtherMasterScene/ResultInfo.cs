/// <summary>
/// Holds the result of one run and is filled once through its constructor; ResultCoin reads coin,
/// ResultFortLevel reads rescueMan and ResultGameLevel reads score.
/// </summary>
public class ResultInfo
{
		public int score;
		public int round;
		public int coin;
		public int rescueMan;
		public int bingoBulletAtStart;
		public int awardsAllDestroy; 
		public int awardsNoDamage; 
		public int awardsAllRescue;
		public bool onClear;

		/// <summary>
		/// Arguments are copied in order into the fields of the same name, with no range or sign
		/// checks.
		/// </summary>
		public ResultInfo (int _score, int _round, int _coin, int _rescueMan, int _bingoBulletAtStart, int _awardsAllDestroy, int _awardsNoDamage, int _awardsAllRescue, bool _onClear)
		{
				score = _score;
				round = _round;
				coin = _coin;
				rescueMan = _rescueMan;
				bingoBulletAtStart = _bingoBulletAtStart;
				awardsAllDestroy = _awardsAllDestroy; 
				awardsNoDamage = _awardsNoDamage;
				awardsAllRescue = _awardsAllRescue;
				onClear = _onClear;
		}
}
