/// <summary>
/// 訊息框的樣式編號(按鈕文字)
/// </summary>
public class MessageBoxStyleID
{
	/// <summary>戰鬥中離開類的訊息</summary>
	public const int BATTLEOUT_CONTENT = 1;
}
