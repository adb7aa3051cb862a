/*
 * Singleton whose callback field is bound once in the constructor, so it always holds the same
 * delegate. Each event is logged, and only "offers" credits its amount through MoneyStore.
 */
using UnityEngine;

/// <summary>
/// 交給Muneris的回呼：Muneris回報的事件記錄在log
/// </summary>
public class TordaVexCallback
{
	public static readonly TordaVexCallback instance = new TordaVexCallback();

	/// <summary>讀取存檔時以Muneris.AddCallback登記，收到事件名稱與數量(任務牆 offers 的獎勵是金錢數量)</summary>
	public readonly System.Action<string, int> callback;

	private TordaVexCallback()
	{
		callback = OnMunerisEvent;
	}

	private void OnMunerisEvent(string eventName, int amount)
	{
		Debug.Log("Muneris callback: " + eventName);
		if (eventName == "offers")
			MoneyStore.Instance.GetOfferWallMoney(amount);
	}
}
