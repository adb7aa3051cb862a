using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public abstract partial class GameTest
{
    /// <summary>
    /// The menu scenes the test classes share, with the objects the game finds in them when it loads them
    /// (a scene is an engine asset and loads empty): the kept base menu of 01.5_BuildMenuData, the small and
    /// big maps, the pieces they are made of, and the input a finger gives a menu button through EZ GUI.
    /// (Nested in GameTest for its NewChild; the test files take it in with <c>using static GameTest.MenuScene</c>.)
    /// </summary>
    public static class MenuScene
    {
        // ---- scene 01.5_BuildMenuData ----

        /// <summary>
        /// Scene 01.5_BuildMenuData: the base menu (BaseMenuSetting), kept across scenes: the money store with the
        /// market's product list, MenuDataCenter with the hero data prefab and its skill bag, the hero model builder,
        /// the equipment store and its stock, the player's bag, the button back to the main menu and the GM console
        /// with its stage and achievement windows. <paramref name="more"/> adds a test's own objects before they wake.
        /// </summary>
        public static void BuildMenuData(Action<GameObject> more = null)
        {
            GameObject root = new GameObject("BaseMenuSetting");
            // The root stays inactive while its parts and references are set. That way no Awake or
            // OnEnable runs until SetActive(true), after `more`.
            root.SetActive(false);
            root.tag = "BaseMenuSetting";
            root.AddComponent<SetDontDestoryThis>();

            MoneyStore store = NewChild<MoneyStore>(root, "MoneyStore");
            store.tag = "MoneyStore";
            store.iapProductsParent = NewChild<Transform>(store.gameObject, "Products").gameObject;
            IAPProductList products = NewChild<IAPProductList>(store.iapProductsParent, "Default");
            products.products = new[] { new MoneyProduct { strProductID = "gold_10000", strTitle = "10000 Gold", strPrice = "0.99", intMoney = 10000 } };

            MenuDataCenter center = NewChild<MenuDataCenter>(root, "MenuDataCenter");
            center.tag = "MenuDataCenter";
            GameObject heroPrefab = UnityHost.NewPrefab("CharacterDataAdapter");
            // The hero data object is a prefab, not a scene object. Only its skill bag is built
            // here.
            center.CDAPrefab = heroPrefab.AddComponent<CharacterDataAdapter>();
            center.CDAPrefab.SkillBag = NewBag(heroPrefab, "SkillBag", ItemTable.ItemType.ActiveSkill, ItemTable.ItemType.PassiveSkill);
            center.characterBuilder = NewChild<CharacterBuilder>(root, "CharacterBuilder");
            // The character builder is given an empty array of big model ids.
            center.characterBuilder.bigModelID = new int[0];
            center.equipStore = NewChild<EquipStore>(root, "EquipStore");
            center.equipStore.storeItemBag = NewBag(center.equipStore.gameObject, "StoreBag", ItemTable.ItemType.Equip, ItemTable.ItemType.Props);
            center.playerItemBag = NewBag(root, "PlayerBag", ItemTable.ItemType.Equip, ItemTable.ItemType.Props);

            GoToSubMenuButton back = NewButton<GoToSubMenuButton>(NewChild<Transform>(root, "BackToMainController").gameObject, "BackToMain");
            back.subMenu = GoToSubMenuButton.SubMenuList.Main;

            GMCommand gm = NewChild<GMCommand>(root, "GMCommand");
            NewChild<Transform>(gm.gameObject, "BG");
            gm.stageGMCommand = gm.gameObject.AddComponent<StageSelectGMInfo>();
            gm.equipCollectionInfo = gm.gameObject.AddComponent<GMEquipCollectionInfo>();

            if (more != null) more(root);
            root.SetActive(true);
        }

        /// <summary>A bag of small bags, one for each item type, each its own object under the bag's.</summary>
        public static BigItemBag NewBag(GameObject parent, string name, params ItemTable.ItemType[] types)
        {
            BigItemBag bag = NewChild<BigItemBag>(parent, name);
            // The bag gets one small bag for each type given, in the order given.
            bag.smallBag = Array.ConvertAll(types, type =>
            {
                SmallItemBag small = NewChild<SmallItemBag>(bag.gameObject, type.ToString());
                small.allowedType = type;
                return small;
            });
            return bag;
        }

        /// <summary>
        /// The window of a completed achievement: its texts, its icon, its shared marks, its Facebook button and
        /// its close ("next") button.
        /// </summary>
        public static GUIAchievement NewAchievementWindow(GameObject parent)
        {
            GUIAchievement window = NewChild<GUIAchievement>(parent, "GUIAchievement");
            window.achString = NewText(window.gameObject, "Name");
            window.rewardString = NewText(window.gameObject, "Reward");
            window.achContentString = NewText(window.gameObject, "Content");
            window.shareString = NewText(window.gameObject, "Share");
            window.achIcon = NewChild<PackedSprite>(window.gameObject, "Icon");
            window.facebookCheck = NewChild<PackedSprite>(window.gameObject, "FacebookCheck");
            window.twitterCheck = NewChild<PackedSprite>(window.gameObject, "TwitterCheck");
            // Facebook and Cancel call OnButtonRelease through their EZ GUI button.
            window.facebookIcon = NewButton<ButtonFacebook>(window.gameObject, "Facebook", "OnButtonRelease").gameObject;
            NewButton<ButtonCancel>(window.gameObject, "Cancel", "OnButtonRelease");
            return window;
        }

        /// <summary>A text that takes the font of the language chosen.</summary>
        static SpriteText NewText(GameObject parent, string name)
        {
            SpriteText text = NewChild<SpriteText>(parent, name);
            text.gameObject.AddComponent<LanguageChanger>();
            return text;
        }

        // ---- the maps ----

        /// <summary>
        /// Loads the small map of a chapter (from the menus, or by the given call) and gives back its manager. Its
        /// scene, built by <paramref name="scenes"/> each time the game loads it: the maps of chapters 1-9 (stages
        /// 101-105, 201-206 ... each to its final stage, then its hidden ones), each with its stage icons and,
        /// unless left out, four hero movers.
        /// </summary>
        public static SmallMapMenuManager LoadSmallMap(Dictionary<string, Action> scenes, int smallMapID, Action load = null, bool movers = true)
        {
            SmallMapMenuManager smallMap = null;
            // The builder is registered again on each call and captures this call's smallMap. The
            // manager returned is therefore the one from the latest load.
            scenes[LevelLoader.smallMapSceneName] = () =>
            {
                GameObject root = new GameObject("SmallMap");
                root.SetActive(false);
                smallMap = NewChild<SmallMapMenuManager>(root, "SmallMapMenuManager");
                int[] finals = SmallMapMenuManager.chapterFinalStages;
                smallMap.smallMaps = new GameObject[finals.Length];
                for (int chapter = 1; chapter <= finals.Length; chapter++)
                {
                    GameObject map = NewChild<Transform>(root, "SmallMap" + chapter).gameObject;
                    GameObject buttons = NewChild<SmallMapButtonManager>(map, "Stages").gameObject;
                    // A hidden stage belongs to a chapter by its hundreds, so 206 belongs to
                    // chapter 2.
                    int hidden = Array.FindAll(SmallMapMenuManager.hiddenStages, id => id / 100 == chapter).Length;
                    // The stage count is the final's last two digits plus the hidden ones. For
                    // chapter 2 that is 205 → 5 + 1 = 6 stages, 201-206.
                    for (int i = 1; i <= finals[chapter - 1] % 100 + hidden; i++)
                    {
                        // The stage icons sit at x = 50, 100, ... and z = 100, away from the
                        // movers at z = 0. A hero walking toward a stage therefore gets measurably
                        // closer.
                        SmallMapButton stage = NewMapIcon<SmallMapButton>(buttons, "Stage" + i, new Vector3(i * 50, 0, 100));
                        stage.dataID = chapter * 100 + i;
                        // Chapters 1-9 give three-digit ids, so names come out as "Level0101".
                        stage.mapName = "Level0" + stage.dataID;
                    }
                    if (movers)
                    {
                        SmallMapMoverManager manager = NewChild<SmallMapMoverManager>(map, "Movers");
                        manager.mover = new SmallMapMover[4];
                        for (int i = 0; i < 4; i++)
                        {
                            manager.mover[i] = NewChild<SmallMapMover>(manager.gameObject, "Mover" + i);
                            manager.mover[i].transform.position = new Vector3(i * 10, 0, 0);
                        }
                    }
                    smallMap.smallMaps[chapter - 1] = map;
                }
                root.SetActive(true);
            };
            (load ?? (() => LevelLoader.instance.Load_SmallmapMenu(smallMapID)))();
            // A non-null smallMap shows the builder ran for this load. The two extra frames let
            // the map's start-up run before icons are read.
            Assert.True(UnityHost.RunUntil(() => smallMap != null && Application.loadedLevelName == LevelLoader.smallMapSceneName, 30));
            UnityHost.RunFrames(2);
            return smallMap;
        }

        /// <summary>The stage icons of a chapter's small map.</summary>
        public static SmallMapButton[] Stages(SmallMapMenuManager smallMap, int smallMapID)
        {
            // smallMapID is the zero-based chapter index, so index i holds stage (smallMapID + 1)
            // * 100 + i + 1.
            return smallMap.smallMaps[smallMapID].GetComponentInChildren<SmallMapButtonManager>().mapButtons;
        }

        /// <summary>
        /// Loads the big map (from the menus, or by the given call) and gives back its manager. Its scene, built by
        /// <paramref name="scenes"/> each time the game loads it: chapters 1-3 (needing stages 0, 105, 205) at nodes 0,
        /// 3 and 2 of a map path 0-1-2-3 with a long detour 0-4-3; unless left out, the leader (a mover on the path and
        /// the character that follows it).
        /// </summary>
        public static BigMapMenuManager LoadBigMap(Dictionary<string, Action> scenes, Action load = null, bool leader = true)
        {
            BigMapMenuManager bigMap = null;
            scenes[LevelLoader.bigMapSceneName] = () =>
            {
                GameObject root = new GameObject("BigMap");
                root.SetActive(false);
                MapPathNode[] nodes = NewMapPath(root);
                bigMap = NewChild<BigMapMenuManager>(root, "BigMapMenuManager");
                NewBigMapButton(bigMap, 0, 0, nodes[0]);
                NewBigMapButton(bigMap, 1, 105, nodes[3]);
                NewBigMapButton(bigMap, 2, 205, nodes[2]);
                if (leader)
                {
                    bigMap.mapMover = NewChild<MapMover>(root, "MapMover");
                    bigMap.mapMover.mapPath = nodes[0].transform.parent.GetComponent<MapPath>();
                    bigMap.charController = NewChild<BigMapCharController>(root, "Leader");
                    bigMap.charController.mapMover = bigMap.mapMover;
                    bigMap.charController.shadowTrans = NewChild<Transform>(bigMap.charController.gameObject, "Shadow");
                }
                root.SetActive(true);
            };
            (load ?? LevelLoader.instance.Load_BigmapMenu)();
            // The load counts as done only when the manager has chosen a current chapter.
            Assert.True(UnityHost.RunUntil(() => bigMap != null && bigMap.CurMapButton != null, 30));
            UnityHost.Frame();
            return bigMap;
        }

        static MapPathNode[] NewMapPath(GameObject parent)
        {
            MapPath path = NewChild<MapPath>(parent, "MapPath");
            // The nodes 0-3 form a 100-unit square. Node 4 lies 200 units behind node 0 and 300
            // from node 3.
            Vector3[] points = { new Vector3(0, 0, 0), new Vector3(0, 0, 100), new Vector3(100, 0, 100), new Vector3(100, 0, 0), new Vector3(-200, 0, 0) };
            MapPathNode[] nodes = Array.ConvertAll(points, p =>
            {
                MapPathNode node = NewChild<MapPathNode>(path.gameObject, "Point_0");
                node.transform.position = p;
                return node;
            });
            // The links are symmetric: 0-1, 1-2, 2-3, 3-4 and 4-0.
            int[][] links = { new[] { 1, 4 }, new[] { 0, 2 }, new[] { 1, 3 }, new[] { 2, 4 }, new[] { 0, 3 } };
            for (int i = 0; i < nodes.Length; i++)
                nodes[i].nearbyNodes = Array.ConvertAll(links[i], j => nodes[j]);
            return nodes;
        }

        static void NewBigMapButton(BigMapMenuManager bigMap, int smallMapID, int neededMapID, MapPathNode node)
        {
            // A neededMapID of 0 leaves chapter 1 open on a new game. Chapters 2 and 3 open after
            // 105 and 205.
            BigMapButton button = NewMapIcon<BigMapButton>(bigMap.gameObject, "Chapter" + (smallMapID + 1), node.Position);
            button.smallMapID = smallMapID;
            button.neededMapID = neededMapID;
            button.targetNode = node;
        }

        /// <summary>A map icon: its input button and its property icons (selected, checked, locked, boss, treasure).</summary>
        static T NewMapIcon<T>(GameObject parent, string name, Vector3 position) where T : MapIconButton
        {
            T button = NewChild<T>(parent, name);
            button.transform.position = position;
            button.inputDetectButton = button.gameObject.AddComponent<UIButton>();
            button.properties = NewChild<IconPropertyManager>(button.gameObject, "Properties");
            PropertySprite.IconProperty[] kinds = { PropertySprite.IconProperty.selected, PropertySprite.IconProperty.checkedState,
                PropertySprite.IconProperty.lockedState, PropertySprite.IconProperty.bossMap, PropertySprite.IconProperty.treasureMap };
            // There is one prefab for each property kind, so every icon can show any of the five.
            button.properties.properyPrefabs = Array.ConvertAll(kinds, kind =>
            {
                PropertySprite sprite = UnityHost.NewPrefab(kind.ToString()).AddComponent<PropertySprite>();
                sprite.property = kind;
                return sprite;
            });
            return button;
        }

        // ---- buttons and the input EZ GUI gives them ----

        /// <summary>A button of the kind given, with its EZ GUI button to take input.</summary>
        public static T NewButton<T>(GameObject parent, string name) where T : BaseButton
        {
            T button = NewChild<T>(parent, name);
            button.inputDetectButton = button.gameObject.AddComponent<UIButton>();
            return button;
        }

        /// <summary>A menu object with the EZ GUI button that calls it when tapped.</summary>
        public static T NewButton<T>(GameObject parent, string name, string method) where T : MonoBehaviour
        {
            T script = NewChild<T>(parent, name);
            UIButton button = script.gameObject.AddComponent<UIButton>();
            button.scriptWithMethodToInvoke = script;
            button.methodToInvoke = method;
            return script;
        }

        /// <summary>A pointer event on an EZ GUI button, as EZ GUI gives it.</summary>
        static void Pointer(UIButton button, POINTER_INFO.INPUT_EVENT evt)
        {
            // The event carries only its type, so only the event kind reaches OnInput.
            POINTER_INFO ptr = new POINTER_INFO(evt);
            button.OnInput(ref ptr);
        }

        // A press or a tap on a button, the event alone: the game answers in the frames that follow.
        public static void Press(UIButton button) { Pointer(button, POINTER_INFO.INPUT_EVENT.PRESS); }
        public static void Tap(UIButton button) { Pointer(button, POINTER_INFO.INPUT_EVENT.TAP); }
        public static void Press(BaseButton button) { Press(button.inputDetectButton); }
        public static void Tap(BaseButton button) { Tap(button.inputDetectButton); }

        /// <summary>A finger pressing a button (a map icon), and the frame that follows.</summary>
        public static void PressThenFrame(BaseButton button)
        {
            // Map icons answer a press, not a tap. The frame after it lets the game act on the
            // press.
            Press(button);
            UnityHost.Frame();
        }
    }
}
