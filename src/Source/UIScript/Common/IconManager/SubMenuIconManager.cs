/*
 * Wires the sub-menu icons to the selection controller in Awake, then polls each frame until every
 * sub-menu reports it has finished initializing. It then picks the starting icon once and disables
 * itself so Update stops running.
 */
using UnityEngine;

public class SubMenuIconManager : BaseIconManager {

	public MenuManager[]  	subMenus;
	public SubMenuIcon[] 	subMenuIcons;
	
	private bool booHaveInitialized = false;
	
	#region #GetSet
	void Awake()
	{ 
		SetSelectionController(GetComponent<SingleSelectionController>(), subMenuIcons);
	}
	
	public SubMenuIcon[] 	get_Icons() { return subMenuIcons; }
	#endregion
	
	void Update()
	{
		if(!booHaveInitialized)
		{
			for(int i=0;i<subMenus.Length;i++)
			{
				if(!subMenus[i].IsFinishInitialize)
				{
					return ;
				}
			}
			
			// A pending LevelLoader.defaultSubMenuID that is in range brings that menu in and is
			// reset to 0. Otherwise icon 0 is selected.
			if(LevelLoader.instance != null && LevelLoader.instance.defaultSubMenuID < subMenuIcons.Length)
			{
				subMenuIcons[LevelLoader.instance.defaultSubMenuID].BringInMenu();
				LevelLoader.instance.defaultSubMenuID = 0;
			}
			else
			{
				subMenuIcons[0].set_Selected();
			}
			
			booHaveInitialized = true;
			
			enabled = false;
		}
	}
}
