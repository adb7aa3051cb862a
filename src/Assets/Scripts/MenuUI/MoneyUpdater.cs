/*
 * Shows the menu's money in a label and counts it toward each new value. Start waits for
 * MenuDataCenter.instance, shows its Money, then subscribes ChangeMoneyEvent, which restarts the
 * count coroutine. OnDisable nulls that event and sets the elapsed time to float.MaxValue, so a
 * running count finishes at once.
 */
using UnityEngine;
using System.Collections;

public class MoneyUpdater : MonoBehaviour {
    public MenuDataFinder dataFinder;
	public SpriteText moneyText;
	
	private int curMoney;
	private int targetMoney;
	
	private float updateMoneyTotalTime = 0.0f;
	
	private bool started = false;
	
	void OnEnable() {
		if(started) {
			StartCoroutine(Start());
		}
	}
	
	void OnDisable() {
		if(menuDataCenter != null){
            menuDataCenter.changeMoneyEvent = null;
            menuDataCenter = null;
        }
		updateMoneyTotalTime = float.MaxValue;
	}
	
	IEnumerator Start() {
		started = true;
		
		while(MenuDataCenter.instance == null) {
			yield return 0;
		}
		
        menuDataCenter = MenuDataCenter.instance;
        targetMoney = menuDataCenter.Money;
        curMoney = targetMoney;
        
        moneyText.Text = curMoney.ToString();

        menuDataCenter.changeMoneyEvent += new MenuDataCenter.ChangeMoneyDelegate(ChangeMoneyEvent);
	}

    private MenuDataCenter menuDataCenter = null;
    public void ChangeMoneyEvent() {
        if (menuDataCenter == null) {
            Debug.Log("menuDataCenter == null");
            return;
        }
        targetMoney = menuDataCenter.Money;

        updateMoneyTotalTime = 0.0f;
		StartCoroutine(UptateMoneyText());
	}
	
	IEnumerator UptateMoneyText() {
		float deltaMoney = targetMoney - curMoney;
		

		float floLimitTime = 1.0f;
		
		// Gaps under 500 take 0.1 seconds to count; larger ones take 1 second.
		if(Mathf.Abs(deltaMoney) < 500.0f)
			floLimitTime = 0.1f;
		
		while( updateMoneyTotalTime < floLimitTime )
		{
			updateMoneyTotalTime += Time.deltaTime;
			// Each frame adds the gap times that frame's share of the limit time: a gap of 1000
			// over 1 second with a 0.016-second frame adds 16. The int cast truncates each step,
			// so the value is set to targetMoney after the loop.
			curMoney += (int)(deltaMoney * (Time.deltaTime / floLimitTime));

			moneyText.Text = curMoney.ToString();
			yield return 0;
		}
		curMoney = targetMoney;
		
		moneyText.Text = curMoney.ToString();
	}
}
