using UnityEngine;

/// <summary>
/// 交給Muneris的回呼：Muneris回報的事件記錄在log
/// </summary>
public class TordaVexCallback
{
	public static readonly TordaVexCallback instance = new TordaVexCallback();

	/// <summary>讀取存檔時以Muneris.AddCallback登記，收到事件名稱</summary>
	public readonly System.Action<string> callback;

	private TordaVexCallback()
	{
		callback = OnMunerisEvent;
	}

	private void OnMunerisEvent(string eventName)
	{
		Debug.Log("Muneris callback: " + eventName);
	}
}
