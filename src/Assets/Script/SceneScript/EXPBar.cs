/*
 * Fills a UIProgressBar from zero up to a target after each Reset. Once the target is reached, it
 * shows the max-level picture if the level is at PC.MaxLevel or above. The component stays
 * disabled until Reset turns it on, and turns itself off when the fill completes.
 */
using UnityEngine;

public class EXPBar : MonoBehaviour
{
    public PackedSprite maxPic;
    public float floIncreaseSpeed = 1;
    private float floBarValue;
    private float floTargetValue;
    private int playerLevel;
    private UIProgressBar uiProgressBar;

    private void Awake()
    {
        uiProgressBar = GetComponent<UIProgressBar>();
        enabled = false;
        maxPic.Hide(true);
    }

    private void Start()
    {
        maxPic.Hide(true);
    }

    private void Update()
    {
        if (floBarValue >= floTargetValue)
        {
            if (playerLevel >= PC.MaxLevel)
            {
                maxPic.Hide(false);
            }
            else
            {
                maxPic.Hide(true);
            }
            enabled = false;
        }
        else
        {
            // Grows by floIncreaseSpeed per second and stops at the target; at speed 1, a target
            // of 0.6 takes about 0.6 seconds.
            floBarValue += floIncreaseSpeed * Time.deltaTime;
            if (floBarValue > floTargetValue)
            {
                floBarValue = floTargetValue;
            }
        }
        uiProgressBar.Value = floBarValue;
    }

    public void Reset(float barValue,int level)
    {
        floTargetValue = barValue;
        // Always restarts from zero, so each reset replays the fill; a target of 0 finishes on the
        // next Update.
        floBarValue = 0;
        playerLevel = level;
        maxPic.Hide(true);
        enabled = true;
    }
}
