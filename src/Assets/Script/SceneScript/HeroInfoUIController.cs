/*
 * Fills the hero panel from a CharacterDataAdapter: experience bar, level, attack and defense
 * text, stage model and equipment icons. UpdateHeroInfo is the main entry and falls back to
 * ClearHeroInfo on null. UpdateEquip can be called on its own after an equipment change and also
 * refreshes attack and defense. Initialize must run first so heroStage has its builder.
 */
using UnityEngine;

public class HeroInfoUIController : MonoBehaviour
{
    public ItemIconManager equipIconManager;
    public EXPBar expBar;
    public SpriteText lvText;
    public SpriteText protectValueText;
    public SpriteText attackValueText;
    public HeroStage heroStage;

    public void Initialize(CharacterBuilder characterBuilder)
    {
        heroStage.Initialize(characterBuilder);
    }

    /// <summary>
    /// Adds the handler to every equipment icon; because these are multicast delegates, calling
    /// this twice subscribes the handler twice.
    /// </summary>
    public void AddEquipSelectedEvent(ItemIcon.ItemSelectedEvent _selectedEvent)
    {
        ItemIcon[] equipIcons = equipIconManager.Icons;
        for (int i = 0; i < equipIcons.Length; i++)
        {
            equipIcons[i].selectedEvent += _selectedEvent;
        }
    }
    
    public void UpdateHeroInfo(CharacterDataAdapter characterInfo)
    {
        if (characterInfo == null)
        {
            ClearHeroInfo();
            return;
        }
        
        
        if (expBar != null)
        {
            // EXP becomes the bar's target value, and the level decides whether the max picture
            // appears.
            expBar.Reset(characterInfo.EXP,characterInfo.Level);
        }
        if (lvText != null)
        {
            lvText.Text = characterInfo.Level.ToString();
        }
        UpdateAtkDef(characterInfo);
        if (heroStage != null)
        {
            heroStage.ChangeHero(characterInfo.ModelID);
        }

        UpdateEquip(characterInfo);
    }

    public void UpdateAtkDef(CharacterDataAdapter characterInfo)
    {
        if (protectValueText != null)
        {
            protectValueText.Text = characterInfo.ProtectValue.ToString();
        }
        if (attackValueText != null)
        {
            attackValueText.Text = characterInfo.AttackValue.ToString();
        }
    }

    /// <summary>
    /// Icon i shows Get_WearingEquip(i), in the order the manager lists its icons. Slot 0 also goes
    /// to the stage as the weapon, with a second argument of -1 for class 2, 0 for class 9 and 1
    /// otherwise.
    /// </summary>
    public void UpdateEquip(CharacterDataAdapter character)
    {
        UpdateAtkDef(character);

        if (equipIconManager != null)
        {
            int i = 0;
            foreach (ItemIcon icon in equipIconManager.Icons)
            {
                icon.ChangeItem(character.Get_WearingEquip(i));
                i++;
            }
        }

        if (character.characterData.classID == 2)
        {
            heroStage.ChangeWeapon(character.Get_WearingEquip(0), -1);
        }
        else if (character.characterData.classID == 9)
        {
            heroStage.ChangeWeapon(character.Get_WearingEquip(0), 0);
        }
        else
        {
            heroStage.ChangeWeapon(character.Get_WearingEquip(0), 1);
        }
    }




    /// <summary>
    /// Resets the panel to "0" text, an empty bar, no model and empty equipment icons, then calls
    /// HideMySelection(false) on the icon manager.
    /// </summary>
    public void ClearHeroInfo()
    {
        const string EMPTY_INFO = "0";
        if (expBar != null)
        {
            expBar.Reset(0,0);
        }
        if (lvText != null)
        {
            lvText.Text = EMPTY_INFO;
        }
        if (protectValueText != null)
        {
            protectValueText.Text = EMPTY_INFO;
        }
        if (attackValueText != null)
        {
            attackValueText.Text = EMPTY_INFO;
        }
        if (heroStage != null)
        {
            heroStage.clear_Hero();
        }
        if (equipIconManager != null)
        {
            foreach (ItemIcon icon in equipIconManager.Icons)
            {
                icon.ChangeToEmptyState();
            }
            equipIconManager.HideMySelection(false);
        }
    }
}
