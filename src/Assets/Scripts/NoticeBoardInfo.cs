/*
 * A plain holder for three integers, type, level and end, whose parameterless constructor sets all
 * of them to 0.
 */
using UnityEngine;

public class NoticeBoardInfo {
	public int type;
	public int level;
	public int end;

	public NoticeBoardInfo (int _type, int _level, int _end) {
		type  = _type;
		level = _level;
		end   = _end;
	}

	public NoticeBoardInfo () {
		type = 0;
		level = 0;
		end = 0;
	}
}
