/*
 * Colors the three award badges of one stage button. It reads each award's state for that stage
 * from the ApplicationController arrays and turns it into background, circle and mark colors
 * through GetAwardsInfo.GetColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectAwards : MonoBehaviour {
	public Image	m_AllDestroyBGImage;
	public Image	m_AllDestroyCircleImage;
	public Image	m_AllDestroyMarkImage;
	public Image	m_NoDamageBGImage;
	public Image	m_NoDamageCircleImage;
	public Image	m_NoDamageMarkImage;
	public Image	m_AllRescueBGImage;
	public Image	m_AllRescueCircleImage;
	public Image	m_AllRescueMarkImage;

	/// <summary>
	/// Stage numbers are 1-based, so stage 1 reads element 0; a stage of 0 or beyond an array's
	/// length throws IndexOutOfRangeException.
	/// </summary>
	public void SetAwards(int _stageLevel) {
		int index = _stageLevel - 1;
		GetAwardsInfo getAwardsInfo = new GetAwardsInfo();
		AwardsColor owardsColor = getAwardsInfo.GetColor(ApplicationController.awardsAllDestroy[index]);
		m_AllDestroyBGImage.color = owardsColor.bgColor;
		m_AllDestroyCircleImage.color = owardsColor.circleColor;
		m_AllDestroyMarkImage.color = owardsColor.markColor;
		owardsColor = getAwardsInfo.GetColor(ApplicationController.awardsNoDamage[index]);
		m_NoDamageBGImage.color = owardsColor.bgColor;
		m_NoDamageCircleImage.color = owardsColor.circleColor;
		m_NoDamageMarkImage.color = owardsColor.markColor;
		owardsColor = getAwardsInfo.GetColor(ApplicationController.awardsAllRescue[index]);
		m_AllRescueBGImage.color = owardsColor.bgColor;
		m_AllRescueCircleImage.color = owardsColor.circleColor;
		m_AllRescueMarkImage.color = owardsColor.markColor;
	}
}
