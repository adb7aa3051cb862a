/*
 * Toggle button for a team drop target: a tap adds a character when the target is empty and
 * removes it otherwise. Initialize must be called first to supply the target and both label
 * strings. Update rewrites the label only when the target's empty state changes or the label is
 * blank.
 */
using UnityEngine;

public class LeaveTeamButton : BaseButton
{
	public SpriteText inOutText;

	private TeamDropTarget dropTarget;

	private string addString;

	private string outString;

	private bool booLastEmptyState = true;

	protected override void OnDestroy()
	{
		base.OnDestroy();
		addString = null;
		outString = null;
		if (inOutText != null)
		{
			inOutText.text = null;
		}
	}

	private void Update()
	{
		if (!(dropTarget == null) && (dropTarget.IsEmpty != booLastEmptyState || inOutText.text == string.Empty))
		{
			if (dropTarget.IsEmpty)
			{
				inOutText.Text = addString;
			}
			else
			{
				inOutText.Text = outString;
			}
			booLastEmptyState = dropTarget.IsEmpty;
		}
	}

	public void Initialize(TeamDropTarget _dropTarget)
	{
		dropTarget = _dropTarget;
		addString = TextTable.get_UITextByID(50);
		outString = TextTable.get_UITextByID(49);
	}

	public override void ProcessInput(ref POINTER_INFO ptr)
	{
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && dropTarget != null)
		{
			if (dropTarget.IsEmpty)
			{
				dropTarget.add_Character();
			}
			else
			{
				dropTarget.sub_Character();
			}
		}
	}
}
