/*
 * Base for every tutorial step, holding the facades, finger and mask its subclasses use.
 * Subclasses override Initailize to resolve their menu and buttons before they are enabled.
 */
using UnityEngine;
/// <summary>
/// Step類別而已, 資料放外面的TutorialFacade裡面, 這個具備共通性且繼承MonoBehaviour的Step類別就只有兩個公共方法和一些公共變數
/// </summary>
public class TutorialStep : MonoBehaviour
{
    [HideInInspector]
    public TutorialGameFacade gameFacade;
    [HideInInspector]
    public MenuFacade menuFacade;

    public FingerType fingerType;
    [HideInInspector]
    public TutorialFinger finger;
    [HideInInspector]
    public TutorialMask mask;

    protected bool booIsComplete = false;

    public bool IsComplete
    {
        get { return booIsComplete; }
    }

    public virtual void Initailize()
    {

    }

    public enum FingerType
    {
        drag,
        point,
        /// <summary>
        /// An alias with the same value, so drag and Drag compare equal.
        /// </summary>
        Drag = drag
    }
}
