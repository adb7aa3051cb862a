/*
 * Awake builds one object that is kept across scene loads. It carries the language, text,
 * data-table and achievement components, plus children for the level loader with its loading
 * screen, the message box and the menu sounds. Start then loads the tables and polls once per
 * frame until IsDataLoaded reports true. After that it reads the system options and creates the
 * logo object, whose next scene is LevelLoader.recordSceneName. Start relies on Awake having added
 * every component it fetches with GetComponent. The helpers build each hierarchy with children at
 * local origin.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 遊戲的開始(第一個場景)：建立跨場景保留的系統物件(LevelLoader與讀取畫面、訊息框、選單音效、
/// 語言、文字表與各資料表、成就)，讀入資料表、文字表與系統設定，再顯示公司Logo並進入存檔選單
/// </summary>
public class GameStart : MonoBehaviour
{
	/// <summary>跨場景保留的系統物件名稱</summary>
	public const string systemObjectName = "GameSystem";

	/// <summary>販售的平台</summary>
	public IAPMarket iapMarket;

	/// <summary>
	/// Created in Awake and read in Start, which expects the table components to be on it already.
	/// </summary>
	private GameObject system;

	void Awake()
	{
		VersionControl.iapMarket = iapMarket;

		system = new GameObject(systemObjectName);
		// The loader, message box and sound objects are children of system, so they survive later
		// scene loads along with it.
		DontDestroyOnLoad(system);
		system.AddComponent<LanguageManager>();
		system.AddComponent<TextTable>();
		system.AddComponent<VCTable>();
		system.AddComponent<VVTable>();
		system.AddComponent<GoodGuyTable>();
		system.AddComponent<BadGuyTable>();
		system.AddComponent<EquipmentTable>();
		system.AddComponent<ActiveSkillTable>();
		system.AddComponent<PassiveSkillTable>();
		system.AddComponent<MonsterAITable>();
		system.AddComponent<DropTable>();
		system.AddComponent<DropBoxTable>();
		system.AddComponent<StageTypeTable>();
		system.AddComponent<AchievementLoader>();
		system.AddComponent<AchievementManager>();

		CreateLevelLoader(system.transform);
		CreateMessageBox(system.transform);
		CreateMenuSoundManager(system.transform);
	}

	IEnumerator Start()
	{
		system.GetComponent<TextTable>().Load();
		system.GetComponent<VCTable>().Load();
		system.GetComponent<VVTable>().Load();
		system.GetComponent<AchievementLoader>().Load();
		// Load is called on every DataLoader component on system, so a table added in Awake is
		// loaded here without further changes.
		foreach (DataLoader table in system.GetComponents<DataLoader>())
		{
			table.Load();
		}

		//等待以協程讀取的表
		while (!IsDataLoaded())
		{
			yield return null;
		}

		SystemData.ReadSystemOption();

		GameObject logo = new GameObject("Logo");
		ShowTordavexLogo showLogo = logo.AddComponent<ShowTordavexLogo>();
		showLogo.nextSceneName = LevelLoader.recordSceneName;
		showLogo.MainCamera = NewChild("Main Camera", logo.transform);
		// Only the main camera child gets a Camera; the three logo children are empty objects at
		// zero local position.
		showLogo.MainCamera.AddComponent<Camera>();
		showLogo.TordavexLogo = NewChild("TordavexLogo", logo.transform);
		showLogo.TelvezaLogo = NewChild("TelvezaLogo", logo.transform);
		showLogo.RENDATORLogo = NewChild("RENDATORLogo", logo.transform);
	}

	/// <summary>
	/// Returns false as soon as the isFileLoaded check holds for any UI text file's ".xml" name.
	/// Otherwise it returns true only when both ActiveSkillTable and AchievementLoader report
	/// IsLoaded.
	/// </summary>
	static bool IsDataLoaded()
	{
		foreach (string file in TextTable.UIFiles)
		{
			if (XmlManager.isFileLoaded(file + ".xml"))
				return false;
		}
		return ActiveSkillTable.IsLoaded && AchievementLoader.IsLoaded;
	}

	/// <summary>
	/// Parents the new object and zeroes its local position. The generic overloads below return the
	/// added component rather than the GameObject.
	/// </summary>
	static GameObject NewChild(string name, Transform parent)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent;
		child.transform.localPosition = Vector3.zero;
		return child;
	}

	static T NewChild<T>(string name, Transform parent) where T : Component
	{
		return NewChild(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// The MeshRenderer is added before T, so it already exists when T is added.
	/// </summary>
	static T NewSprite<T>(string name, Transform parent) where T : Component
	{
		GameObject child = NewChild(name, parent);
		child.AddComponent<MeshRenderer>();
		return child.AddComponent<T>();
	}

	/// <summary>
	/// 場景讀取器與讀取畫面
	/// </summary>
	static void CreateLevelLoader(Transform parent)
	{
		// The whole loading screen is built first; the LevelLoader component is added and linked
		// to it last.
		GameObject loaderObject = NewChild("LevelLoader", parent);
		Loading loading = NewChild<Loading>("Loading", loaderObject.transform);
		Transform loadingTrans = loading.transform;
		loading.leftBorder = NewChild("LeftBorder", loadingTrans).transform;
		// The borders sit one unit left and one unit right of the loading object's origin.
		loading.leftBorder.localPosition = Vector3.left;
		loading.rightBorder = NewChild("RightBorder", loadingTrans).transform;
		loading.rightBorder.localPosition = Vector3.right;
		loading.loadingText = NewSprite<PackedSprite>("LoadingText", loadingTrans);
		loading.loadingBG = NewSprite<UIButton>("LoadingBG", loadingTrans);
		loading.loadingBar = NewChild<LoadingBar>("LoadingBar", loadingTrans);
		loading.loadingBar.bar = NewSprite<UIProgressBar>("Bar", loading.loadingBar.transform);
		loading.loadingBar.barBG = NewSprite<PackedSprite>("BarBG", loading.loadingBar.transform);
		loading.leftCollector = NewChild<PackedSpriteCollector>("LeftCorner", loadingTrans);
		// Each corner collector holds a one-element array containing its own Corner sprite.
		loading.leftCollector.packedSprites = new PackedSprite[] { NewSprite<PackedSprite>("Corner", loading.leftCollector.transform) };
		loading.rightCollector = NewChild<PackedSpriteCollector>("RightCorner", loadingTrans);
		loading.rightCollector.packedSprites = new PackedSprite[] { NewSprite<PackedSprite>("Corner", loading.rightCollector.transform) };
		loading.otherMesh = new MeshRenderer[0];
		//儲值版(TurboChargingPoints)讀取時的提示文字
		CPMessageControl cpMessage = NewChild<CPMessageControl>("CPMessage", loadingTrans);
		cpMessage.Message = NewSprite<SpriteText>("Message", cpMessage.transform);

		LevelLoader levelLoader = loaderObject.AddComponent<LevelLoader>();
		levelLoader.loading = loading;
	}

	/// <summary>
	/// 訊息框：三行文字、圖示、是否按鈕與可調整大小的框
	/// </summary>
	static void CreateMessageBox(Transform parent)
	{
		GameObject boxObject = NewChild("MessageBox", parent);
		// The box stays inactive while its parts are added and is activated only at the end.
		// Components added to an inactive object get no Awake until then, so none of them wakes
		// before the buttons are wired.
		boxObject.SetActive(false);
		Transform boxTrans = boxObject.transform;
		MessageBox box = boxObject.AddComponent<MessageBox>();
		boxObject.AddComponent<Animation>();

		// Exactly three text lines, named Text0 to Text2.
		box.spriteTexts = new SpriteText[3];
		for (int i = 0; i < box.spriteTexts.Length; i++)
		{
			box.spriteTexts[i] = NewSprite<SpriteText>("Text" + i, boxTrans);
		}
		box.iconTrans = NewChild("Icon", boxTrans).transform;
		// The icon sprite is not stored in a field; it is only reachable as a child of iconTrans.
		NewSprite<PackedSprite>("IconSprite", box.iconTrans);
		box.blackPlane = NewChild("BlackPlane", boxTrans);

		WindowSizeHandler sizeHandler = NewChild<WindowSizeHandler>("Window", boxTrans);
		Transform windowTrans = sizeHandler.transform;
		sizeHandler.background1 = NewSprite<MeshRenderer>("Background", windowTrans).transform;
		sizeHandler.topBar = NewSprite<MeshRenderer>("TopBar", windowTrans).transform;
		sizeHandler.BottomBar = NewSprite<MeshRenderer>("BottomBar", windowTrans).transform;
		sizeHandler.LeftBar = NewSprite<MeshRenderer>("LeftBar", windowTrans).transform;
		sizeHandler.RightBar = NewSprite<MeshRenderer>("RightBar", windowTrans).transform;
		sizeHandler.TLCor = NewChild("TLCorner", windowTrans).transform;
		sizeHandler.TRCor = NewChild("TRCorner", windowTrans).transform;
		sizeHandler.BLCor = NewChild("BLCorner", windowTrans).transform;
		sizeHandler.BRCor = NewChild("BRCorner", windowTrans).transform;
		box.sizeHandler = sizeHandler;

		box.buttonTrans = NewChild("Buttons", boxTrans).transform;
		box.yesPos = NewChild("YesPos", box.buttonTrans).transform;
		box.okPos = NewChild("OkPos", box.buttonTrans).transform;
		// The OK button invokes Set_OK on the box and the No button invokes Set_No.
		box.okButton = CreateMessageButton("OkButton", box.buttonTrans, box, "Set_OK");
		box.noButton = CreateMessageButton("NoButton", box.buttonTrans, box, "Set_No");
		// yesLang sits on the OK button's text; no separate Yes button is created, only the YesPos
		// position.
		box.yesLang = box.okButton.buttonText.gameObject.AddComponent<LanguageChanger>();
		box.noLang = box.noButton.buttonText.gameObject.AddComponent<LanguageChanger>();

		boxObject.SetActive(true);
	}

	/// <summary>
	/// Points the UIButton at the box with the given method name and adds a text sprite beside it.
	/// </summary>
	static MessageButton CreateMessageButton(string name, Transform parent, MessageBox box, string method)
	{
		MessageButton messageButton = NewChild<MessageButton>(name, parent);
		messageButton.button = NewSprite<UIButton>("Button", messageButton.transform);
		messageButton.button.scriptWithMethodToInvoke = box;
		messageButton.button.methodToInvoke = method;
		messageButton.buttonText = NewSprite<SpriteText>("Text", messageButton.transform);
		return messageButton;
	}

	/// <summary>
	/// 選單音效與背景音樂
	/// </summary>
	static void CreateMenuSoundManager(Transform parent)
	{
		GameObject soundObject = NewChild("MenuSoundManager", parent);
		// Inactive during setup like the message box, so the manager and every MenuSound child are
		// complete before any of them wakes.
		soundObject.SetActive(false);
		soundObject.AddComponent<AudioSource>();
		MenuSoundManager manager = soundObject.AddComponent<MenuSoundManager>();
		// The AudioListener lives on this persistent object, so it carries over across scene
		// loads.
		manager.listener = soundObject.AddComponent<AudioListener>();
		manager.musicAudioSource = NewChild<AudioSource>("Music", soundObject.transform);
		// One child is created for each enum value except None; its object name and soundName are
		// both the value's name. A new MenuSoundType member therefore gets its own child without
		// further code.
		foreach (MenuSoundType type in System.Enum.GetValues(typeof(MenuSoundType)))
		{
			if (type == MenuSoundType.None)
				continue;
			MenuSound sound = NewChild<MenuSound>(type.ToString(), soundObject.transform);
			sound.type = type;
			sound.soundName = type.ToString();
		}
		soundObject.SetActive(true);
	}
}
