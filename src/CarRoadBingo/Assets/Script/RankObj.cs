/*
 * Fills one ranking row from a RankingTable entry: rank, score, round, name, and a hero picture
 * loaded from Resources by the name GetCharacterInfo gives for the character number.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RankObj : MonoBehaviour {

	public TextMeshProUGUI	m_RankText;
	public TextMeshProUGUI	m_ScoreText;
	public TextMeshProUGUI	m_RoundText;
	public RawImage			m_HeroImage;
	public TextMeshProUGUI	m_NameText;

	private Color32			myRankColor = new Color32 (236, 114, 21, 255);

	private void SetRankScore (RankingTable _rankingTable) {
		// Only the local user's row is recolored orange; other rows keep the colors they already
		// had.
		if (ApplicationController.userKey == _rankingTable.userkey) {
			m_RankText.color = myRankColor;
			m_ScoreText.color = myRankColor;
			m_RoundText.color = myRankColor;
			m_NameText.color = myRankColor;
		}
		
		m_RankText.text = _rankingTable.rank.ToString ();
		m_ScoreText.text = _rankingTable.score.ToString ();
		m_RoundText.text = _rankingTable.round.ToString ();
		GetCharacterInfo getCharacterInfoScript = new GetCharacterInfo ();
		string textureName = getCharacterInfoScript.CharacterTexture (_rankingTable.charaNo);
		m_HeroImage.texture = Resources.Load (textureName) as Texture;
		m_NameText.text = _rankingTable.username;
		
	}

	/// <summary>
	/// Replaces only the shown name with the local user name, leaving rank, score and round as they
	/// are.
	/// </summary>
	private void ChangeRankName () {
		m_NameText.text = ApplicationController.userName;
	}

}
