// The title part of the scene: TitleController and its boards, the stage panel, the hero picker, settings, shop, bingo.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using TouchScript.Gestures;

public static partial class Scene
{
	// the ten hero models of the title, in ApplicationController.selectPlayerNo order (GetCharacterInfo)
	static readonly Type[] selectPlayerTypes = {
		typeof(SelectPlayerSpearman), typeof(SelectPlayerSamurai), typeof(SelectPlayerGunman), typeof(SelectPlayerArcher), typeof(SelectPlayerNinja),
		typeof(SelectPlayerRifleman), typeof(SelectPlayerMage), typeof(SelectPlayerBoomerang), typeof(SelectPlayerRobo), typeof(SelectPlayerBomberman) };

	/// <summary>
	/// Builds the title objects in an order that matters. The IAPController and AudioController
	/// come first because the settings sliders subscribe to audioController. The stage panel, hero
	/// picker and settings are built inactive. TitleController is built last and active, once every
	/// object it points to exists. Load runs this after BuildResult and before BuildPlay.
	/// </summary>
	static void BuildTitle()
	{
		New("IAPController", null, "IAPController", typeof(IAPController));
		// Kept in a static so the slider listeners at 68–69, and the other parts of the scene,
		// reach the same instance.
		audioController = New("AudioController", null, "AudioController", typeof(AudioController)).GetComponent<AudioController>();

		// the full-screen fade, on its own canvas above the game's
		var fadeCanvas = New("FadeCanvas", null, null, typeof(RectTransform));
		var fadeImage = Child<Image>(fadeCanvas.transform, "FadeImage");
		// Starts fully transparent, so the first frame of the title is not covered.
		fadeImage.color = Color.clear;
		fadeCanvas.AddComponent<Fade>().fadeImage = fadeImage;

		// stage panel: LEVEL n (tap opens the level board) and INFINITY (flick or tap switches mode)
		var stagePanel = Build<SelectStageLevelController>("SelectStageLevelController", canvas, "SelectStageLevelController", c => {
			// Build calls wire before Fill. Fields set here are not null, so Fill leaves them
			// alone and only gives placeholders to the rest.
			c.gameObject.AddComponent<FlickGesture>();
			c.m_SelectStageLevelCollider = c.gameObject.AddComponent<MeshCollider>();
			c.m_LevelSelectObj = Child<RectTransform>(c, "LevelSelectPanel").gameObject;
			Wire(c.m_LevelSelectObj, c, "OnSelectLevelButton");
			c.m_LeftPanelCollider = c.m_LevelSelectObj.AddComponent<MeshCollider>();
			// The generic Fill returns its argument, so Fill and .gameObject can be chained.
			c.m_LevelSelectAwardsObj = Fill(Child<LevelSelectAwards>(c.m_LevelSelectObj.transform, "LevelSelectAwards")).gameObject;
			c.m_LevelInfinityObj = Child<RectTransform>(c, "LevelInfinityPanel").gameObject;
			Labels(c.m_LevelInfinityObj, "Infinite", out c.m_InfiniteTextObj, out c.m_InfiniteTextLocalObj);
			c.m_InfiniteLocalText = c.m_InfiniteTextLocalObj.GetComponent<Text>();
			var right = Child<SelectStageRightPanel>(c.m_LevelInfinityObj.transform, "SelectStageRightPanel");
			right.gameObject.AddComponent<FlickGesture>();
			right.gameObject.AddComponent<TapGesture>();
			c.m_RightPanelCollider = right.gameObject.AddComponent<MeshCollider>();
			// A back reference from the right panel to the stage panel's object.
			right.m_SelectStageLevelController = c.gameObject;
		}, false);

		// hero picker: one model shown and turning; flick for the next; the power-up button for it, its level stars beside it
		var playerLevel = New("SelectPlayerLevel", canvas, null, typeof(RectTransform));
		// The power-up button and its stars are placed under SelectPlayerLevel, which is switched
		// off at 53 until the title shows it.
		var powerUp = Build<PowerUpButton>("PowerUpButton", playerLevel.transform, null, c => {
			c.starObj = Stars(playerLevel.transform);
			Wire(c.gameObject, c, "OnPowerUpButton");
		}, false);
		playerLevel.SetActive(false);
		// Built inactive. The picker's OnEnable needs its FlickGesture and m_SelectPlayers, and a
		// PowerUpButton whose starObj has SelectPlayerDispStar, so all of these must be set before
		// it is first activated.
		var picker = Build<SelectPlayerController>("SelectPlayerController", canvas, "SelectPlayerController", c => {
			c.gameObject.AddComponent<FlickGesture>();
			c.m_PlayerPanelCollider = c.gameObject.AddComponent<MeshCollider>();
			c.m_PowerUpButtonObj = powerUp.gameObject;
			// The index i is 0-based, which matches how selectPlayerNo indexes m_SelectPlayers,
			// while playerNo is 1-based. Example: SelectPlayerSpearman sits at index 0 and gets
			// playerNo 1.
			c.m_SelectPlayers = selectPlayerTypes.Select((t, i) => SelectPlayerModel(c.transform, t, i + 1)).ToArray();
		}, false);

		// settings (with the language board as its child) and its volume sliders, wired to the AudioController
		var setting = Build<SettingBoard>("SettingBoard", canvas, null, c => {
			var language = Child<LanguageBoard>(c.transform, "LanguageBoard");
			// Buttons fills the language board first, then puts each handler on the object of
			// matching name, or on a new child.
			Buttons(language, "OnEnglishButton", "OnJapaneseButton", "OnChineseSimplifiedButton", "OnChineseTraditionalButton", "OnKoreanButton", "OnCloseButton");
			c.m_LanguageBoardObj = language.gameObject;
			c.m_MusicVolumeSlider = Child<Slider>(c.transform, "MusicVolumeSlider");
			c.m_EffectVolumeSlider = Child<Slider>(c.transform, "EffectVolumeSlider");
			// Method groups: every change of a slider's value goes straight to the audio
			// controller.
			c.m_MusicVolumeSlider.onValueChanged.AddListener(audioController.SetMusicVolumeValue);
			c.m_EffectVolumeSlider.onValueChanged.AddListener(audioController.SetEffectVolumeValue);
			Buttons(c, "OnHowToPlayButton", "OnLanguageButton", "OnMoreAppsButton", "OnCloseButton");	// no Debug button in a release build
			// Runs after Buttons, whose Fill has created m_BoardObj and the button objects.
			// OnBoard then moves these loose children onto the board so they slide with it.
			OnBoard(c);
		}, false);

		// Tagged "TitleController" because SelectPlayerController finds it through FindWithTag.
		titleController = Build<TitleController>("TitleController", canvas, "TitleController", c => {
			c.canvasParent = canvas;
			c.fadeCanvasObj = fadeCanvas;
			c.selectStageLevelControllerObj = stagePanel.gameObject;
			c.selectPlayerControllerObj = picker.gameObject;
			c.selectPlayerLevelObj = playerLevel;
			c.settingBoardObj = setting.gameObject;
			c.titleUIObj = Child<RectTransform>(c, "TitleUI").gameObject;
			c.titleUIObj.SetActive(false);
			var ui = c.titleUIObj.transform;
			c.titleSubLogoObj = Child<Text>(ui, "TitleSubLogo").gameObject;
			c.startButtonObj = Child<RectTransform>(ui, "StartButton").gameObject;
			Labels(c.startButtonObj, "StartButton", out c.startButtonTextObj, out c.startButtonTextLocalObj);
			// The bingo and setting buttons are only wired, so they stay local. Start and shop are
			// kept in fields.
			var bingoButton = Child<RectTransform>(ui, "BingoButton").gameObject;
			Labels(bingoButton, "BingoButton", out c.bingoButtonTextObj, out c.bingoButtonTextLocalObj);
			c.bingoBulletImageObj = Child<Image>(ui, "BingoBulletImage").gameObject;
			c.shopButtonObj = Child<RectTransform>(ui, "ShopButton").gameObject;
			Labels(c.shopButtonObj, "ShopButton", out c.shopButtonTextObj, out c.shopButtonTextLocalObj);
			var settingButton = Child<RectTransform>(ui, "SettingButton").gameObject;
			Labels(settingButton, "SettingButton", out c.settingButtonTextObj, out c.settingButtonTextLocalObj);
			Wire(c.startButtonObj, c, "OnStartButton");
			Wire(bingoButton, c, "OnBingoButton");
			Wire(c.shopButtonObj, c, "OnShopButton");
			Wire(settingButton, c, "OnSettingButton");
			var app = Child<AppButton>(ui, "AppButton");	// the developer's other apps, on the title
			Wire(app.gameObject, app, "OnAppButton");
			c.titleGameLevelObj = Child<RectTransform>(ui, "TitleGameLevel").gameObject;
			c.gameLevelSliderObj = Fill(Child<GameLevelSlider>(c.titleGameLevelObj.transform, "GameLevelSlider")).gameObject;

			// Prefabs hang under the inactive Engine.PrefabRoot and never wake. The LevelButton
			// prefab is built inside the board's wire and is kept in m_LevelButtonPrefab.
			c.selectLevelBoardPrefab = Prefab<SelectLevelBoard>("SelectLevelBoard", null, b =>
				b.m_LevelButtonPrefab = Prefab<LevelButton>("LevelButton", null, l => {
					// Each level button carries its own filled LevelSelectAwards.
					Fill(l.gameObject.AddComponent<LevelSelectAwards>());
					Wire(l.gameObject, l, "OnLevelButton");
				}).gameObject).gameObject;
			c.bingoBoardPrefab = Prefab<BingoBoard>("BingoBoard", null, b => {
				b.m_BingoSquarePrefab = Prefab<BingoSquare>("BingoSquare").gameObject;
				// the result panel holds its coin and MIRACLE
				b.m_ResultObj = Child<RectTransform>(b, "m_ResultObj").gameObject;
				// These children are created under m_ResultObj on purpose. Left to Fill, they
				// would become placeholders directly under the board.
				b.m_ResultCoinImageObj = Child<Image>(b.m_ResultObj.transform, "m_ResultCoinImageObj").gameObject;
				b.m_ResultCoinText = Child<TextMeshProUGUI>(b.m_ResultObj.transform, "m_ResultCoinText");
				b.m_MiracleObj = Child<Text>(b.m_ResultObj.transform, "m_MiracleObj").gameObject;
				(b.m_BangTextObj, b.m_BingoTextObj, b.m_NoBingoTextObj) = (Child<RectTransform>(b, "m_BangTextObj").gameObject,
					Child<RectTransform>(b, "m_BingoTextObj").gameObject, Child<RectTransform>(b, "m_NoBingoTextObj").gameObject);
				// Buttons fills b first. After this line m_AdsButtonObj and m_ResultNoBingoObj
				// exist, and the reparenting at 122 relies on them.
				Buttons(b, "OnShotButton", "OnReloadButton", "OnAdsButton", "OnCloseButton");
				OnBoard(b);
				// its labels sit on what they name: BINGO and NO BINGO on the texts that slide in, the button names on the buttons
				var l = Fill(Child<BingoBoardLocalize>(b, "Localize"));
				// With b as owner, each label of the localize component goes to b's object of the
				// same name, else to the one with the same Key, else to b's board.
				OnBoard(l, b);
				// These six pairs override OnBoard's choice. The watch-ads labels go onto the ads
				// button, the no-result labels onto m_ResultNoBingoObj, and the get labels onto
				// the result panel.
				foreach (var (label, on) in new[] { (l.m_WatchAnAdsTextObj, b.m_AdsButtonObj), (l.m_WatchAnAdsTextLocalObj, b.m_AdsButtonObj),
						(l.m_NoResultTextObj, b.m_ResultNoBingoObj), (l.m_NoResultTextLocalObj, b.m_ResultNoBingoObj), (l.m_GetTextObj, b.m_ResultObj), (l.m_GetTextLocalObj, b.m_ResultObj) })
					label.transform.SetParent(on.transform, false);
			}).gameObject;
			// The only title prefab given a tag.
			c.shopBoardPrefab = Prefab<ShopBoard>("ShopBoard", "ShopBoard", b => {
				Buttons(b, "OnCoin10Button", "OnCoin50Button", "OnCoin120Button", "OnDoubleCoinsButton", "OnRestoreButton", "OnCloseButton");
				OnBoard(b);
			}).gameObject;
			c.howToPlayBoardPrefab = Prefab<HowToPlayBoard>("HowToPlayBoard", null, b => Buttons(b, "OnPanelButton")).gameObject;
			c.helpTipsSelectLevelBoardPrefab = Notice<HelpTipsSelectLevelBoard>("HelpTipsSelectLevelBoard", null);
		});
	}

	/// <summary>
	/// The cast makes this call resolve to the non-generic Fill(Component). Without it, the call
	/// would land on this generic overload again and recurse forever.
	/// </summary>
	static T Fill<T>(T c) where T : Component { Fill((Component)c); return c; }

	// the level stars of PowerUpButton, each an image
	static GameObject Stars(Transform parent)
	{
		var stars = Child<SelectPlayerDispStar>(parent, "Stars");
		// The field names of SelectPlayerDispStar decide the child names. Each public field gets
		// an Image child of its own name.
		foreach (var f in typeof(SelectPlayerDispStar).GetFields()) f.SetValue(stars, Child<Image>(stars, f.Name).gameObject);
		return stars.gameObject;
	}

	// a title hero model: its meshes get the renderers SetLockMaterial paints grey for a locked hero
	static SelectPlayer SelectPlayerModel(Transform parent, Type type, int playerNo)
	{
		// Example: SelectPlayerSpearman becomes PlayerSpearman.
		var go = new GameObject(type.Name.Replace("Select", ""));
		// Stays inactive until DispCharacterInfo activates the chosen hero.
		go.SetActive(false);
		go.transform.SetParent(parent, false);
		var p = (SelectPlayer)go.AddComponent(type);
		p.playerNo = playerNo;
		p.lockMaterial = new Material(Shader.Find("Standard")) { name = "lockMaterial" };
		// Only GameObject fields that the hero type declares itself are used. Each becomes a child
		// named after the field.
		foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(f => f.FieldType == typeof(GameObject))) {
			var part = Child<RectTransform>(p, f.Name).gameObject;
			// Example: spearObj and any name holding Arrow or Punch get a plain MeshRenderer.
			// Every other part gets a SkinnedMeshRenderer.
			if (f.Name.Contains("Arrow") || f.Name.Contains("Punch") || f.Name == "spearObj") part.AddComponent<MeshRenderer>();
			else part.AddComponent<SkinnedMeshRenderer>();
			f.SetValue(p, part);
		}
		return p;
	}
}
