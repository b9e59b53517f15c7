/*
 * Shows the end-of-run result for the infinite mode. It pops the board in with a scale animation,
 * fills a score slider against markers for the player's best and the top score, and saves a new
 * best score. It then ends with a first-best label, or with a sliding new-record banner and
 * confetti. DispInfiniteResult is the entry point and relies on OnEnable having reset the board to
 * zero scale. The flags and slider target it computes are read by Update once the pop-in chain
 * ends. Each animation step is chained through iTween oncomplete callbacks that name methods on
 * this object, so those method names must stay in sync with the strings.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using PathologicalGames;

public class InfiniteResultBoard : MonoBehaviour {
	public TextMeshProUGUI	m_ScoreText;
	public TextMeshProUGUI  m_BestScoreText;
	public Slider  			m_Slider;
	public Slider  			m_BestScoreSlider;
	public Slider  			m_TopScoreSlider;
	public RawImage			m_HandleImage;
	public RawImage			m_BestHeroImage;
	public RawImage			m_TopHeroImage;
	public GameObject		m_BestHeroObj;
	public GameObject 		m_TopHeroObj;
	public GameObject		m_NewRecordObj;
	public GameObject		m_FirstPlayBestTextObj;
	public GameObject		m_FirstPlayBestTextLocalObj;
	public Text				m_FirstPlayBestLocalText;
	public GameObject		m_CloseButtonObj;
	/// <summary>
	/// Gates the slider fill in Update; it becomes true only after the pop-in animation has
	/// settled.
	/// </summary>
	private bool			m_OnMoveSlider;
	/// <summary>
	/// Set by DispBestScore when this score strictly beats an existing best; it makes Update slide
	/// in the new-record banner.
	/// </summary>
	private bool			m_OnNewRecord;
	/// <summary>
	/// True when the stored best score was 0 at result time, treated as a first run; it changes
	/// both the slider layout and the ending Update shows.
	/// </summary>
	private bool			m_OnFirstBest;
	/// <summary>
	/// Fraction from 0 to 1 the main slider reaches after the one-second fill, computed by
	/// SetSlider.
	/// </summary>
	private float			m_ScoreSliderEndValue;
	/// <summary>
	/// Seconds elapsed since the slider fill began; reset in StartScaleDownComplete.
	/// </summary>
	private float			m_Timer;
	public GameObject		m_TopTextObj;
	public GameObject		m_BestTextObj;
	public GameObject		m_TopTextLocalObj;
	public GameObject		m_BestTextLocalObj;
	public GameObject		m_NewRecordTextObj;
	public GameObject		m_NewRecordTextLocalObj;

	/// <summary>
	/// Puts the board back into its hidden starting state each time it is enabled: empty slider,
	/// record and first-best labels off, and zero scale so DispInfiniteResult can grow it. Then it
	/// chooses labels by language. Simplified Chinese, traditional Chinese and Korean use the local
	/// Text objects with strings set here, and every other language shows the default label
	/// objects.
	/// </summary>
	private void OnEnable() {
		m_Slider.value = 0.0f;
		m_FirstPlayBestTextObj.SetActive(false);
		m_FirstPlayBestTextLocalObj.SetActive(false);
		m_NewRecordObj.SetActive(false);
		m_HandleImage.texture = GetHeroImage(ApplicationController.selectPlayerNo);
		gameObject.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);
		m_CloseButtonObj.SetActive(false);
		m_TopTextObj.SetActive(false);
		m_BestTextObj.SetActive(false);
		m_TopTextLocalObj.SetActive(false);
		m_BestTextLocalObj.SetActive(false);
		m_NewRecordTextObj.SetActive(false);
		m_NewRecordTextLocalObj.SetActive(false);
		if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
			m_TopTextLocalObj.SetActive(true);
			m_BestTextLocalObj.SetActive(true);
			Text topText = m_TopTextLocalObj.GetComponent<Text>();
			Text bestText = m_BestTextLocalObj.GetComponent<Text>();
			topText.text = "最高分";
			bestText.text = "最佳";
			m_NewRecordTextLocalObj.SetActive(true);
			Text newRecordText = m_NewRecordTextLocalObj.GetComponent<Text>();
			newRecordText.text = "新纪录";
		} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
			m_TopTextLocalObj.SetActive(true);
			m_BestTextLocalObj.SetActive(true);
			Text topText = m_TopTextLocalObj.GetComponent<Text>();
			Text bestText = m_BestTextLocalObj.GetComponent<Text>();
			topText.text = "最高分";
			bestText.text = "最佳";
			m_NewRecordTextLocalObj.SetActive(true);
			Text newRecordText = m_NewRecordTextLocalObj.GetComponent<Text>();
			newRecordText.text = "新紀錄";
		} else if (ApplicationController.language == Const.Language.KOREAN) {
			m_TopTextLocalObj.SetActive(true);
			m_BestTextLocalObj.SetActive(true);
			Text topText = m_TopTextLocalObj.GetComponent<Text>();
			Text bestText = m_BestTextLocalObj.GetComponent<Text>();
			topText.text = "최고 점수";
			bestText.text = "베스트";
			m_NewRecordTextLocalObj.SetActive(true);
			Text newRecordText = m_NewRecordTextLocalObj.GetComponent<Text>();
			newRecordText.text = "새로운 기록";
		} else {
			m_TopTextObj.SetActive(true);
			m_BestTextObj.SetActive(true);
			m_NewRecordTextObj.SetActive(true);
		}
	}

	/// <summary>
	/// Resolves the hero number to a resource name through GetCharacterInfo and loads it from
	/// Resources; the as-cast gives null if the loaded asset is missing or is not a Texture2D.
	/// </summary>
	private Texture2D GetHeroImage(int _heroNo) {
		GetCharacterInfo getCharacterInfo = new GetCharacterInfo();
		string imageName = getCharacterInfo.CharacterTexture(_heroNo);
		return Resources.Load(imageName) as Texture2D;
	}

	/// <summary>
	/// Order matters here. m_OnFirstBest must be set before SetSlider and DispBestScore read it.
	/// SetSlider must also run before DispBestScore can overwrite ApplicationController.bestScore,
	/// so that the best marker shows the previous best rather than this score.
	/// </summary>
	public void DispInfiniteResult(ResultInfo _resultInfo) {
		if (ApplicationController.bestScore == 0) {
			m_OnFirstBest = true;
		}
		SetSlider(_resultInfo.score);
		m_ScoreText.text = _resultInfo.score.ToString();
		DispBestScore(_resultInfo);
		// Overshoots to 1.1 scale in 0.2 s; StartScaleUpComplete then settles it back to 1.0.
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.1f, 1.1f, 1.1f),
												"time", 0.2f,
												"easeType", iTween.EaseType.easeOutSine,
												"isLocal", true,
												"oncomplete", "StartScaleUpComplete",
												"oncompletetarget", gameObject));
	}

	private void StartScaleUpComplete() {
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f),
												"time", 0.1f,
												"easeType", iTween.EaseType.easeOutSine,
												"isLocal", true,
												"oncomplete", "StartScaleDownComplete",
												"oncompletetarget", gameObject));
	}
	
	/// <summary>
	/// After the board settles, every object tagged Enemy is destroyed, and only then does the
	/// slider fill start and the close button appear.
	/// </summary>
	private void StartScaleDownComplete() {
		GameObject[] enemyArray = GameObject.FindGameObjectsWithTag("Enemy");
		for (int i = 0; i < enemyArray.Length; i++) {
			Destroy(enemyArray[i]);
		}

		m_Timer = 0.0f;
		m_OnMoveSlider = true;
		m_CloseButtonObj.SetActive(true);
	}

	/// <summary>
	/// On a first run the score is always saved, even when it is 0. Otherwise it is saved only when
	/// strictly greater than the best, so a tie is not a new record. The text shows the best after
	/// any save.
	/// </summary>
	private void DispBestScore(ResultInfo _resultInfo) {
		if (m_OnFirstBest) {
			SaveBestScore(_resultInfo);
		} else {
			if (ApplicationController.bestScore < _resultInfo.score) {
				m_OnNewRecord = true;
				SaveBestScore(_resultInfo);
			}
		}
		m_BestScoreText.text = ApplicationController.bestScore.ToString();
	}

	/// <summary>
	/// Writes the score, round, selected hero and the ranking-update flag set to UPDATE_ON, each to
	/// ApplicationController and PlayerPrefs, then flushes with PlayerPrefs.Save.
	/// </summary>
	private void SaveBestScore(ResultInfo _resultInfo) {
		ApplicationController.bestScore = _resultInfo.score;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.BestScore, ApplicationController.bestScore);
		ApplicationController.bestRound = _resultInfo.round;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.BestRound, ApplicationController.bestRound);
		ApplicationController.bestHero = ApplicationController.selectPlayerNo;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.BestHero, ApplicationController.bestHero);
		ApplicationController.updateRanking = Const.Ranking.UPDATE_ON;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.UpdateRanking, ApplicationController.updateRanking);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Converts scores to slider fractions by dividing by the largest of this score, the best and
	/// the top score, so the largest bar is full. On a first run only the score bar shows, filled
	/// to 1. Example: top 500, best 300, score 200 gives s = 0.002, score end 0.4, best marker 0.6,
	/// top marker 1.
	/// </summary>
	private void SetSlider(int _score) {
		if (m_OnFirstBest) {
			m_ScoreSliderEndValue = 1.0f;
			m_BestHeroObj.SetActive(false);
			m_TopHeroObj.SetActive(false);
		} else {
			m_BestHeroObj.SetActive(true);
			m_BestHeroImage.texture = GetHeroImage(ApplicationController.bestHero);
			if (ApplicationController.topScore == 0) {
				m_TopHeroObj.SetActive(false);
				SetBestscoreAndScoreSliderValue(_score);
			} else {
				m_TopHeroObj.SetActive(true);
				m_TopHeroImage.texture = GetHeroImage(ApplicationController.topHero);
				// The top score is the scale only when it exceeds both best and this score.
				// Otherwise the larger of best and score is the scale and the top marker falls at
				// or below 1. Example: top 400, best 300, score 600 gives score 1, best 0.5, top
				// about 0.667.
				if (ApplicationController.topScore > ApplicationController.bestScore && ApplicationController.topScore > _score) {
					m_TopScoreSlider.value = 1.0f;
					float s = 1.0f / ApplicationController.topScore;
					m_ScoreSliderEndValue = s * _score;
					m_BestScoreSlider.value = s * ApplicationController.bestScore;
				} else {
					float s = SetBestscoreAndScoreSliderValue(_score);
					m_TopScoreSlider.value = s * ApplicationController.topScore;
				}
			}
		}
	}

	/// <summary>
	/// Returns the scale factor so SetSlider can place the top marker. If best beats the score,
	/// best is full and the score is score/best; for example, best 400 and score 100 give 0.25.
	/// Otherwise, equal included, the score is full and the best marker is best/score.
	/// </summary>
	private float SetBestscoreAndScoreSliderValue(int _score) {
		if (ApplicationController.bestScore > _score) {
			m_BestScoreSlider.value = 1.0f;
			float s = 1.0f / ApplicationController.bestScore;
			m_ScoreSliderEndValue = s * _score;
			return s;
		} else {
			m_ScoreSliderEndValue = 1.0f;
			float s = 1.0f / _score;
			m_BestScoreSlider.value = s * ApplicationController.bestScore;
			return s;
		}
	}

	/// <summary>
	/// During the first second the main slider grows linearly as end value times elapsed time; for
	/// example, end 0.4 at 0.5 s gives 0.2. Once a second has passed, the fill stops and one ending
	/// is chosen. A first run shows the first-best label and confetti. A new record slides in the
	/// banner, whose completion fires confetti. Otherwise nothing more happens.
	/// </summary>
	private void Update() {
		if (m_OnMoveSlider) {
			m_Timer += Time.deltaTime;
			if (m_Timer < 1.0f) {
				m_Slider.value = m_ScoreSliderEndValue * m_Timer;
			} else {
				m_OnMoveSlider = false;
				if (m_OnFirstBest) {
					SetFirstPlayBestText();
					DispEFF();
				} else {
					if (m_OnNewRecord) {
						m_NewRecordObj.SetActive(true);
						// The banner starts at x = 800 and slides to x = 0 at the same height in
						// 0.2 s.
						m_NewRecordObj.transform.localPosition = new Vector3(800.0f, -76.0f, 0.0f);
						iTween.MoveTo(m_NewRecordObj, iTween.Hash("position", new Vector3(0.0f, -76.0f, 0.0f),
																	"time", 0.2f,
																	"easeType", iTween.EaseType.easeOutSine,
																	"isLocal", true,
																	"oncomplete", "MoveNewRecordComplete",
																	"oncompletetarget", gameObject));
					}
				}
			}
		}
	}

	/// <summary>
	/// Spawns two confetti bursts from the "Effect" pool at mirrored x positions of -8 and 8, the
	/// second rotated a further 180 degrees about z; both prefab names must be registered in that
	/// pool.
	/// </summary>
	private void DispEFF() {
		Transform effect = PoolManager.Pools["Effect"].prefabs["EFF_FunConfettiBurstLRFast"];
		PoolManager.Pools["Effect"].Spawn(effect, new Vector3(-8.0f, 17.0f, 1.0f), Quaternion.Euler(-90.0f, 0.0f, 0.0f));
		Transform effect2 = PoolManager.Pools["Effect"].prefabs["EFF_FunConfettiBurstRLFast"];
		PoolManager.Pools["Effect"].Spawn(effect2, new Vector3(8.0f, 17.0f, 1.0f), Quaternion.Euler(-90.0f, 0.0f, 180.0f));
	}

	private void MoveNewRecordComplete() {
		DispEFF();
	}

	/// <summary>
	/// Hides the close button before the animation so it cannot be pressed again mid-close, then
	/// overshoots to 1.1 before CloseScaleUpComplete shrinks the board to zero.
	/// </summary>
	public void OnCloseButton() {
		m_CloseButtonObj.SetActive(false);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.1f, 1.1f, 1.1f),
												"time", 0.1f,
												"easeType", iTween.EaseType.easeOutSine,
												"isLocal", true,
												"oncomplete", "CloseScaleUpComplete",
												"oncompletetarget", gameObject));
	}

	private void CloseScaleUpComplete() {
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.0f, 0.0f, 0.0f),
												"time", 0.1f,
												"easeType", iTween.EaseType.easeOutSine,
												"isLocal", true,
												"oncomplete", "CloseScaleDownComplete",
												"oncompletetarget", gameObject));
	}
	
	/// <summary>
	/// Sends DispResultBoard with false to the object tagged GameController, then destroys this
	/// board; FindWithTag returns null if no such object exists.
	/// </summary>
	private void CloseScaleDownComplete() {
		GameObject.FindWithTag("GameController").SendMessage("DispResultBoard", false);
		Destroy(gameObject);
	}

	/// <summary>
	/// Uses the same language split as OnEnable, showing the first-run best label in the current
	/// language.
	/// </summary>
	private void SetFirstPlayBestText() {
		if (ApplicationController.language == Const.Language.CHINESE_SIMPLIFIED) {
			m_FirstPlayBestTextLocalObj.SetActive(true);
			m_FirstPlayBestLocalText.text = "最佳";
		} else if (ApplicationController.language == Const.Language.CHINESE_TRADITIONAL) {
			m_FirstPlayBestTextLocalObj.SetActive(true);
			m_FirstPlayBestLocalText.text = "最佳";
		} else if (ApplicationController.language == Const.Language.KOREAN) {
			m_FirstPlayBestTextLocalObj.SetActive(true);
			m_FirstPlayBestLocalText.text = "베스트";
		} else {
			m_FirstPlayBestTextObj.SetActive(true);
		}
	}
}
