/*
 * Plain holder for the three colours of one award display: background, circle and mark.
 */
using UnityEngine;

// アワード表示の色（GetAwardsInfo.GetColor が設定する）
public class AwardsColor
{
	public Color32 bgColor;
	public Color32 circleColor;
	public Color32 markColor;
}
