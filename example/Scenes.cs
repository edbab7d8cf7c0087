// The host's part: the build list and, for each scene, the objects it would hold (scenes are not
// written; each builder creates what the scripts' public fields and Find calls name).
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using SpriteButton = Button;
using UIButton = UnityEngine.UI.Button;

/// <summary>
/// Names matter here: Program and the scripts look objects up with GameObject.Find, as with
/// "BtnDone" or "WinMini/Continue", so a renamed object is no longer found. Objects made with
/// active false start hidden.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Data reads this folder when the Preloader scene is built, so a new folder must be set before
	/// that scene loads. By default it is a Data folder beside the running program.
	/// </summary>
	public static string dataFolder = Path.Combine(System.AppContext.BaseDirectory, "Data");

	/// <summary>The build list, in the order the scripts assume (Preloader 0 … LevelEnd 6).</summary>
	public static void Register()
	{
		// The order of these calls fixes each scene's build index, so moving one call shifts the
		// index of every scene after it.
		Host.AddScene("Preloader", Preloader);
		Host.AddScene("Intro", Intro);
		Host.AddScene("ChapterSelection", ChapterSelectionScene);
		// The three level books share one builder, given their first level and level count: 0-29
		// here, 30-49 for summer and 50-69 for winter.
		Host.AddScene("LevelSelection", () => LevelBook<LevelSelection>(0, 30));
		Host.AddScene("Tutorial", () => TutorialScene<Tutorial>());
		Host.AddScene("Game", GameScene);
		Host.AddScene("LevelEnd", LevelEndScene);
		// Scenes after LevelEnd take indices 7 onward: the summer book is 7, the summer tutorial
		// 8, the winter book 9, the winter tutorial 10 and Gallery 11.
		Host.AddScene("LevelSelectionSummer", () => LevelBook<LevelSelectionSummer>(30, 20));
		Host.AddScene("TutorialSummer", () => TutorialScene<TutorialSummer>());
		Host.AddScene("LevelSelectionWinter", () => LevelBook<LevelSelectionWinter>(50, 20));
		Host.AddScene("TutorialWinter", () => TutorialScene<TutorialWinter>());
		Host.AddScene("Gallery", GalleryScene);
	}

	#region helpers

	/// <summary>
	/// The parent is set before SetActive. A child of an inactive object stays inactive in the
	/// hierarchy even with its own flag on, and Prefabs relies on this.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The RectTransform makes the object a UI element; the builders below cast its transform to
	/// RectTransform, which needs this component.
	/// </summary>
	static GameObject UI(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = Obj(name, parent, active);
		go.AddComponent<RectTransform>();
		return go;
	}

	static Text Label(string name, GameObject parent)
	{
		return UI(name, parent).AddComponent<Text>();
	}

	/// <summary>
	/// Resources.Load in this engine never gives null. An unknown path still yields a blank asset
	/// named by that path, so a misspelt art or audio path goes unnoticed.
	/// </summary>
	static Sprite Art(string path) { return Resources.Load<Sprite>(path); }

	static AudioClip Clip(string path) { return Resources.Load<AudioClip>(path); }

	/// <summary>
	/// The whole file is read at once when the Preloader scene is built, so a missing file throws
	/// from File.ReadAllText at that point.
	/// </summary>
	static TextAsset Data(string file) { return new TextAsset(File.ReadAllText(Path.Combine(dataFolder, file))); }

	static SpriteRenderer Sprite(string name, GameObject parent) { return Obj(name, parent).AddComponent<SpriteRenderer>(); }

	/// <summary>A sprite button (the project's Button) sending message to target.</summary>
	static SpriteButton Tappable(string name, GameObject parent, MonoBehaviour target, string message, string parameter = null)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<SpriteRenderer>();
		SpriteButton b = go.AddComponent<SpriteButton>();
		b.target = target == null ? null : target.gameObject;
		b.message = message;
		b.parameter = parameter;
		return b;
	}

	/// <summary>Prefabs sit under an inactive holder: they never run, their clones do.</summary>
	static GameObject Prefabs() { return Obj("Prefabs", null, false); }

	static AudioButton SoundButton(GameObject parent)
	{
		GameObject go = UI("SoundButton", parent);
		// The on and off sprites go on the AudioButton, while the Image is on the Icon child, not
		// on the button's own object.
		AudioButton b = go.AddComponent<AudioButton>();
		b.soundOn = Art("UI/sound-on");
		b.soundOff = Art("UI/sound-off");
		UI("Icon", go).AddComponent<Image>();
		return b;
	}

	static AuthenticateButton SignInButton(GameObject parent)
	{
		GameObject go = UI("SignInButton", parent);
		go.AddComponent<Image>();
		AuthenticateButton b = go.AddComponent<AuthenticateButton>();
		b.signInSprite = Art("UI/sign-in");
		b.signOutSprite = Art("UI/sign-out");
		// The SendEmailData goes on a new root object rather than under the button, so every call
		// adds one EmailData object to the scene.
		b.emailData = Obj("EmailData").AddComponent<SendEmailData>();
		return b;
	}

	static GameObject VipPanel(GameObject parent)
	{
		// The panel starts hidden, and its FeedbackScript is handed the two input fields and the
		// submit button made as the panel's children.
		GameObject panel = UI("VipPanel", parent, false);
		FeedbackScript f = panel.AddComponent<FeedbackScript>();
		f.feedbackText = UI("Feedback", panel).AddComponent<InputField>();
		f.emailText = UI("Email", panel).AddComponent<InputField>();
		f.submitButton = UI("Submit", panel).AddComponent<UIButton>();
		return panel;
	}

	#endregion

	static void Preloader()
	{
		// The level texts for all five languages are read up front, whatever the system language;
		// choosing among them is left to Preloader.
		Preloader p = Obj("Preloader").AddComponent<Preloader>();
		p.itemData = Data("ItemData.xml");
		p.levelDataEnglish = Data("LevelData_English.xml");
		p.levelDataFrench = Data("LevelData_French.xml");
		p.levelDataItalian = Data("LevelData_Italian.xml");
		p.levelDataGerman = Data("LevelData_German.xml");
		p.levelDataSpanish = Data("LevelData_Spanish.xml");

		// AudioManager gets two AudioSources: one on its own object and one on the Music child.
		GameObject audio = Obj("AudioManager");
		audio.AddComponent<AudioSource>();
		audio.AddComponent<AudioManager>();
		Obj("Music", audio).AddComponent<AudioSource>();
		// These managers are made in this scene only; no other builder creates them.
		Obj("AdManager").AddComponent<AdManager>();
		Obj("FlurryManager").AddComponent<FlurryManager>();
		Obj("YoyoImageCache").AddComponent<Inters_YoyoImageCache>();
	}

	static void Intro()
	{
		// There is one logo position per screen aspect, with y falling from 3.5 at 5:4 to 2.4 at
		// 16:9. AspectAdjust decides which one applies.
		AspectAdjust logo = Obj("Logo").AddComponent<AspectAdjust>();
		logo.pos5_4 = new Vector3(0, 3.5f, 0);
		logo.pos4_3 = new Vector3(0, 3.2f, 0);
		logo.pos3_2 = new Vector3(0, 3f, 0);
		logo.pos16_10 = new Vector3(0, 2.8f, 0);
		logo.pos5_3 = new Vector3(0, 2.6f, 0);
		logo.pos16_9 = new Vector3(0, 2.4f, 0);
		GameObject canvas = UI("Canvas");
		SoundButton(canvas);
		SignInButton(canvas);
	}

	static void ChapterSelectionScene()
	{
		GameObject canvas = UI("Canvas");
		ChapterSelection c = Obj("ChapterSelection").AddComponent<ChapterSelection>();
		// Here the sound and sign-in buttons sit in the hidden options panel, whereas Intro puts
		// them straight on the canvas.
		c.optionsPanel = UI("Options", canvas, false);
		SoundButton(c.optionsPanel);
		SignInButton(c.optionsPanel);
		c.vipPanel = VipPanel(canvas);
		c.googleButton = (RectTransform)UI("GoogleButton", c.optionsPanel).transform;
		c.backButton = (RectTransform)UI("BackButton", c.optionsPanel).transform;
		c.feedbackButtons = UI("FeedbackButtons", c.optionsPanel);
		c.particleEffect = Obj("Particles");
		c.particleEffect.AddComponent<ParticleRenderer>();
		c.particleEffect.AddComponent<ParticlesInFront>();
		// Each story panel starts hidden and has its own Text child.
		c.StorySchool = UI("StorySchool", canvas, false);
		c.storyTextSchool = Label("Text", c.StorySchool);
		c.StorySummer = UI("StorySummer", canvas, false);
		c.storyTextSummer = Label("Text", c.StorySummer);
		c.StoryWinter = UI("StoryWinter", canvas, false);
		c.storyTextWinter = Label("Text", c.StoryWinter);
		c.chapterPanel = (RectTransform)UI("Chapters", canvas).transform;
		// The arrows are the project's sprite Buttons, and they send PrevPage and NextPage to the
		// ChapterSelection itself.
		c.leftButton = Tappable("LeftArrow", canvas, c, "PrevPage");
		c.rightButton = Tappable("RightArrow", canvas, c, "NextPage");
		// There are three pages, 1280 apart: 0, -1280 and -2560.
		c.pagePos = new int[] { 0, -1280, -2560 };
	}

	/// <summary>
	/// A season's level selection: the sprite level book (LevelSelection*) and the UI pages
	/// (LevelSelectNew with ButtonScript level buttons) of levels first..first+count-1.
	/// </summary>
	static void LevelBook<T>(int first, int count) where T : MonoBehaviour
	{
		GameObject prefabs = Prefabs();
		GameObject root = Obj("LevelSelection");
		T book = root.AddComponent<T>();
		// The three book classes are filled through dynamic, so each field is found by name at run
		// time. T must have every field set below, or building the scene throws a
		// RuntimeBinderException.
		dynamic d = book;
		var screens = new Transform[5];
		string[] names = { "Levels", "Options", "StoreHints", "StoreLevels", "PaymentOptions" };
		// The five screens are stacked 20 units apart downward: Levels at y 0, Options at -20,
		// StoreHints at -40, StoreLevels at -60 and PaymentOptions at -80.
		for (int i = 0; i < 5; i++)
		{
			screens[i] = Obj(names[i]).transform;
			screens[i].position = new Vector3(0, -20 * i, 0);
		}
		// Both go under StoreLevels (screens[3]); Under25Stars starts shown and Over25Stars starts
		// hidden.
		Obj("Under25Stars", screens[3].gameObject);
		Obj("Over25Stars", screens[3].gameObject, false);
		d.screens = screens;
		d.overlay = Obj("Overlay", null, false);
		d.unlockMessage = Obj("UnlockMessage", null, false);
		// There are five positions per page: three across at y 2 and two below at y -2.
		d.buttonPositions = new Vector3[] { new Vector3(-6, 2, 0), new Vector3(0, 2, 0), new Vector3(6, 2, 0), new Vector3(-3, -2, 0), new Vector3(3, -2, 0) };

		// The level-button template has a sprite Button, a TextMesh label, a lock and six hidden
		// stars, one empty and one full star for each of the three.
		GameObject levelButton = Obj("LevelButton", prefabs);
		levelButton.AddComponent<SpriteRenderer>();
		levelButton.AddComponent<SpriteButton>();
		Obj("Label", levelButton).AddComponent<TextMesh>();
		Obj("Lock", levelButton);
		foreach (string star in new[] { "star-1-empty", "star-2-empty", "star-3-empty", "star-1-full", "star-2-full", "star-3-full" })
			Obj(star, levelButton, false);
		d.levelPrefab = levelButton;

		GameObject dot = Obj("Dot", prefabs);
		Obj("Empty", dot);
		Obj("Selected", dot, false);
		// PageDots gets the Dot template, which has Empty shown and Selected hidden.
		PageDots dots = Obj("Dots").AddComponent<PageDots>();
		dots.dotPrefab = dot.transform;
		d.dots = dots;
		d.book = Obj("Book").AddComponent<Tween>();
		// Social starts hidden; Open and Close send OpenSocial and CloseSocial to the book
		// component.
		GameObject sharing = Obj("Sharing"), social = Obj("Social", null, false);
		Tappable("Open", sharing, book, "OpenSocial");
		Tappable("Close", social, book, "CloseSocial");
		d.sharing = sharing;
		d.social = social;

		GameObject canvas = UI("Canvas");
		// These two arrows fill no field, so any use of them is by name.
		UI("RightArrow", canvas).AddComponent<UIButton>();
		UI("LeftArrow", canvas).AddComponent<UIButton>();

		LevelSelectNew ui = Obj("LevelSelectNew").AddComponent<LevelSelectNew>();
		ui.levelSelectPanel = UI("LevelSelectPanel", canvas);
		ui.optionsPanel = UI("OptionsPanel", canvas, false);
		SoundButton(ui.optionsPanel);
		ui.feedbackButtons = UI("FeedbackButtons", ui.optionsPanel);
		ui.googleButton = (RectTransform)UI("GoogleButton", ui.optionsPanel).transform;
		ui.storePanel = UI("StorePanel", canvas, false);
		ui.purchaseTextOne = Label("TenHints", ui.storePanel);
		ui.purchaseTextTwo = Label("FortyHints", ui.storePanel);
		string[] prices = { "PriceAdFree", "Price10", "Price40" };
		// The cast index follows the order of the names: PriceAdFree gets value 0, Price10 gets 1
		// and Price40 gets 2.
		for (int i = 0; i < 3; i++)
			Label(prices[i], ui.storePanel).gameObject.AddComponent<MyCurrencyValue>().myValue = (MyCurrencyValue.allPurchase)i;
		ui.unlockLevel = UI("UnlockLevel", canvas, false);
		ui.notEnoughStarsToPlay = UI("NotEnoughStars", canvas, false);
		ui.vipPanel = VipPanel(canvas);
		ui.rateUsButton = UI("RateUs", ui.optionsPanel).AddComponent<UIButton>();
		ui.adFreeButton = UI("AdFree", ui.storePanel).AddComponent<UIButton>();
		ui.leftButton = UI("PrevPage", canvas).AddComponent<UIButton>();
		ui.rightButton = UI("NextPage", canvas).AddComponent<UIButton>();
		ui.dotHightLight = Art("UI/dot-on");
		ui.dotSimple = Art("UI/dot-off");
		ui.pages = (RectTransform)UI("Pages", ui.levelSelectPanel).transform;
		// Levels go five to a page by integer division: 30 levels make 6 pages and 20 make 4. A
		// count that is not a multiple of 5 leaves its last levels without buttons.
		int pageCount = count / 5;
		ui.pagePos = new int[pageCount];
		ui.dots = new Transform[pageCount];
		for (int p = 0; p < pageCount; p++)
		{
			// Pages sit 1280 apart, as in ChapterSelection, so page 2 is at -2560.
			ui.pagePos[p] = -1280 * p;
			ui.dots[p] = UI("Dot" + p, ui.levelSelectPanel).transform;
			ui.dots[p].gameObject.AddComponent<Image>();
			GameObject page = UI("Page" + p, ui.pages.gameObject);
			// Page p holds levels first+5p to first+5p+4. In the summer book (first 30), page 1
			// holds levels 35 to 39.
			for (int n = first + 5 * p; n < first + 5 * p + 5; n++)
			{
				GameObject level = UI("Level" + n, page);
				level.AddComponent<UIButton>();
				ButtonScript b = level.AddComponent<ButtonScript>();
				b.myLevelNumber = n;
				Label("Name", level);
				b.star1 = UI("Star1", level);
				b.star2 = UI("Star2", level);
				b.star3 = UI("Star3", level);
				// Each star gets a UIButton that is set not interactable, so taps on a star do
				// nothing.
				foreach (GameObject star in new[] { b.star1, b.star2, b.star3 })
					star.AddComponent<UIButton>().interactable = false;
				b.lockIcon = UI("Lock", level).AddComponent<Image>();
			}
		}
	}

	static void TutorialScene<T>() where T : MonoBehaviour
	{
		T tutorial = Obj("Tutorial").AddComponent<T>();
		// The tutorial classes are filled through dynamic as well, so Tutorial, TutorialSummer and
		// TutorialWinter each need the fields bgm and pages.
		dynamic d = tutorial;
		d.bgm = Clip("Audio/tutorial");
		var pages = new GameObject[3];
		// Page1 to Page3 all start hidden.
		for (int i = 0; i < pages.Length; i++)
			pages[i] = Obj("Page" + (i + 1), null, false);
		// The second page shows the six item slots in a shuffled order.
		GameObject slots = Obj("Slots", pages[1]);
		// Six slot buttons, pos1 to pos6, are placed 2 units apart from x 0 to 10 with no target
		// or message. PosRandomiser is added only after all six exist.
		for (int i = 0; i < 6; i++)
			Tappable("pos" + (i + 1), slots, null, null).transform.localPosition = new Vector3(2 * i, 0, 0);
		slots.AddComponent<PosRandomiser>();
		d.pages = pages;
	}

	static void GameScene()
	{
		GameObject prefabs = Prefabs();
		GameObject canvas = UI("Canvas");
		Game game = Obj("Game").AddComponent<Game>();
		// The guide names run from guide1 to guide16, so index i holds guide i+1; the progress-bar
		// icon paths below are built from them.
		game.charNames = new string[16];
		for (int i = 0; i < 16; i++)
			game.charNames[i] = "guide" + (i + 1);

		// Item button prefab: the project's Button, its thumb on child 0.
		GameObject itemButton = Obj("ItemButton", prefabs);
		itemButton.AddComponent<SpriteRenderer>();
		itemButton.AddComponent<SpriteButton>();
		Sprite("Thumb", itemButton);
		game.itemBtnPrefab = itemButton;
		game.itemBtnPos = new Vector3[6];
		// Six slots one unit apart along y -3: x is -2.5 for i 0, rising to 2.5 for i 5.
		for (int i = 0; i < 6; i++)
			game.itemBtnPos[i] = new Vector3(-2.5f + i, -3, 0);

		game.GameArea = Obj("GameArea");
		GameObject gameUI = Obj("GameUI", game.GameArea);
		// Three dress pages with two tabs each hold the six categories' item buttons.
		DressPageManager pagesManager = Obj("DressPages", gameUI).AddComponent<DressPageManager>();
		pagesManager.pages = new GameObject[3];
		pagesManager.btns = new GameObject[3];
		game.itemTabs = new Transform[6];
		// Category c goes to itemTabs[2p+t-1] on page index c/2 with tab c%2+1. For example, page
		// index 1 with tab 2 gives itemTabs[3], which is category 3.
		for (int p = 0; p < 3; p++)
		{
			GameObject page = Obj("Page" + (p + 1), pagesManager.gameObject);
			pagesManager.pages[p] = page;
			// Page buttons sit on GameUI rather than on their page, and they send ChangePage with
			// the 0-based page index. Tab buttons send ChangeTab with the 1-based t.
			pagesManager.btns[p] = Tappable("PageButton" + (p + 1), gameUI, pagesManager, "ChangePage", p.ToString()).gameObject;
			for (int t = 1; t <= 2; t++)
			{
				game.itemTabs[2 * p + t - 1] = Obj("Tab" + t, page).transform;
				Obj("Selected" + t, page);
				Tappable("TabButton" + t, page, pagesManager, "ChangeTab", t.ToString());
			}
		}
		GameObject hints = Obj("BtnHints", gameUI);
		hints.AddComponent<SpriteRenderer>();
		// The hint button sends ShowHints to Game, and HintBtn and MoreHintsBtn share its object.
		SpriteButton hintsButton = hints.AddComponent<SpriteButton>();
		hintsButton.target = game.gameObject;
		hintsButton.message = "ShowHints";
		HintBtn hintBtn = hints.AddComponent<HintBtn>();
		hintBtn.sprites = new[] { Art("UI/hint"), Art("UI/hint-view"), Art("UI/hint-get") };
		hints.AddComponent<MoreHintsBtn>();
		// The Count object gets a Renderer, and its TextMesh becomes Game's hintNumText.
		GameObject count = Obj("Count", hints);
		count.AddComponent<Renderer>();
		game.hintNumText = count.AddComponent<TextMesh>();
		// Done sends Done to Game; Program taps this button by the name BtnDone.
		Tappable("BtnDone", gameUI, game, "Done");

		ProgressBar bar = Obj("ProgressBar", gameUI).AddComponent<ProgressBar>();
		bar.character = Sprite("Character", bar.gameObject);
		bar.characterIcons = new Sprite[16];
		// Icon i is loaded from a path built from guide name i, for example UI/progress-guide1 for
		// i 0.
		for (int i = 0; i < 16; i++)
			bar.characterIcons[i] = Art("UI/progress-" + game.charNames[i]);
		bar.fill = Obj("Fill", bar.gameObject).transform;
		bar.star1Mark = Sprite("Star1", bar.gameObject);
		bar.star2Mark = Sprite("Star2", bar.gameObject);
		bar.starOn = Art("UI/star-on");
		bar.starOff = Art("UI/star-off");
		game.progressBar = bar;

		// The out arguments write the created slots, inner top and hand piece straight into Game's
		// fields, giving Game six dress slots.
		game.girl = Girl(out game.dressSpriteObjs, out game.innerTop, out game.handPiece, 6);

		game.pauseScreen = UI("PauseScreen", canvas, false);
		game.playScreen = UI("PlayScreen", canvas);
		game.overlay = UI("Overlay", canvas, false);
		game.objectsToHideOnPause = new[] { UI("TopBar", canvas) };
		game.descriptionPanel = UI("DescriptionPanel", canvas, false);
		game.introText = Label("IntroText", game.descriptionPanel);
		game.descripGuideChar = UI("GuideChar", game.descriptionPanel).AddComponent<Image>();
		game.introBG = UI("IntroBG", game.descriptionPanel).AddComponent<RawImage>();
		game.hintsPanel = UI("HintsPanel", canvas, false);
		game.hintText = Label("HintText", game.hintsPanel);
		game.hintGuideChar = UI("GuideChar", game.hintsPanel).AddComponent<Image>();
		game.storePanel = UI("StorePanel", canvas, false);
		game.purchaseTextOne = Label("TenHints", game.storePanel);
		game.purchaseTextTwo = Label("FortyHints", game.storePanel);
		game.adFreeButton = UI("AdFree", game.storePanel).AddComponent<UIButton>();
		game.rateUsButton = UI("RateUs", game.storePanel).AddComponent<UIButton>();
		game.emptyClip = UI("EmptyClip", canvas, false);
		// Each season has two background tracks.
		game.bgmClips = new[] { Clip("Audio/school1"), Clip("Audio/school2") };
		game.bgmClipsSummer = new[] { Clip("Audio/summer1"), Clip("Audio/summer2") };
		game.bgmClipsWinter = new[] { Clip("Audio/winter1"), Clip("Audio/winter2") };
	}

	/// <summary>
	/// The girl: Hair, HairBack, Accessories/Hand|Head|Sunglasses, the hand piece, the inner top and
	/// one sprite object per dress slot (LevelEnd adds eyes and lips as slots 7 and 8).
	/// </summary>
	static Transform Girl(out Transform[] slots, out GameObject innerTop, out GameObject handPiece, int slotCount)
	{
		// Slots are named from Slot0 upward and are created after every other part. slotCount sets
		// the array length: 6 for Game and 9 for LevelEnd.
		GameObject girl = Obj("Girl");
		Sprite("Body", girl);
		Sprite("Hair", girl);
		Sprite("HairBack", girl);
		GameObject accessories = Obj("Accessories", girl);
		foreach (string part in new[] { "Hand", "Head", "Sunglasses" })
			Sprite(part, accessories);
		innerTop = Sprite("inner top", girl).gameObject;
		handPiece = Sprite("HandPiece", girl).gameObject;
		slots = new Transform[slotCount];
		for (int i = 0; i < slotCount; i++)
			slots[i] = Sprite("Slot" + i, girl).transform;
		return girl.transform;
	}

	static void LevelEndScene()
	{
		GameObject canvas = UI("Canvas");
		Sprite("BG", null);
		LevelEnd end = Obj("LevelEnd").AddComponent<LevelEnd>();
		// LevelEnd has nine slots and no inner-top field, so the inner top is created but not
		// kept.
		end.girl = Girl(out end.dressSpriteObjs, out GameObject innerTop, out end.handPiece, 9);
		end.winAudio = Clip("Audio/win");
		end.loseAudio = Clip("Audio/lose");
		end.flashAudio = Clip("Audio/flash");

		end.winBG = UI("WinBG", canvas, false).transform;
		GameObject board = UI("Board", end.winBG.gameObject);
		GameObject stars = UI("Stars", board);
		// Five hidden stars, Star0 to Star4, are placed under Board/Stars.
		for (int i = 0; i < 5; i++)
			UI("Star" + i, stars, false);
		end.WinTxt = Label("WinTxt", board);
		end.WinTxt1 = Label("WinTxt1", board);
		end.loseBG = UI("LoseBG", canvas, false).transform;
		end.LoseTxt = Label("LoseTxt", end.loseBG.gameObject);
		end.LoseTxt1 = Label("LoseTxt1", end.loseBG.gameObject);
		end.levelWinMiniScreen = UI("WinMini", canvas, false);
		end.miniWinTxt = Label("Txt", end.levelWinMiniScreen);
		end.miniWinTxt1 = Label("Txt1", end.levelWinMiniScreen);
		// Both mini screens have a child named Continue that sends ShowEndScreen to LevelEnd, so
		// each one is found by its path: WinMini/Continue or LoseMini/Continue.
		Tappable("Continue", end.levelWinMiniScreen, end, "ShowEndScreen");
		end.levelLoseMiniScreen = UI("LoseMini", canvas, false);
		end.miniLoseTxt = Label("Txt", end.levelLoseMiniScreen);
		end.miniLoseTxt1 = Label("Txt1", end.levelLoseMiniScreen);
		Tappable("Continue", end.levelLoseMiniScreen, end, "ShowEndScreen");
		UI("StarCount", canvas).AddComponent<Text>().gameObject.AddComponent<StarCount>();

		end.galleryImage = UI("GalleryImage", canvas, false);
		// The screenshot RawImage is a component on the hidden GalleryImage object itself.
		end.screenshotImage = end.galleryImage.AddComponent<RawImage>();
		end.pictureSuccess = UI("PictureSuccess", canvas, false);
		end.flashEffect = UI("Flash", canvas, false);
		end.emptyClip = UI("EmptyClip", canvas, false);
		end.vipPanel = VipPanel(canvas);
		end.feedbackButtons = UI("FeedbackButtons", canvas);
		end.thingsToHide = new[] { UI("Buttons", canvas) };
		end.sharing = Obj("Sharing");
		end.social = Obj("Social", null, false);
		Tappable("Open", end.sharing, end, "OpenSocial");
		Tappable("Close", end.social, end, "CloseSocial");

		// The yoyo starts hidden. Its own SpriteButton sends PromoClicked to the yoyo object
		// itself, so a component on that same object receives it.
		end.yoyo = Obj("Yoyo", null, false);
		end.yoyo.AddComponent<SpriteRenderer>();
		end.yoyo.AddComponent<Inter_YoyoHeadImage>().yoyoObject = end.yoyo;
		end.yoyo.AddComponent<Inters_Yoyo>();
		end.yoyo.AddComponent<SpriteButton>().target = end.yoyo;
		end.yoyo.GetComponent<SpriteButton>().message = "PromoClicked";
	}

	/// <summary>The player's taps that open a category's dress page and tab.</summary>
	public static void ShowCategory(int category)
	{
		// category/2+1 is the page number and category%2+1 is the tab, so category 5 taps
		// PageButton3 and then Page3/TabButton2. The page button is tapped only when Find returns
		// it.
		GameObject pageButton = GameObject.Find("PageButton" + (category / 2 + 1));
		if (pageButton != null)
			Host.Tap(pageButton);
		Host.Tap(GameObject.Find("Page" + (category / 2 + 1) + "/TabButton" + (category % 2 + 1)));
	}

	/// <summary>A category's item buttons by item id.</summary>
	public static Dictionary<string, SpriteButton> ItemButtons(Game game, int category)
	{
		var buttons = new Dictionary<string, SpriteButton>();
		// Each child of the category's tab is read as an item button and must carry a SpriteButton
		// whose parameter holds a ':'. The text after the first ':' becomes the key, so a repeated
		// id keeps the last button.
		foreach (Transform item in game.itemTabs[category])
			buttons[item.GetComponent<SpriteButton>().parameter.Split(':')[1]] = item.GetComponent<SpriteButton>();
		return buttons;
	}

	static void GalleryScene()
	{
		Obj("Gallery").AddComponent<GalleryManager>().photo = UI("Photo").AddComponent<RawImage>();
	}
}
