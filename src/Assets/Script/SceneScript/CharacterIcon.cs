/*
 * Shows one character as a selectable icon and reports taps through characterSelectedEvent.
 * Initialize sets the character and the selection controller and hides every overlay. After that,
 * LateUpdate polls the character's TeamState each frame and changes the checked marker only when
 * the state differs from the last one applied.
 */
using UnityEngine;

public class CharacterIcon : SelectableIconButton
{
    public delegate void CharacterSelectedEvent(CharacterIcon characterIcon);
    public CharacterSelectedEvent characterSelectedEvent;

    private CharacterDataAdapter characterInfo;
    /// <summary>
    /// Starts false, so a character already in the team gets its checked marker on the first
    /// LateUpdate.
    /// </summary>
    private bool booLastTeamState = false;

    public CharacterDataAdapter CharacterInfo
    {
        get
        {
            return characterInfo;
        }
        set
        {
            characterInfo = value;
        }
    }

    protected override void OnDestroy()
    {
        characterSelectedEvent = null;
        base.OnDestroy();
        characterInfo = null;
    }

    public void Initialize(CharacterDataAdapter _characterInfo, SingleSelectionController _selectionController)
    {
        SetCharacter(_characterInfo);
        selectionController = _selectionController;
        if (properties != null)
        {
            properties.HideAll(true);
        }
    }

    /// <summary>
    /// Only a TAP selects the icon and plays the click sound, and only when the icon is not yet
    /// selected; the event still fires on every tap, repeats on the selected icon included.
    /// </summary>
    public override void ProcessInput(ref POINTER_INFO ptr)
    {
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP)
        {
            return;
        }

        if (!IsSelecting())
        {
            set_Selected();
            MenuSoundManager.instance.PlayMenuSound(MenuSoundType.click);
        }

        if (characterSelectedEvent != null)
        {
            characterSelectedEvent(this);
        }
    }

    protected override void LateUpdate()
    {
        base.LateUpdate();
        if ((characterInfo != null) && (characterInfo.TeamState != booLastTeamState))
        {
            if (properties != null)
            {
                if (characterInfo.TeamState)
                {
                    properties.Hide(PropertySprite.IconProperty.checkedState, false);
                }
                else
                {
                    properties.Hide(PropertySprite.IconProperty.checkedState, true);
                }
            }
            booLastTeamState = characterInfo.TeamState;
        }
    }

    /// <summary>
    /// Icon IDs 117, 122 and 152 to 155 map in that order to frames 13 to 18, so 153 shows frame
    /// 16; any other ID is used as the frame directly.
    /// </summary>
    public void SetCharacter(CharacterDataAdapter _characterInfo)
    {
        characterInfo = _characterInfo;
        if (_characterInfo.IconID == 117)
        {
            ChangeIcon(0, 0, 13);
        }
        else if (_characterInfo.IconID == 122)
        {
            ChangeIcon(0, 0, 14);
        }
        else if (_characterInfo.IconID == 152)
        {
            ChangeIcon(0, 0, 15);
        }
        else if (_characterInfo.IconID == 153)
        {
            ChangeIcon(0, 0, 16);
        }
        else if (_characterInfo.IconID == 154)
        {
            ChangeIcon(0, 0, 17);
        }
        else if (_characterInfo.IconID == 155)
        {
            ChangeIcon(0, 0, 18);
        }
        else
        {
            ChangeIcon(0, 0, _characterInfo.IconID);
        }
    }

    /// <summary>
    /// After the base hide has handled the icon and its selection marker, this switches every
    /// overlay, so showing the icon again reveals each overlay that exists, whatever state it had
    /// before.
    /// </summary>
    public override void Hide(bool hideState)
    {
        base.Hide(hideState);
        if (properties != null)
        {
            properties.HideAll(hideState);
        }
    }
}
