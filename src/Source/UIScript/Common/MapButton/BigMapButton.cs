/*
 * Map button where a first press selects it, plays the click sound and raises selectedEvent. A
 * second press while it is already selected starts battle through goBattleEvent when it is
 * unlocked and goBattleEvent is set. With Ver_OpenBigMap on, that press otherwise shows text 237
 * for maps 205 and up in the 50MB build, or else a Yes/No prompt whose Yes runs
 * CheckCanOpenNextStage.
 */
using UnityEngine;

public class BigMapButton : MapIconButton {

	public delegate void SelectedEvent(BigMapButton bigMapButton);
	public SelectedEvent selectedEvent;
	
	public int smallMapID;
	
	public MapPathNode targetNode;
	
	protected override void OnDestroy() 
	{
		base.OnDestroy();
		selectedEvent = null;
	}
	
	public override void set_Selected()
	{
        if(IsSelecting())
        {
			if ( VersionControl.Ver_OpenBigMap ) {
	            if(!IsLocked && goBattleEvent != null)
	            {
					if(selectedEvent != null)
					{
						selectedEvent(this);
					}
				
	                goBattleEvent();
	            }
				else if(VersionControl.Use50MBVersion && neededMapID >= 205)
				{
					MessageBox.Instance.AddMessage(TextTable.get_UITextByID(237), MessageWindowType.OK, null, null);
				}
				else
				{
					MessageBox.Instance.AddMessage(TextTable.get_UITextByID(226), MessageWindowType.YesNo, CheckCanOpenNextStage, null);
				}
			} else {
				if(!IsLocked && goBattleEvent != null)
		        {
		            goBattleEvent();
		        }
			}
        }
        else
        {
            base.set_Selected();
            MenuSoundManager.instance.PlayMenuSound(MenuSoundType.click);

            if(selectedEvent != null)
			{
				selectedEvent(this);
			}
		}
	}
	
	/// <summary>
	/// Hide receives the negation, so true shows the checked-state sprite and false hides it.
	/// </summary>
	public void SetOverTakeTate(bool state)
	{
		properties.Hide(PropertySprite.IconProperty.checkedState,!state);
	}
}
