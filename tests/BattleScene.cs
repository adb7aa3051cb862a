using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// What the battle scene ("03_Game") and a stage scene hold, built for the tests, and a battle
/// started the way the game starts it: after Boot(), set the party (Party), then Start(stage):
/// LevelLoader.Load_Game(stage) loads "03_Game", whose objects are built when it is loaded;
/// StartGame loads the stage additively, whose objects are built in turn; the frames run until
/// the first area has started (StateControl.isPlaying). A reload (retry) builds them again.
/// </summary>
public static class BattleScene
{
    /// <summary>A spawn point (MonsterSpawnData) of an area's wave: the monster (BadGuy id), how
    /// many in turn (the next when one dies), where (from the area), the delays; bornCD &lt; 0
    /// spawns the first one when the area is shown, before it starts.</summary>
    public class Spawn
    {
        public int monster = 1001;
        public int count = 1;
        public Vector3 at = new Vector3(3f, 0f, 0f);
        public float bornCD = 0f;
        public float rebornCD = 0f;
        public bool bornEffect = false;
        public int wave = 1;
        /// <summary>The wave that starts this one when it ends (0: none, wave 1 starts with the area).</summary>
        public int afterWave = 0;

        public Spawn() { }
        public Spawn(int monster, int count = 1, float x = 3f, float z = 0f)
        {
            this.monster = monster;
            this.count = count;
            at = new Vector3(x, 0f, z);
        }
    }

    /// <summary>An area of the stage (Area01…): its place, its spawn points and its rules.</summary>
    public class Area
    {
        public Vector3 position = Vector3.zero;
        public Spawn[] spawns = new Spawn[0];
        public Type[] rules = { typeof(WinbyDestroyAll) };
        /// <summary>Called with the area's object once it is built (rule settings, stories…).</summary>
        public Action<GameObject> setup;

        public Area(params Spawn[] spawns) { this.spawns = spawns; }
    }

    /// <summary>A stage scene: its name (as on the small map, "Level0" + stage id), the rules on
    /// its RootArea and its areas.</summary>
    public class Stage
    {
        public string name = "Level0101";
        public Type[] rootRules = { typeof(LosebyAllPCDead) };
        public Area[] areas;
        /// <summary>Called with each skill prefab of the SkillList (named by its effect id: SkillData, its receiver, SkillManager) once built.</summary>
        public Action<GameObject> skill;

        public Stage(params Area[] areas) { this.areas = areas; }
    }

    /// <summary>The layer of the heroes' skills' hit volumes: the project's physics settings let it meet only the monsters' bodies.</summary>
    public const int HeroHitLayer = 31;

    /// <summary>The character template (StartGame/MonsterCreator.DefaultModelTarget).</summary>
    public static GameObject CharaTemplate { get; private set; }
    /// <summary>The stage being played.</summary>
    public static Stage Current { get; private set; }

    const string HeroModelPath = "GamePrefab/Models/GoodGuy/";
    static LevelLoader loader;
    static Transform[] effects;
    static GameObject[] skills;
    static readonly Dictionary<int, Animation> monsterModels = new Dictionary<int, Animation>();

    /// <summary>Makes these heroes (GoodGuy ids, each as a new hero gets them) the save's PCs and team, in order.</summary>
    public static List<PC> Party(params int[] heroes)
    {
        // Cleared first: team entries are indexes into this list, so it must hold only these
        // heroes, in order.
        PlayerData.PCList.Clear();
        for (int i = 0; i < PlayerData.team.Length; i++)
        {
            // With Party(0, 9), team slots 0 and 1 point at PCList[0] and PCList[1] and every
            // other slot is -1. Heroes past the team's length are left out.
            PlayerData.team[i] = i < heroes.Length ? i : -1;
            if (i < heroes.Length)
                PlayerData.PCList.Add(PlayerData.BuildPCData(heroes[i], false));
        }
        return PlayerData.PCList;
    }

    public static void Start(params Area[] areas) { Start(new Stage(areas)); }

    /// <summary>Loads the battle of this stage as the game does and runs until its first area has started.</summary>
    public static void Start(Stage stage)
    {
        Prepare(stage);
        LevelLoader.instance.Load_Game(stage.name);
        // The test fails here, rather than going on, when the first area never starts.
        Assert.True(UnityHost.RunUntil(() => StateControl.isPlaying, 300), "the first area did not start");
    }

    /// <summary>From now on in this run of the game, "03_Game" and this stage are built whenever the
    /// game loads them (Start, a retry, a battle the small map opens: name the stage as it does).</summary>
    public static void Prepare(Stage stage)
    {
        // Set before BuildAssets, which hands each skill prefab to this stage's skill callback.
        Current = stage;
        loader = LevelLoader.instance;
        BuildAssets();
        // Removing first keeps a single subscription when Prepare runs again. Removing a handler
        // that is not subscribed does nothing.
        UnityHost.LevelLoaded -= OnLevelLoaded;
        UnityHost.LevelLoaded += OnLevelLoaded;
    }

    static void OnLevelLoaded(string level)
    {
        // The handler belongs to the LevelLoader seen in Prepare. Once the game has booted again,
        // it unsubscribes itself instead of building into the new run.
        if (LevelLoader.instance == null || LevelLoader.instance != loader)
        {
            UnityHost.LevelLoaded -= OnLevelLoaded; // another run of the game
            return;
        }
        // Any other scene, or a stage with another name, is left as loaded.
        if (level == LevelLoader.gameBuildSceneName)
            BuildBattleScene();
        else if (Current != null && level == Current.name)
            BuildStageScene(Current);
    }

    // ---- the battle scene ----

    static void BuildBattleScene()
    {
        // The main camera, under the spot the battle moves, with the touch control and the battle's state.
        GameObject spot = new GameObject("CameraSpot");
        // Inactive until every FingerControl field and the StateControl are on it, so their Awake
        // and OnEnable run with the fields filled.
        GameObject cam = Inactive("Main Camera", spot.transform);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        FingerControl finger = cam.AddComponent<FingerControl>();
        finger.Line = Child("Line", cam.transform).transform;
        finger.LineEnd = Child("LineEnd", finger.Line).transform;
        finger.LineEndSpot = Child("LineEndSpot", finger.LineEnd);
        finger.LineBrightPC = Child("LineBrightPC", finger.Line).AddComponent<MeshRenderer>();
        finger.LineBrightEnemy = Child("LineBrightEnemy", finger.Line).AddComponent<MeshRenderer>();
        finger.LineBrightMove = Child("LineBrightMove", finger.Line).AddComponent<MeshRenderer>();
        finger.HPBarSelected = Child("HPBarSelected", cam.transform).transform;
        cam.AddComponent<StateControl>();

        BuildGUICamera();

        // The manager gets a copy on each load, so its array is its own and the shared one is
        // still whole for a reload.
        new GameObject("EffectManager").AddComponent<EffectManager>().Effects = (Transform[])effects.Clone();

        GoodGuyModelListStr models = new GameObject("GoodGuyModelList").AddComponent<GoodGuyModelListStr>();
        models.GoodGuyPath = HeroModelPath;
        // Entry i is "Hero" + i, so GoodGuyPath + ModelList[i] is the resource key BuildAssets set
        // for model id i.
        for (int i = 0; i < models.ModelList.Length; i++)
            models.ModelList[i] = "Hero" + i;

        // Like the effects, a fresh copy of the shared array.
        new GameObject(SkillList.GameObjectName).AddComponent<SkillList>().ModelList = (GameObject[])skills.Clone();

        cam.SetActive(true);
        // Made last, once the camera, the GUI and the lists above exist.
        new GameObject("StartGame").AddComponent<StartGame>().DefaultModelTarget = CharaTemplate;
    }

    /// <summary>
    /// The order is the state index: window i goes in GUICamera.state_list[i], so the
    /// GUICamera.STATE_… numbers must follow this order.
    /// </summary>
    static readonly Type[] windows =
    {
        typeof(GUIBlackScreen), typeof(GUINormalIcons), typeof(GUISkill), typeof(GUIPause), typeof(GUIDialog),
        typeof(GUIGameClear), typeof(GUIGameOver), typeof(GUIStartWhenRetry), typeof(GUIColdTimeHalf),
        typeof(GUIHeroRevive), typeof(GUIExtraPauseCPBuyGold), typeof(GUIExtraPauseCPDoubleGold),
        typeof(GUIExtraPauseCPUnLockGod), typeof(GUIReturnMain),
    };

    /// <summary>The GUI camera and its windows (GUICamera states 0-13), each with its fields.</summary>
    static void BuildGUICamera()
    {
        GameObject go = Inactive("GUICamera", null);
        go.transform.position = Vector3.up * 100f;  // apart from the stage: its rays meet only the GUI
        go.AddComponent<Camera>();
        GUICamera gui = go.AddComponent<GUICamera>();
        for (int i = 0; i < windows.Length; i++)
        {
            GameObject w = Inactive(windows[i].Name, go.transform);
            // These components go on before the window's own component, so they are there when it
            // is added.
            if (windows[i] == typeof(GUIBlackScreen)) w.AddComponent<MeshRenderer>();
            if (windows[i] == typeof(GUIGameClear)) w.AddComponent<AudioSource>();
            // Every type listed must derive from GUIDefault, or this cast throws.
            gui.state_list[i] = (GUIDefault)w.AddComponent(windows[i]);
            FillWindow(gui.state_list[i]);
        }
        // Woken only after every window is built and filled.
        go.SetActive(true);
    }

    /// <summary>Sizes of the window fields the scene sets and the code leaves unsized.</summary>
    static readonly Dictionary<string, int> arraySizes = new Dictionary<string, int> { { "PCLV", 4 }, { "ExCPBuyGoldString", 9 } };

    /// <summary>
    /// Gives a window's object fields (its buttons, texts, renderers, parts) an object each under it;
    /// the parts' own fields point back at the window or at its part of that type, and a part's
    /// text or renderer (an engine or EZ GUI component) is on the part itself.
    /// </summary>
    static void FillWindow(GUIDefault window)
    {
        List<Component> parts = new List<Component>();
        // DeclaredOnly: only the fields of the window's own class, not those it inherits.
        foreach (FieldInfo f in window.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            // Arrays of parts are filled here. A single part field is set below only while it is
            // empty; the cast to UnityEngine.Object makes == treat a destroyed object as empty
            // too.
            if (f.FieldType.IsArray && IsPart(f.FieldType.GetElementType()))
            {
                Array a = (Array)f.GetValue(window);
                int size;
                // A null or empty array is remade at the size listed for its field name, otherwise
                // at 0 and so left empty. PCLV, for example, gets four parts, PCLV0 to PCLV3. An
                // array the code already sized keeps its length and gets new parts.
                if (a == null || a.Length == 0)
                    a = Array.CreateInstance(f.FieldType.GetElementType(), arraySizes.TryGetValue(f.Name, out size) ? size : 0);
                for (int i = 0; i < a.Length; i++)
                    a.SetValue(NewPart(f.FieldType.GetElementType(), f.Name + i, window.transform, parts), i);
                f.SetValue(window, a);
            }
            else if (IsPart(f.FieldType) && f.GetValue(window) as UnityEngine.Object == null)
                f.SetValue(window, NewPart(f.FieldType, f.Name, window.transform, parts));
        }
        foreach (Component part in parts)
        {
            // Only the game's own components are linked. Transforms and engine or EZ GUI
            // components are left as they are.
            if (part is Transform || part.GetType().Assembly != typeof(StartGame).Assembly) continue;
            foreach (FieldInfo f in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // Only component-typed fields that are still empty.
                if (!typeof(Component).IsAssignableFrom(f.FieldType) || f.GetValue(part) as UnityEngine.Object != null) continue;
                // The window comes first; otherwise the first part of that type, in the order the
                // fields were read.
                Component found = f.FieldType.IsInstanceOfType(window) ? window : parts.Find(f.FieldType.IsInstanceOfType);
                // When nothing is found, an engine or library component is added to the part
                // itself, with a MeshRenderer for a plain Renderer field. A Transform or a game
                // type stays null. Components added here are not in parts, so they are never
                // linked in turn.
                if (found == null && !typeof(Transform).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly != typeof(StartGame).Assembly)
                    found = part.gameObject.AddComponent(f.FieldType == typeof(Renderer) ? typeof(MeshRenderer) : f.FieldType);
                f.SetValue(part, found);
            }
        }
    }

    static bool IsPart(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

    static object NewPart(Type type, string name, Transform parent, List<Component> parts)
    {
        GameObject go = Child(name, parent);
        // Renderer types skip this, since they get their renderer from the AddComponent below.
        if (!typeof(Renderer).IsAssignableFrom(type)) go.AddComponent<MeshRenderer>(); // a GUI part is drawn
        if (type == typeof(GameObject)) return go;
        if (type == typeof(Transform)) return go.transform;
        Component c = go.AddComponent(type == typeof(Renderer) ? typeof(MeshRenderer) : type);
        // Only components are listed, so a GameObject or Transform field is never a link target.
        parts.Add(c);
        return c;
    }

    // ---- the stage scene ----

    static void BuildStageScene(Stage stage)
    {
        // Distinct ids in first-seen order: spawns of 1001, 1002, 1001 give [1001, 1002]. A
        // point's intMonsterID is an index into this list, and ani and DataID follow the same
        // order.
        List<int> monsters = new List<int>();
        foreach (Area area in stage.areas)
            foreach (Spawn s in area.spawns)
                if (!monsters.Contains(s.monster)) monsters.Add(s.monster);

        GameObject creatorObject = new GameObject("MonsterCreator");
        // The creator, the start and the root stay inactive until the whole stage is in place,
        // then wake in that order.
        creatorObject.SetActive(false);
        MonsterCreator creator = creatorObject.AddComponent<MonsterCreator>();
        creator.DefaultModelTarget = CharaTemplate;
        // MonsterModel reuses one model per id until the next Prepare.
        creator.ani = monsters.ConvertAll(MonsterModel).ToArray();
        creator.DataID = monsters.ToArray();

        GameObject start = new GameObject("PlayerStartPosition");
        start.SetActive(false);
        start.AddComponent<AudioSource>();
        // Hero i stands at entry i, so the first hero starts at (-1, 0, 0).
        start.AddComponent<PlayerStartPosition>().playerPosition = new[]
        {
            new Vector3(-1f, 0f, 0f), new Vector3(-1f, 0f, 1f), new Vector3(-2f, 0f, 0f), new Vector3(-2f, 0f, 1f),
        };

        // The ground a touch lands on (layer 28), under the areas.
        GameObject ground = new GameObject("Ground");
        ground.layer = ChaData.AreaColliderLayer;
        BoxCollider floor = ground.AddComponent<BoxCollider>();
        // A centre 0.5 down with height 1 puts the top face at y 0, a 100 m square around the
        // origin.
        floor.center = Vector3.down * 0.5f;
        floor.size = new Vector3(100f, 1f, 100f);

        GameObject root = new GameObject(MapData.rootAreaName);
        root.SetActive(false);
        root.tag = "RootArea";
        root.AddComponent<CameraDefault>();
        foreach (Type rule in stage.rootRules)
            root.AddComponent(rule);
        for (int a = 0; a < stage.areas.Length; a++)
        {
            Area area = stage.areas[a];
            // Numbered from 1: index 0 is area number 1, padded to areaCountLength digits.
            GameObject areaObject = Child(MapData.areaName + MapData.NumtoString(a + 1, MapData.areaCountLength), root.transform);
            areaObject.transform.position = area.position;
            foreach (Type rule in area.rules)
                areaObject.AddComponent(rule);
            Transform group = Child("Wave Group", areaObject.transform).transform;
            group.gameObject.AddComponent<WaveManager>();
            foreach (Spawn s in area.spawns)
            {
                // Wave 1 is "Wave01", the name the tests look up under "Wave Group".
                string waveName = "Wave" + MapData.NumtoString(s.wave, 2);
                Transform wave = group.Find(waveName);
                // A wave's first spawn makes it, so only that spawn's afterWave counts. Later
                // spawns of the same wave only add points.
                if (wave == null)
                {
                    wave = Child(waveName, group).transform;
                    wave.gameObject.AddComponent<MonsterSpawn>().intOtherWaveID = s.afterWave;
                }
                MonsterSpawn waveSpawn = wave.GetComponent<MonsterSpawn>();
                // Points are numbered within the wave from 1: Point01, Point02…
                GameObject point = Child("Point" + MapData.NumtoString(waveSpawn.points.Count + 1, 2), wave);
                // at is taken from the area's position: an area at (20, 0, 0) with at (8, 0, 0)
                // puts the point at (28, 0, 0).
                point.transform.position = area.position + s.at;
                point.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
                MonsterSpawnData data = point.AddComponent<MonsterSpawnData>();
                // This is the index into the creator's list, not the BadGuy id.
                data.intMonsterID = monsters.IndexOf(s.monster);
                data.intMonsterNum = s.count;
                data.floBornCDTime = s.bornCD;
                data.floRebornCDTime = s.rebornCD;
                data.booBornEffect = s.bornEffect;
                waveSpawn.points.Add(data);
            }
            // Runs with the area's rules and waves in place and the root still inactive, so its
            // settings are in before anything wakes.
            if (area.setup != null)
                area.setup(areaObject);
        }

        creatorObject.SetActive(true);
        start.SetActive(true);
        root.SetActive(true);
    }

    // ---- assets: models, the character template, effects and skills ----

    static void BuildAssets()
    {
        // Global and lasting for the whole run: layer 31 meets only the monsters' collider layer,
        // not even itself.
        for (int layer = 0; layer < 32; layer++)     // the project's layer collision matrix
            Physics.IgnoreLayerCollision(HeroHitLayer, layer, layer != ChaData.MonsterColliderLayer);
        // Emptied so monster models are made anew for each Prepare. Below, every class's model id
        // of every hero becomes a resource; a shared id overwrites the same key.
        monsterModels.Clear();
        foreach (GoodGuy hero in GoodGuyTable.data.Values)
            foreach (int id in new[] { hero.modelID, hero.secondClassModelID, hero.thirdClassModelID })
                UnityHost.SetResource(HeroModelPath + "Hero" + id, NewModel("Hero" + id).gameObject);

        CharaTemplate = NewCharaTemplate();

        // One prefab per effect index.
        effects = new Transform[EffectManager.Effect_Max];
        for (int i = 0; i < effects.Length; i++)
        {
            GameObject effect = UnityHost.NewPrefab("Effect" + i);
            effect.AddComponent<DestroyWhenSet>();
            // Only the HP bar gets the five coloured bars the tests find by name.
            if (i == EffectManager.Effect_HpBar)
                foreach (string bar in new[] { "Green", "Red", "Yellow", "Blue", "White" })
                    Part(bar + "Bar", effect.transform);
            effects[i] = effect.transform;
        }

        List<GameObject> skillPrefabs = new List<GameObject>();
        foreach (ActiveSkill skill in ActiveSkillTable.data.Values)
        {
            // Skills sharing an effect id share one prefab, made for the first of them.
            if (skillPrefabs.Exists(p => p.name == skill.effectID)) continue;
            GameObject prefab = UnityHost.NewPrefab(skill.effectID);
            prefab.AddComponent<SkillData>();
            // The receiver is the game type named effect id + "RE". It is added between SkillData
            // and SkillManager, and only when it exists.
            Type receiver = typeof(StartGame).Assembly.GetType(skill.effectID + "RE");
            if (receiver != null)
                prefab.AddComponent(receiver);
            prefab.AddComponent<SkillManager>();
            if (Current.skill != null)
                Current.skill(prefab);
            skillPrefabs.Add(prefab);
        }
        skills = skillPrefabs.ToArray();
    }

    /// <summary>A model: its animations by name, the bones skills attach to and the skinned mesh.</summary>
    static Animation NewModel(string name)
    {
        GameObject model = UnityHost.NewPrefab(name);
        Animation animation = model.AddComponent<Animation>();
        ModelAniString names = model.AddComponent<ModelAniString>();
        names.ani_Idle = "idle";
        names.ani_Move = "move";
        names.ani_Dead = "dead";
        names.ani_Win = "win";
        names.ani_LVUp = "lvup";
        names.ani_Atk = new[] { "atk1", "atk2", "atk3" };
        // Matches the three attack names above.
        names.ani_AtkCount = 3;
        GoodGuyBodyLocation body = model.AddComponent<GoodGuyBodyLocation>();
        body.bip01 = Part("Bip01", model.transform).transform;
        body.head = Part("Head", body.bip01).transform;
        body.rightHand = Part("RightHand", body.bip01).transform;
        body.leftHand = Part("LeftHand", body.bip01).transform;
        body.SkinnedMeshPos = Part("Mesh", model.transform).AddComponent<SkinnedMeshRenderer>();
        return animation;
    }

    static Animation MonsterModel(int badGuyID)
    {
        Animation model;
        // One model per BadGuy id, shared by every spawn of it.
        if (!monsterModels.TryGetValue(badGuyID, out model))
            monsterModels[badGuyID] = model = NewModel("Monster" + badGuyID);
        return model;
    }

    /// <summary>The character template: ChasDefault and its parts, CharaAnimation, sound, HP bar.</summary>
    static GameObject NewCharaTemplate()
    {
        GameObject chara = UnityHost.NewPrefab("Chara");
        ChasDefault links = chara.AddComponent<ChasDefault>();
        chara.AddComponent<CharaAnimation>();
        links.trans = chara.transform;
        links.charaRigid = chara.AddComponent<Rigidbody>();
        links.charaRigid.drag = 10f;
        links.charaCollider = chara.AddComponent<CapsuleCollider>();
        links.soundController = chara.AddComponent<ChaSoundController>();
        links.hpBar = chara.AddComponent<HPBar>();
        links.targetModel = Part("Model", chara.transform).transform;
        links.selectGreen = Part(ChaData.selectGreenName, chara.transform).transform;
        links.selectRed = Part(ChaData.selectRedName, chara.transform).transform;
        links.shadow = Part(ChaData.shadowName, chara.transform).transform;
        GameObject body = Part("BSPCollider", chara.transform);
        links.BSPColliderCapsule = body.AddComponent<CapsuleCollider>();
        links.BSPCollider = body.AddComponent<ChaColliderAutoOffset>();
        GameObject finger = Part("FingerCollider", chara.transform);
        links.fingerCollider = finger.AddComponent<BoxCollider>();
        finger.AddComponent<FingerColliderPoint>();
        links.fingerColliderTrans = finger.transform;
        GameObject sphere = Part("FingerCollider", chara.transform);
        sphere.AddComponent<SphereCollider>();
        sphere.AddComponent<FingerColliderPoint>();
        links.SpherefingerColliderTrans = sphere.transform;
        return chara;
    }

    // ---- what the tests look at ----

    /// <summary>The monsters on the field (under ChaRoot[4]).</summary>
    public static List<EnemyControl> Monsters()
    {
        List<EnemyControl> list = new List<EnemyControl>();
        // Empty before the characters' roots exist. Only direct children with an EnemyControl
        // count.
        if (ChaData.ChaRoot != null && ChaData.ChaRoot[4] != null)
            foreach (Transform t in ChaData.ChaRoot[4])
                if (t.GetComponent<EnemyControl>() != null) list.Add(t.GetComponent<EnemyControl>());
        return list;
    }

    /// <summary>Whether the GUI camera shows this window (GUICamera.STATE_…).</summary>
    public static bool Shows(int state)
    {
        GUICamera gui = UnityEngine.Object.FindObjectOfType<GUICamera>();
        // activeSelf means a window counts as shown by its own flag, even while its camera is
        // inactive. The result is false when there is no GUI camera.
        return gui != null && gui.state_list[state].gameObject.activeSelf;
    }

    public static GUIDefault Window(int state)
    {
        // Throws when no GUICamera exists.
        return UnityEngine.Object.FindObjectOfType<GUICamera>().state_list[state];
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        // At the parent's origin, or at the world origin when there is no parent.
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    /// <summary>A part of a prefab (an asset too).</summary>
    static GameObject Part(string name, Transform parent)
    {
        GameObject go = UnityHost.NewPrefab(name);
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        return go;
    }

    static GameObject Inactive(string name, Transform parent)
    {
        GameObject go = Child(name, parent);
        go.SetActive(false);
        return go;
    }
}
