/*
 * Base for icon managers that register a set of SelectableIconButton icons with a
 * SingleSelectionController. Subclasses collect their icons and call SetSelectionController once.
 * HideMySelection then forwards to the stored controller.
 */
using UnityEngine;

[RequireComponent(typeof(SingleSelectionController))]
public class BaseIconManager : MonoBehaviour {

    public GameObject iconParent;
	protected SingleSelectionController selectionController;
	
    protected void SetSelectionController(SingleSelectionController _selectionController, SelectableIconButton[] icons)
	{
		// With a null controller it only logs the object and its parent names and returns. No icon
		// is wired and selectionController keeps its previous value.
		if(_selectionController == null)
		{
			Debug.LogWarning("selectionController == null in " + gameObject.name);
			Debug.LogWarning("selectionController == null in " + gameObject.transform.parent.gameObject.name);
			return ;
		}
		
		selectionController = _selectionController;
		
		// Each icon gets the controller reference and is then added to the controller, so the two
		// sides point at each other.
		for(int i=0;i<icons.Length;i++)
		{
			icons[i].selectionController = selectionController;
			
			selectionController.Add_Button(icons[i]);
		}
    }
	
	public void HideMySelection(bool hideOthers)
	{
		selectionController.HideMySelection(hideOthers);
	}
}
