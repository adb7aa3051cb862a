/*
 * Tutorial step that asks the player to move the main player near moveTarget. Awake hides the
 * target's marker mesh and OnEnable shows it. UpdateStep guides with a drag or point finger until
 * the player is inside targetRange, then hides the marker and ends. While action 2 runs, the
 * finger is hidden.
 */
using UnityEngine;

public class GameMoveStep : GameTutorialStep
{
	public Transform moveTarget;
	public float targetRange = 2.0f;
    private Renderer targetRenderer;

	void OnEnable()
	{
		finger.ChangeToGameSetting();
		if(targetRenderer != null)
			targetRenderer.enabled = true;
	}
	
    protected override void Awake()
    {
        base.Awake();
        targetRenderer = moveTarget.GetComponentInChildren<MeshRenderer>();
		if(targetRenderer != null)
        	targetRenderer.enabled = false;
    }
	
	protected override void UpdateStep()
	{
		if((moveTarget.position - mainPlayer.trans.position).sqrMagnitude < targetRange*targetRange)
		{
			if(targetRenderer != null)
				targetRenderer.enabled = false;
			booIsComplete = true;
			enabled = false;
		}else
		{
			if(mainPlayer.GetActionNow() == 2)
			{
				finger.Hide(true);
			}else
			{
				gameFacade.SetHintText(hintTextID);
				if(fingerType == FingerType.Drag)
					finger.SetDragFinger(mainPlayer.trans.position, moveTarget.position);
				else
					finger.SetPointFinger(moveTarget.position);
			}
		}
	}
}
