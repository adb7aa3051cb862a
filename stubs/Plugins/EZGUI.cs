// Stand-in for EZ GUI (the AnBSoft UI kit), not the kit itself: written from its callers in
// src/, with only the members they use. Controls keep their text, colour, size, hidden state,
// control state and value; a tap (POINTER_INFO with TAP) given to a control's OnInput reaches
// its input delegates and a button's methodToInvoke on scriptWithMethodToInvoke; a scroll list
// keeps its items in order; a drop reaches the target's OnEZDragDrop. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>One pointer (touch or mouse) event.</summary>
public struct POINTER_INFO
{
    public enum INPUT_EVENT { NO_CHANGE, PRESS, RELEASE, TAP, MOVE, MOVE_OFF, RELEASE_OFF, DRAG }

    public INPUT_EVENT evt;
    public Vector3 devicePos;
    public Vector3 origPos;
    public IUIObject targetObj;

    public POINTER_INFO(INPUT_EVENT evt) { this.evt = evt; devicePos = origPos = Vector3.zero; targetObj = null; }
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public enum EZDragDropEvent { Begin, Update, ON_DROP, Cancelled }

public struct EZDragDropParams
{
    public EZDragDropEvent evt;
    public IUIObject dragObj;
    public POINTER_INFO ptr;

    public EZDragDropParams(EZDragDropEvent evt, IUIObject dragObj, POINTER_INFO ptr) { this.evt = evt; this.dragObj = dragObj; this.ptr = ptr; }
}

public interface IEZDragDrop
{
    object Data { get; set; }
}

public interface IUIObject : IEZDragDrop
{
    GameObject gameObject { get; }
    Transform transform { get; }
}

public interface IUIListObject : IUIObject
{
    int Index { get; set; }
    bool selected { get; set; }
}

public class SpriteManager : MonoBehaviour { }

/// <summary>A sprite: colour, size and hidden state are kept.</summary>
public class SpriteRoot : MonoBehaviour
{
    public bool managed;
    public SpriteManager manager;
    public Color color = Color.white;
    public float width = 1f, height = 1f;
    protected bool hidden;

    public virtual void Hide(bool tf)
    {
        hidden = tf;
        if (renderer != null) renderer.enabled = !tf;
    }
    public bool IsHidden() { return hidden; }
    public virtual void SetColor(Color c) { color = c; }
    public void SetSize(float w, float h) { width = w; height = h; }
}

/// <summary>A sprite with named animations: the animation played is kept.</summary>
public class AutoSpriteBase : SpriteRoot
{
    public string curAnimName = "";
    public int curAnimIndex = -1;
    public int curFrame;
    public bool animating;

    public void PlayAnim(int index) { curAnimIndex = index; curAnimName = index.ToString(); animating = true; }
    public void PlayAnim(int index, int frame) { PlayAnim(index); curFrame = frame; }
    public void StopAnim() { animating = false; }
}

public class PackedSprite : AutoSpriteBase { }

/// <summary>A text mesh: text, colour, font, size and anchor are kept.</summary>
public class SpriteText : MonoBehaviour
{
    public enum Anchor_Pos { Upper_Left, Upper_Center, Upper_Right, Middle_Left, Middle_Center, Middle_Right, Lower_Left, Lower_Center, Lower_Right, Left_Top }

    public string text = "";
    public Color color = Color.white;
    public float characterSize = 1f;
    public Anchor_Pos anchor;
    public TextAsset font;
    public Material fontMaterial;
    bool hidden;

    public string Text { get { return text; } set { text = value ?? ""; } }
    public Color Color { get { return color; } set { color = value; } }
    public void SetColor(Color c) { color = c; }
    public void SetFont(TextAsset newFont, Material fontMat) { font = newFont; fontMaterial = fontMat; }
    public void SetCharacterSize(float size) { characterSize = size; }
    public void Hide(bool tf) { hidden = tf; if (renderer != null) renderer.enabled = !tf; }
    public bool IsHidden() { return hidden; }
}

/// <summary>A control: takes input (OnInput) and hands it to its input delegates.</summary>
public class AutoSpriteControlBase : AutoSpriteBase, IUIObject
{
    protected EZInputDelegate inputDelegate;
    protected bool controlEnabled = true;
    public object data;
    public bool isDraggable;
    public GameObject dropTarget;

    public virtual bool controlIsEnabled { get { return controlEnabled; } set { controlEnabled = value; } }
    public object Data { get { return data; } set { data = value; } }
    public bool IsDraggable { get { return isDraggable; } set { isDraggable = value; } }

    public void AddInputDelegate(EZInputDelegate del) { inputDelegate += del; }
    public void RemoveInputDelegate(EZInputDelegate del) { inputDelegate -= del; }

    public virtual void OnInput(ref POINTER_INFO ptr)
    {
        if (!controlEnabled || hidden) return;
        ptr.targetObj = this;
        if (inputDelegate != null) inputDelegate(ref ptr);
    }

    /// <summary>Ends a drag: a drop on dropTarget reaches its OnEZDragDrop.</summary>
    public void DragDrop(GameObject target)
    {
        dropTarget = target;
        if (target != null)
            target.SendMessage("OnEZDragDrop", new EZDragDropParams(EZDragDropEvent.ON_DROP, this, new POINTER_INFO(POINTER_INFO.INPUT_EVENT.RELEASE)), SendMessageOptions.DontRequireReceiver);
    }

    public void CancelDrag() { dropTarget = null; }
}

public class UIButton : AutoSpriteControlBase
{
    public enum CONTROL_STATE { NORMAL, OVER, ACTIVE, DISABLED }

    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    public POINTER_INFO.INPUT_EVENT whenToInvoke = POINTER_INFO.INPUT_EVENT.TAP;
    public float delay;
    public CONTROL_STATE controlState = CONTROL_STATE.NORMAL;

    public override bool controlIsEnabled
    {
        get { return controlEnabled; }
        set { controlEnabled = value; SetControlState(value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED); }
    }

    public void SetControlState(CONTROL_STATE s) { controlState = s; }

    public override void OnInput(ref POINTER_INFO ptr)
    {
        if (!controlEnabled || hidden) return;
        switch (ptr.evt)
        {
            case POINTER_INFO.INPUT_EVENT.PRESS:
            case POINTER_INFO.INPUT_EVENT.DRAG: SetControlState(CONTROL_STATE.ACTIVE); break;
            default: SetControlState(CONTROL_STATE.NORMAL); break;
        }
        base.OnInput(ref ptr);
        if (ptr.evt == whenToInvoke && scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
            scriptWithMethodToInvoke.Invoke(methodToInvoke, delay);
    }
}

/// <summary>A panel that a panel manager brings in.</summary>
public class UIPanel : MonoBehaviour
{
    public void BringIn() { gameObject.SetActive(true); }
    public void Dismiss() { gameObject.SetActive(false); }
}

public class UIPanelManager : MonoBehaviour
{
    public UIPanel CurrentPanel;
    public int TransitioningPanelCount { get { return 0; } }

    public void BringIn(UIPanel panel)
    {
        if (CurrentPanel != null && CurrentPanel != panel) CurrentPanel.Dismiss();
        CurrentPanel = panel;
        if (panel != null) panel.BringIn();
    }

    public void BringIn(string panelName)
    {
        foreach (UIPanel p in GetComponentsInChildren<UIPanel>(true))
            if (p.name == panelName) { BringIn(p); return; }
    }
}

/// <summary>A button that, when tapped, brings its panel in through its panel manager.</summary>
public class UIBtnChangePanel : UIButton
{
    public UIPanelManager panelManager;
    public string panel = "";

    public override void OnInput(ref POINTER_INFO ptr)
    {
        base.OnInput(ref ptr);
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP || panelManager == null || !controlEnabled || hidden) return;
        panelManager.BringIn(panel);
    }
}

public class UIListItemContainer : AutoSpriteControlBase, IUIListObject
{
    public int index;
    public bool isSelected;
    public int Index { get { return index; } set { index = value; } }
    public bool selected { get { return isSelected; } set { isSelected = value; } }
}

/// <summary>A scrolling list: keeps its items in order and its scroll position (0 to 1).</summary>
public class UIScrollList : MonoBehaviour
{
    readonly List<IUIListObject> items = new List<IUIListObject>();
    float scrollPos;
    public GameObject[] sceneItems = new GameObject[0];

    public int Count { get { return items.Count; } }
    public float ScrollPosition { get { return scrollPos; } set { ScrollListTo(value); } }

    void Start()
    {
        foreach (GameObject go in sceneItems)
        {
            if (go == null) continue;
            IUIListObject item = go.GetComponent<UIListItemContainer>();
            if (item != null) AddItem(item);
        }
    }

    public void AddItem(IUIListObject item) { InsertItem(item, items.Count); }
    public void AddItem(GameObject go) { AddItem(go.GetComponent<UIListItemContainer>()); }
    public void InsertItem(IUIListObject item, int position)
    {
        items.Insert(Mathf.Clamp(position, 0, items.Count), item);
        item.transform.parent = transform;
        Reindex();
    }
    public IUIListObject GetItem(int index) { return index >= 0 && index < items.Count ? items[index] : null; }
    public void RemoveItem(int index, bool destroy)
    {
        if (index < 0 || index >= items.Count) return;
        IUIListObject item = items[index];
        items.RemoveAt(index);
        if (destroy) Destroy(item.gameObject);
        Reindex();
    }
    public void ClearList(bool destroy)
    {
        foreach (IUIListObject item in items) if (destroy) Destroy(item.gameObject);
        items.Clear();
    }
    public void ScrollListTo(float pos) { scrollPos = Mathf.Clamp01(pos); }
    public void UpdateCamera() { }

    void Reindex() { for (int i = 0; i < items.Count; i++) items[i].Index = i; }
}

/// <summary>A bar: keeps its value (0 to 1), size and hidden state.</summary>
public class UIProgressBar : AutoSpriteControlBase
{
    float value;
    public float Value { get { return value; } set { this.value = Mathf.Clamp01(value); } }
}

/// <summary>The input manager: hands pointer events to controls.</summary>
public class UIManager : MonoBehaviour
{
    static UIManager manager;

    public static UIManager instance
    {
        get
        {
            if (manager == null) manager = FindObjectOfType(typeof(UIManager)) as UIManager ?? new GameObject("UIManager").AddComponent<UIManager>();
            return manager;
        }
    }

    public IUIObject target;

    /// <summary>Moves the pointer's target from one control to another (a drag taken over by another control).</summary>
    public void Retarget(IUIObject oldTarget, IUIObject newTarget) { if (target == null || target == oldTarget) target = newTarget; }
}
