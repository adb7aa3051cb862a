/// <summary>
/// 選取物件（裝備、技能、角色、成就）時顯示在 SelectingInfoBoard 上的一頁資訊
/// 數值為 0 的欄位不顯示
/// </summary>
public class SelectingInfo
{
    /// <summary>
    /// 名稱
    /// </summary>
    public string name;
    /// <summary>
    /// 說明文字
    /// </summary>
    public string discripText;
    /// <summary>
    /// 攻擊力
    /// </summary>
    public int atkValue;
    /// <summary>
    /// 防禦力
    /// </summary>
    public int defValue;
    /// <summary>
    /// 強化次數
    /// </summary>
    public int plusValue;
    /// <summary>
    /// 裝備等級
    /// </summary>
    public int equipLevel;
    /// <summary>
    /// 價格（購買或販賣）
    /// </summary>
    public int gameMoney;
    /// <summary>
    /// 強化價格
    /// </summary>
    public int plusMoney;
    /// <summary>
    /// 其他屬性（textID 為 -1 的不顯示）
    /// </summary>
    public SubPropertyInfo[] properties;
}
