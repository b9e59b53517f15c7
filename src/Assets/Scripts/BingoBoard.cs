/*
 * Runs a 3x3 bingo panel in which each shot spends a bullet, draws one number not yet hit, and
 * marks the square holding it. The card choice, hits, bullets and coins live in
 * ApplicationController statics and are saved to PlayerPrefs, so a reopened board resumes where it
 * left off. OnEnable builds the squares from the chosen card, builds the draw pool, resets the
 * round and slides the board in through chained iTween callbacks. While the draw is open, Update
 * moves m_LotCounter every frame. OnShotButton plays the bang tweens, and EndScaleDownBang starts
 * the zombie frames, whose end calls LotProc to fix the drawn number. SetZombieImageFinish then
 * scores lines, pays coins or readies a reload, and a rewarded ad can add a bullet when none are
 * left.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.Collections;
using PathologicalGames;
using TMPro;


public class BingoBoard : MonoBehaviour
{
	/// <summary>
	/// Slides between local x 800 (off to the right) and 0. The squares are parented under it, so
	/// they move with it.
	/// </summary>
	public GameObject m_BoardObj;
	public GameObject m_CloseButtonObj;
	public GameObject m_BingoSquarePrefab;
	public GameObject m_ShotButtonObj;
	public GameObject m_ReloadButtonObj;
	public GameObject m_AdsButtonObj;

	public GameObject m_BingoTextObj;
	public GameObject m_NoBingoTextObj;
	public Image m_ZombieImage;
	public Sprite m_BingoZombie1Sprite;
	public Sprite m_BingoZombie2Sprite;
	public Sprite m_BingoZombie3Sprite;
	public Sprite m_BingoZombie4Sprite;
	public Sprite m_BingoZombie5Sprite;
	public GameObject m_BangImageObj;
    public GameObject m_BangTextObj;
    public TextMeshProUGUI m_HitBingoNoText;

	/// <summary>
	/// True while the zombie frames after a shot are running; Update advances them and calls
	/// LotProc after the last frame.
	/// </summary>
	private bool m_OnZombieAnim;
	private float m_Timer;
	private int m_AnimFrameCount;

	/// <summary>
	/// Nine fixed cards, each a row-major 3x3 layout holding the numbers 1 to 9 exactly once. Index
	/// i is square i, so any number sits on only one square, which lets LotProc stop at its first
	/// match.
	/// </summary>
	private int[] m_BingoCardPattern1 = {2,5,7,
										 8,3,1,
										 9,4,6};
	private int[] m_BingoCardPattern2 = {7,2,9,
										 1,5,3,
										 4,6,8};
	private int[] m_BingoCardPattern3 = {9,8,2,
										 5,6,4,
										 3,1,7};
	private int[] m_BingoCardPattern4 = {1,8,5,
										 2,4,6,
										 7,3,9};
	private int[] m_BingoCardPattern5 = {5,9,7,
										 4,1,2,
										 6,8,3};
	private int[] m_BingoCardPattern6 = {3,1,4,
										 6,2,8,
										 7,9,5};
	private int[] m_BingoCardPattern7 = {9,3,6,
										 8,5,4,
										 2,7,1};
	private int[] m_BingoCardPattern8 = {8,6,1,
										 3,9,5,
										 7,2,4};
	private int[] m_BingoCardPattern9 = {6,4,3,
										 9,7,1,
										 5,8,2};

	// Bingo Board
	private int[] m_BingoCardTable;
	/// <summary>
	/// Numbers of the squares not yet hit, in square order. A draw picks one entry, so a number
	/// already hit cannot be drawn again on the same card.
	/// </summary>
	private int[] m_LotTable;
	/// <summary>
	/// Always nine squares, created by DispBingoCard and destroyed by OnReloadButton before the
	/// next rebuild.
	/// </summary>
	private GameObject[] m_BingoSquareObj = new GameObject[9];
	/// <summary>
	/// While true, Update moves m_LotCounter by one every frame, so the frame on which the shot
	/// animation ends decides the drawn number.
	/// </summary>
	private bool m_OnLot;
	private int m_LotCounter;

	/// <summary>
	/// Lines found by CheckBingo since the last StartInitProc; a count of two or more gives the
	/// 30000 payout and shows m_MiracleObj.
	/// </summary>
	private int m_BingoCount;

	private bool m_OnNewBingoBoard;

	public TextMeshProUGUI m_BingoBulletText;

	public GameObject m_ResultObj;
	public GameObject m_ResultCoinImageObj;
	public TextMeshProUGUI m_ResultCoinText;
	public GameObject m_ResultNoBingoObj;
	public GameObject m_MiracleObj;

	// Audio
	public AudioSource m_AudioSource;
	public AudioClip m_ShotSound;
	public AudioClip m_ReloadSound;

	/// <summary>
	/// When set, Update calls DispAdsButton every frame until an ad becomes ready.
	/// </summary>
	private bool m_OnDispAdsButton;

	// Effect
	private Vector3 Const_Eff0 = new Vector3(-4.81f, 23.55f, 0f);
	/// <summary>
	/// Const_Eff0 to Const_Eff8 are world positions over the nine squares, row-major like
	/// hitBingoCard: rows at y 23.55, 20.35 and 17.15, and columns at x -4.81, -2.40 and 0.08.
	/// </summary>
	private Vector3 Const_Eff1 = new Vector3(-2.40f, 23.55f, 0f);
	private Vector3 Const_Eff2 = new Vector3( 0.08f, 23.55f, 0f);
	
	private Vector3 Const_Eff3 = new Vector3(-4.81f, 20.35f, 0f);
	private Vector3 Const_Eff4 = new Vector3(-2.40f, 20.35f, 0f);
	private Vector3 Const_Eff5 = new Vector3( 0.08f, 20.35f, 0f);
	
	private Vector3 Const_Eff6 = new Vector3(-4.81f, 17.15f, 0f);
	private Vector3 Const_Eff7 = new Vector3(-2.40f, 17.15f, 0f);
	private Vector3 Const_Eff8 = new Vector3( 0.08f, 17.15f, 0f);


	// Start
	void OnEnable()
    {
		// Starts off-screen at x 800. The tween overshoots to -20 and then settles at 0.
		m_BoardObj.transform.localPosition = new Vector3(800f, 0f, 0f);

		// Kept hidden until StartMoveBackComplete, so closing cannot begin during the slide.
		m_CloseButtonObj.SetActive(false);

        // 0 means no card has been chosen yet. Any other value reuses the saved card and its saved
        // hits.
        if(ApplicationController.bingoCard == 0){
        	SetBingoCard();
        }
		// Must run before CreateLotTable, which reads the m_BingoCardTable that DispBingoCard
		// sets.
		DispBingoCard();

		CreateLotTable();
		// Runs after CreateLotTable because it ends by opening the draw, and Update then indexes
		// m_LotTable.
		StartInitProc();

		iTween.MoveTo(m_BoardObj, iTween.Hash("position", new Vector3(-20f, 0f, 0f), "time", 0.2f, "easeType", iTween.EaseType.linear, "isLocal", true, "oncomplete", "StartMoveComplete", "oncompletetarget", gameObject));
    }

    // Start Complete Action
    void StartMoveComplete()
    {
    	iTween.MoveTo(m_BoardObj, iTween.Hash("position", new Vector3(0f, 0f, 0f), "time", 0.1f, "easeType", iTween.EaseType.linear, "isLocal", true, "oncomplete", "StartMoveBackComplete", "oncompletetarget", gameObject));
    }

    // Start Move Back Complete Action
    void StartMoveBackComplete()
    {
    	m_CloseButtonObj.SetActive(true);
    }

    // Set BingoCard
    void SetBingoCard()
    {
    	// The integer overload excludes the upper bound, so the card is 1 to 9 and never the
    	// "unchosen" 0.
    	int rnd = Random.Range(1,10);
    	ApplicationController.bingoCard = rnd;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.BingoCard, ApplicationController.bingoCard);
		PlayerPrefs.Save();
    }

    // Set BingoCard Table
    void SetBingoCardTable()
    {
    	// The default case covers card 9 and any other stored value.
    	switch (ApplicationController.bingoCard) {
    		case 1: m_BingoCardTable = m_BingoCardPattern1; break;
    		case 2: m_BingoCardTable = m_BingoCardPattern2; break;
    		case 3: m_BingoCardTable = m_BingoCardPattern3; break;
    		case 4: m_BingoCardTable = m_BingoCardPattern4; break;
    		case 5: m_BingoCardTable = m_BingoCardPattern5; break;
    		case 6: m_BingoCardTable = m_BingoCardPattern6; break;
    		case 7: m_BingoCardTable = m_BingoCardPattern7; break;
    		case 8: m_BingoCardTable = m_BingoCardPattern8; break;
    		default: m_BingoCardTable = m_BingoCardPattern9; break;
    	}
    }

    // Init Proc
    void StartInitProc()
    {
    	m_OnLot = false;
    	m_OnZombieAnim = false;

    	m_BangImageObj.SetActive(false);
    	m_BangTextObj.SetActive(false);

    	m_MiracleObj.SetActive(false);

    	// A remaining bullet offers a shot; with none left, an ad is offered instead.
    	if(ApplicationController.bingoBullet > 0){
    		m_ShotButtonObj.SetActive(true);
    		m_AdsButtonObj.SetActive(false);
    	}else{
    		m_ShotButtonObj.SetActive(false);
    		DispAdsButton();
    	}
    	m_ReloadButtonObj.SetActive(false);

		m_HitBingoNoText.text = string.Empty;
		m_ZombieImage.sprite = m_BingoZombie1Sprite;
		m_BingoBulletText.text = ApplicationController.bingoBullet.ToString();

		// Parks both result texts at x 1000, off the panel; a result slides one of them to x 0.
		m_BingoTextObj.transform.localPosition = new Vector3(1000f, -127f, 0f);
		m_NoBingoTextObj.transform.localPosition = new Vector3(1000f, -127f, 0f);

		m_ResultObj.SetActive(false);
		m_ResultNoBingoObj.SetActive(false);

		// Must be reset each round because CheckBingo only ever adds to it.
		m_BingoCount = 0;
		m_LotCounter = 0;
		m_OnLot = true;
    }

    // DispAdsButton
    void DispAdsButton()
    {
    	// Once the button is showing, there is nothing left to check.
    	if(m_AdsButtonObj.activeSelf){
    		return;
    	}

		// When no ad is ready, the flag makes Update retry every frame; clearing it after the
		// button is shown stops that polling.
		if (Advertisement.isInitialized) {
			if (Advertisement.IsReady("rewardedVideo")) {
				m_OnDispAdsButton = false;
				m_AdsButtonObj.SetActive(true);
			} else {
				m_OnDispAdsButton = true;
			}
		} else {
			m_OnDispAdsButton = true;
		}
    }

    // Disp BingoCard
    void DispBingoCard()
    {
    	SetBingoCardTable();

	    Vector3 pos = new Vector3(-210f, 240f, 0f);

	    for(int i=0; i<m_BingoCardTable.Length; i++){
	    	m_BingoSquareObj[i] = Instantiate(m_BingoSquarePrefab, pos, Quaternion.identity) as GameObject;
			m_BingoSquareObj[i].transform.SetParent(m_BoardObj.transform, false);

			// Passes both the square's number and its saved hit flag, so a resumed card shows its
			// earlier hits.
			BingoInfo bingoInfo = new BingoInfo(m_BingoCardTable[i], ApplicationController.hitBingoCard[i]);
			m_BingoSquareObj[i].SendMessage("SetBingoNo", bingoInfo);

			// 座標更新
			if(pos.x < -20f){
				pos.x = pos.x + 106f;
			}else{
				pos.x = -210f;
				pos.y = pos.y - 106f;
			}
		}
    }

    // Create LotTable
    void CreateLotTable()
    {
    	// Counts the unhit squares. For example, hits 1,0,0,1,0,0,0,0,0 give a table of 7 numbers
    	// taken from squares 1, 2 and 4 to 8.
    	int inspectCount = 0;
    	for(int i=0; i<ApplicationController.hitBingoCard.Length; i++){
    		if(ApplicationController.hitBingoCard[i] == 0){
    			inspectCount++;
    		}
    	}

    	m_LotTable = new int[inspectCount];
    	int idx = 0;
    	for(int i=0; i<ApplicationController.hitBingoCard.Length; i++){
    		if(ApplicationController.hitBingoCard[i] == 0){
				m_LotTable[idx] = m_BingoCardTable[i];
				// Stops once the last slot is filled, so idx never passes the end of the table.
				if(idx >= m_LotTable.Length-1){
					break;
				}else{
					idx++;
				}
    		}
    	}
    }
    
    // Update
    void Update()
    {
    	if(m_OnDispAdsButton){
    		DispAdsButton();
    	}

    	if(m_OnLot){
    		// Wraps around the table. With 7 entries the counter runs 0 to 6 and then back to 0,
    		// one step per frame.
    		if(m_LotCounter < m_LotTable.Length-1){
    			m_LotCounter++;
    		}else{
    			m_LotCounter = 0;
    		}
    	}

		if(m_OnZombieAnim){
			m_Timer += Time.deltaTime;

			// Each frame lasts 0.08 s. Trace from EndScaleDownBang: frame 2 shows on the first
			// Update, then frames 3, 4 and 5 at 0.08 s steps; after one more 0.08 s, LotProc runs.
			if(m_Timer >= 0.08f){
				if(m_AnimFrameCount < 5){
					m_AnimFrameCount++;
					SetZombieAnimImage();
					m_Timer = 0f;
				}else{
					m_OnZombieAnim = false;
					LotProc();
				}
			}
		}
    }

    // Bang後のzombieアニメ画像設定
    void SetZombieAnimImage()
    {
    	// Frame 1, and any value outside 2 to 5, shows the first sprite.
    	switch (m_AnimFrameCount) {
    		case 2: m_ZombieImage.sprite = m_BingoZombie2Sprite; break;
    		case 3: m_ZombieImage.sprite = m_BingoZombie3Sprite; break;
    		case 4: m_ZombieImage.sprite = m_BingoZombie4Sprite; break;
    		case 5: m_ZombieImage.sprite = m_BingoZombie5Sprite; break;
    		default: m_ZombieImage.sprite = m_BingoZombie1Sprite; break;
    	}
    }

    // 抽選処理
    void LotProc()
    {
    	// Closes the draw, so m_LotCounter stops moving and the number read below is final.
    	m_OnLot = false;

    	m_HitBingoNoText.text = m_LotTable[m_LotCounter].ToString();

    	for(int i=0; i<m_BingoCardTable.Length; i++){
    		// Each number occurs once on a card, so the loop stops after the first match.
    		if(m_BingoCardTable[i] == m_LotTable[m_LotCounter]){
    			ApplicationController.hitBingoCard[i] = 1;

				// Saves the hits as a nine-character 0/1 string in square order; for example, hits
				// on squares 0 and 4 give "100010000".
				string hit = ApplicationController.hitBingoCard[0].ToString();
    			for(int k=1; k<ApplicationController.hitBingoCard.Length; k++){
    				hit += ApplicationController.hitBingoCard[k].ToString();
    			}
    			PlayerPrefs.SetString(Const.PlayerPrefsKey.HitBingoCard, hit);
    			PlayerPrefs.Save();

    			break;
    		}
    	}

    	// Sends the drawn number to all nine squares, not only the one that matched.
    	for(int i=0; i<m_BingoSquareObj.Length; i++){
    		m_BingoSquareObj[i].SendMessage("HitBingoNo", m_LotTable[m_LotCounter]);
    	}
    }

    // Bang Zombie Image Anim Finish
    public void SetZombieImageFinish()
    {
    	// CheckBingo also spawns the line effects and adds to m_BingoCount.
    	bool isHit = CheckBingo();

		if(isHit){
			StartCoroutine("BingoProc");
		}else{
			int hitCount = CountHitBingoCard();
			// Five hits without a line end the card: DispReloadButton(true) picks a new card and
			// clears the hits. With fewer hits the same card is kept, and the next draw comes from
			// its remaining numbers.
			if(hitCount >= 5){
				m_ResultNoBingoObj.SetActive(true);

				iTween.MoveTo(m_NoBingoTextObj, iTween.Hash("position", new Vector3(0f, -127f, 0f), "time", 0.3f, "easeType", iTween.EaseType.linear, "isLocal", true));

				DispReloadButton(true);
			}else{
				DispReloadButton(false);
			}
		}
    }

    // Count HitBingoCard
    int CountHitBingoCard()
    {
    	int hitCount = 0;
    	for(int i=0; i<ApplicationController.hitBingoCard.Length; i++){
    		if(ApplicationController.hitBingoCard[i] == 1){
    			hitCount++;
    		}
    	}
    	return hitCount;
    }

    // BingoProc
    IEnumerator BingoProc()
    {
    	// Waits 0.6 s before the BINGO text slides in.
    	yield return new WaitForSeconds(0.6f);
    	iTween.MoveTo(m_BingoTextObj, iTween.Hash("position", new Vector3(0f, -127f, 0f), "time", 0.3f, "easeType", iTween.EaseType.linear, "isLocal", true, "oncomplete", "BingoTextMoveComplete", "oncompletetarget", this.gameObject));
    }

    // Bingo Text Move Complete Action
    void BingoTextMoveComplete()
    {
    	Debug.Log("BINGO!!!");

    	DispResult();

    	// Two lines share at most one square, so two lines need at least five hits; this case can
    	// only occur at five hits.
    	if(m_BingoCount >= 2){
    		m_MiracleObj.SetActive(true);
    	}

	    // Spawns confetti from the left and from the right, mirrored by a 180-degree z rotation.
	    Transform test = PoolManager.Pools["Effect"].prefabs["EFF_FunConfettiBurstLRFast"];
	    PoolManager.Pools["Effect"].Spawn(
	    						test,
	    						new Vector3(-8f, 17f, 1f),
	    						Quaternion.Euler(-90f, 0f, 0f)
	    			);

	    Transform test2 = PoolManager.Pools["Effect"].prefabs["EFF_FunConfettiBurstRLFast"];
	    PoolManager.Pools["Effect"].Spawn(
	    						test2,
	    						new Vector3(8f, 17f, 1f),
	    						Quaternion.Euler(-90f, 0f, 180f)
	    			);
    	
    	// Every bingo ends the card, so the next reload starts a new one.
    	DispReloadButton(true);
    }

    // DispResult
    void DispResult()
    {
    	m_ResultObj.SetActive(true);

    	// Payout by hits: 3 hits pay 10000, 4 pay 3000, and 5 pay 30000 with two or more lines or
    	// 1000 with one. Any other count pays 0. The coin image's x offset is set per amount.
    	int hitCount = CountHitBingoCard();

    	int resultCoin = 0;
    	if(hitCount == 3){
    		resultCoin = 10000;
			m_ResultCoinImageObj.transform.localPosition = new Vector3(-7f, -3f, 0f);
    	}else if(hitCount == 4){
    		resultCoin = 3000;
			m_ResultCoinImageObj.transform.localPosition = new Vector3(22f, -3f, 0f);
    	}else if(hitCount == 5){
    		if(m_BingoCount >= 2){
    			resultCoin = 30000;
				m_ResultCoinImageObj.transform.localPosition = new Vector3(-14f, -3f, 0f);
    		}else{
    			resultCoin = 1000;
				m_ResultCoinImageObj.transform.localPosition = new Vector3(32f, -3f, 0f);
    		}
    	}

    	m_ResultCoinText.text = resultCoin.ToString();

    	// Adds the payout to the global coin total and saves it straight away.
    	ApplicationController.coinCount += resultCoin;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.CoinCount, ApplicationController.coinCount);
		PlayerPrefs.Save();

    	// Refreshes the top coin display; the ResultBoard is told only if one exists.
    	GameObject GC = GameObject.FindWithTag("GameController");
    	GC.SendMessage("DispCoinTop", ApplicationController.coinCount);

    	GameObject RB = GameObject.FindWithTag("ResultBoard");
    	if(RB != null){
    		RB.SendMessage("DispTotalCoin");
    	}
    }

    // Disp ReloadButton
    void DispReloadButton(bool _onNew)
    {
    	m_OnNewBingoBoard = _onNew;
    	// Replaces the card and clears the hits at once. The old squares stay on screen until
    	// OnReloadButton rebuilds them.
    	if(m_OnNewBingoBoard){
    		SetBingoCard();
    		ClearHitBingoCard();
    	}

    	// A reload needs a bullet; without one, the ad button is offered first.
    	if(ApplicationController.bingoBullet > 0){
    		m_ReloadButtonObj.SetActive(true);
    	}else{
    		DispAdsButton();
    	}
    }

    // Shot Button Action
    public void OnShotButton()
    {
    	// Hidden so the shot cannot fire again while the bang and draw are running.
    	m_ShotButtonObj.SetActive(false);

    	PlayClip(m_ShotSound);

    	// The bullet is spent and saved before the number is drawn.
    	ApplicationController.bingoBullet--;
		PlayerPrefs.SetInt(Const.PlayerPrefsKey.BingoBullet, ApplicationController.bingoBullet);
		PlayerPrefs.Save();

    	m_BingoBulletText.text = ApplicationController.bingoBullet.ToString();

    	m_BangImageObj.SetActive(true);
    	// The bang pops from 0.3 to 1.4 and then, in EndScaleUpBang, back to 1.
    	m_BangImageObj.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
    	iTween.ScaleTo(m_BangImageObj, iTween.Hash("scale", new Vector3(1.4f, 1.4f, 1.4f), "time", 0.1f, "easeType", iTween.EaseType.linear, "isLocal", true, "oncompletetarget", gameObject, "oncomplete", "EndScaleUpBang"));
    }

    // End Scale Up Bang
    void EndScaleUpBang()
    {
    	m_BangTextObj.SetActive(true);

    	iTween.ScaleTo(m_BangImageObj, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.1f, "easeType", iTween.EaseType.linear, "isLocal", true, "oncompletetarget", gameObject, "oncomplete", "EndScaleDownBang"));
    }

    // End Scale Down Bang
    void EndScaleDownBang()
    {
    	// 99 is above the 0.08 s threshold, so the first Update advances to frame 2 without
    	// waiting.
    	m_Timer = 99f;
    	m_AnimFrameCount = 1;
    	m_OnZombieAnim = true;
    }

    // Reload Button Action
    public void OnReloadButton()
    {
    	m_ReloadButtonObj.SetActive(false);

    	PlayClip(m_ReloadSound);
    	
    	{	// DispBingoCard は毎回9マス作るので、古いマスは毎回消す
    		for(int i=0; i<m_BingoSquareObj.Length; i++){
    			Destroy(m_BingoSquareObj[i]);
    		}
    	}

		// If the card was not replaced, the same layout is rebuilt with its hits marked, and
		// CreateLotTable leaves out the numbers already hit.
		DispBingoCard();

		CreateLotTable();
		StartInitProc();
    }

    // Adsbutton Action
    public void OnAdsButton()
    {
    	// Hidden straight away, so a second tap cannot request the ad again.
    	m_AdsButtonObj.SetActive(false);

		if (Advertisement.isInitialized) {
			if (Advertisement.IsReady("rewardedVideo")) {
				var options = new ShowOptions { resultCallback = HandleShowResult };
				Advertisement.Show("rewardedVideo", options);
			} else {
				// The ad is not ready, so Update polls until it is and then shows the button
				// again.
				m_OnDispAdsButton = true;
			}
		} else {
			m_OnDispAdsButton = true;
		}
    }

    // Show Result ハンドラ
	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
			case ShowResult.Finished:
				Debug.Log("The ad was successfully shown.");

				// A finished ad rewards exactly one bullet, which is saved at once.
				ApplicationController.bingoBullet++;
				PlayerPrefs.SetInt(Const.PlayerPrefsKey.BingoBullet, ApplicationController.bingoBullet);
				PlayerPrefs.Save();
    			m_BingoBulletText.text = ApplicationController.bingoBullet.ToString();

    			// ResultBoard閉じる
    			if(m_ResultObj.activeSelf){
    				m_ResultObj.SetActive(false);
    			}

				Transform eff = PoolManager.Pools["Effect"].prefabs["FX_GetBingoBullet"];
				PoolManager.Pools["Effect"].Spawn(
										eff,
										new Vector3(1.2f, 2f, 7f),
										Quaternion.identity
							);

				// The bang text stays active from a shot until StartInitProc, so it marks a round
				// that has already fired and is waiting for a reload; otherwise the shot is still
				// available.
				if(m_BangTextObj.activeSelf){
					m_ReloadButtonObj.SetActive(true);
				}else{
					m_ShotButtonObj.SetActive(true);
				}
				break;
			case ShowResult.Skipped:
				Debug.Log("The ad was skipped before reaching the end.");
				// Skipped or failed ads give no reward and return to polling for the button.
				m_OnDispAdsButton = true;
				break;
			case ShowResult.Failed:
				Debug.LogError("The ad failed to be shown.");
				m_OnDispAdsButton = true;
				break;
		}
	}

	// Close Button Action
    public void OnCloseButton()
    {
    	m_CloseButtonObj.SetActive(false);

    	// Tells the title screen to refresh its bullet image before the board leaves.
    	GameObject TC = GameObject.FindWithTag("TitleController");
    	TC.SendMessage("DispBingoBulletImage");

    	// Mirrors the entry: it nudges to -20, then slides out to 800, then CloseMoveComplete
    	// runs.
    	iTween.MoveTo(m_BoardObj, iTween.Hash("position", new Vector3(-20f, 0f, 0f), "time", 0.1f, "easeType", iTween.EaseType.linear, "isLocal", true, "oncomplete", "CloseMoveStartComplete", "oncompletetarget", gameObject));
    }

    // Close Move Start Complete Action
    void CloseMoveStartComplete()
    {
    	iTween.MoveTo(m_BoardObj, iTween.Hash("position", new Vector3(800f, 0f, 0f), "time", 0.2f, "easeType", iTween.EaseType.linear, "isLocal", true, "oncomplete", "CloseMoveComplete", "oncompletetarget", gameObject));
    }

    // Close Move Complete Action
    void CloseMoveComplete()
    {
    	// The PlayBingoBoard object is optional and is notified only when it exists.
    	GameObject PBB = GameObject.FindWithTag("PlayBingoBoard");
    	if(PBB != null){
			PBB.SendMessage("CloseBingoBoard");
    	}

    	GameObject TC = GameObject.FindWithTag("TitleController");
    	TC.SendMessage("SetPanelCollider", true);

		// Removes the whole board. The card and hits remain in ApplicationController and
		// PlayerPrefs.
		Destroy(this.gameObject);
    }

    // CheckBingo
    bool CheckBingo()
    {
    	// 横
    	if(ApplicationController.hitBingoCard[0] == 1 && ApplicationController.hitBingoCard[1] == 1 && ApplicationController.hitBingoCard[2] == 1){
    		// Checks eight lines in turn: rows (0,1,2), (3,4,5), (6,7,8), then the columns, then
    		// both diagonals. Each completed line adds one to m_BingoCount and lights its three
    		// squares through the matching Const_Eff positions.
    		DispBingoEffect(Const_Eff0);
    		DispBingoEffect(Const_Eff1);
    		DispBingoEffect(Const_Eff2);
    		m_BingoCount++;
    	}
    	if(ApplicationController.hitBingoCard[3] == 1 && ApplicationController.hitBingoCard[4] == 1 && ApplicationController.hitBingoCard[5] == 1){
    		DispBingoEffect(Const_Eff3);
    		DispBingoEffect(Const_Eff4);
    		DispBingoEffect(Const_Eff5);
    		m_BingoCount++;
    	}
    	if(ApplicationController.hitBingoCard[6] == 1 && ApplicationController.hitBingoCard[7] == 1 && ApplicationController.hitBingoCard[8] == 1){
    		DispBingoEffect(Const_Eff6);
    		DispBingoEffect(Const_Eff7);
    		DispBingoEffect(Const_Eff8);
    		m_BingoCount++;
    	}

    	// 縦
    	if(ApplicationController.hitBingoCard[0] == 1 && ApplicationController.hitBingoCard[3] == 1 && ApplicationController.hitBingoCard[6] == 1){
    		DispBingoEffect(Const_Eff0);
    		DispBingoEffect(Const_Eff3);
    		DispBingoEffect(Const_Eff6);
    		m_BingoCount++;
    	}
    	if(ApplicationController.hitBingoCard[1] == 1 && ApplicationController.hitBingoCard[4] == 1 && ApplicationController.hitBingoCard[7] == 1){
    		DispBingoEffect(Const_Eff1);
    		DispBingoEffect(Const_Eff4);
    		DispBingoEffect(Const_Eff7);
    		m_BingoCount++;
    	}
    	if(ApplicationController.hitBingoCard[2] == 1 && ApplicationController.hitBingoCard[5] == 1 && ApplicationController.hitBingoCard[8] == 1){
    		DispBingoEffect(Const_Eff2);
    		DispBingoEffect(Const_Eff5);
    		DispBingoEffect(Const_Eff8);
    		m_BingoCount++;
    	}

    	// ななめ
    	if(ApplicationController.hitBingoCard[0] == 1 && ApplicationController.hitBingoCard[4] == 1 && ApplicationController.hitBingoCard[8] == 1){
    		DispBingoEffect(Const_Eff0);
    		DispBingoEffect(Const_Eff4);
    		DispBingoEffect(Const_Eff8);
    		m_BingoCount++;
    	}
    	if(ApplicationController.hitBingoCard[2] == 1 && ApplicationController.hitBingoCard[4] == 1 && ApplicationController.hitBingoCard[6] == 1){
    		DispBingoEffect(Const_Eff2);
    		DispBingoEffect(Const_Eff4);
    		DispBingoEffect(Const_Eff6);
    		m_BingoCount++;
    	}

    	if(m_BingoCount > 0){
    		return true;
    	}

    	return false;
    }

    // DispBingoEffect
    void DispBingoEffect(Vector3 _pos)
    {
	    // Spawns one EFF_BingoLine from the Effect pool, laid flat by the -90 x rotation.
	    Transform test = PoolManager.Pools["Effect"].prefabs["EFF_BingoLine"];
	    PoolManager.Pools["Effect"].Spawn(
	    						test,
	    						_pos,
	    						Quaternion.Euler(-90f, 0f, 0f)
	    			);
    }

    // PlayClip
    void PlayClip(AudioClip _clip)
    {
    	// Replacing the clip and replaying cuts off any sound still playing on this source.
    	m_AudioSource.clip = _clip;
    	m_AudioSource.Play();
    }

    // ClearHitBingoCard
    void ClearHitBingoCard()
    {
		// Clears both the saved hit string and the in-memory flags, so the next card starts with
		// no hits.
		PlayerPrefs.DeleteKey(Const.PlayerPrefsKey.HitBingoCard);

		for(int i=0; i<ApplicationController.hitBingoCard.Length; i++){
    		ApplicationController.hitBingoCard[i] = 0;
		}
    }
}
