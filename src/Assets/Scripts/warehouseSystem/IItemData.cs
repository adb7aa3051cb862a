using UnityEngine;

/// <summary>
/// 物件需要繼承這個 IDataInfo 才能放到物品欄裡面
/// </summary>
public interface IItemData
{
    /// <summary>
    /// 物品的物品類型
    /// </summary>
    ItemTable.ItemType ItemType { get; }
    /// <summary>
    /// 強化該物品的使用價格
    /// </summary>
    int PlusPrice { get; }
    /// <summary>
    /// 該物品的強化次數
    /// </summary>
    byte PlusNum { get; }
    /// <summary>
    /// 是否開放強化介面
    /// </summary>
    bool EnablePlus { get; }
    /// <summary>
    /// 強化後物品價值
    /// </summary>
    int ObjectWorth { get; }
    /// <summary>
    /// 物品等級
    /// </summary>
    int ObjectLevel { get; }
    /// <summary>
    /// 物品依職業限制
    /// </summary>
    int[] CareerLimit { get; }
    /// <summary>
    /// 隊伍限制
    /// </summary>
    int TeamLimit { get; }
    /// <summary>
    /// 物品是否開放購買(基本上就是數值有沒有超過250)
    /// </summary>
    bool EnableBuy { get; }
    /// <summary>
    /// 該物品購買金額
    /// </summary>
    int BuyPrice { get; }
    /// <summary>
    /// 該物品販賣金額
    /// </summary>
    int SellPrice { get; }
    /// <summary>
    /// 物品編號
    /// </summary>
    int ItemID { get; }
    /// <summary>
    /// 物品名稱
    /// </summary>
    int NameID { get; }
    /// <summary>
    /// 物品圖示
    /// </summary>
    int IconID { get; }
    /// <summary>
    /// 物品圖示框圖
    /// </summary>
    int FrameID { get; }
    /// <summary>
    /// 物品特殊效果圖
    /// </summary>
    int TextureID { get; }
    /// <summary>
    /// 物件特殊效果動畫
    /// </summary>
    int AniID { get; }
    /// <summary>
    /// 物品種類編號
    /// </summary>
    int KindID { get; }
    /// <summary>
    /// 物品強化文字編號
    /// </summary>
    int PlusOKID { get; }
    /// <summary>
    /// 物品依關卡限制
    /// </summary>
    int[] ChapterLimitID { get; }
    /// <summary>
    /// 物品依成就限制
    /// </summary>
    int[] AchieveLimitID { get; }
    /// <summary>
    /// 物品模型編號
    /// </summary>
    int ModelID { get; }
    /// <summary>
    /// 物品特效編號
    /// </summary>
    int EffectID { get; }
    /// <summary>
    /// 物品強化訊息編號
    /// </summary>
    int[] PlusInfoIDs { get; }
    /// <summary>
    /// 該物品加強物理攻擊
    /// </summary>
    int AddAttack { get; }
    /// <summary>
    /// 該物品加強物理防禦
    /// </summary>
    int AddProtect { get; }
    /// <summary>
    /// 該物品加強攻擊速度
    /// </summary>
    float AddAttackSpeed { get; }
    /// <summary>
    /// 該物品加強移動速度
    /// </summary>
    float AddMoveSpeed { get; }
    /// <summary>
    /// 該物品加強攻擊範圍
    /// </summary>
    float AddAttackRange { get; }
    /// <summary>
    /// 該物品加強暴擊機率
    /// </summary>
    float AddCrit { get; }
    /// <summary>
    /// 該物品加強暴擊倍率
    /// </summary>
    float AddCritDamage { get; }
    /// <summary>
    /// 該物品加強回復
    /// </summary>
    float AddREG { get; }
    /// <summary>
    /// 該物品加強重量
    /// </summary>
    float AddPOW { get; }
    /// <summary>
    /// 該物品加強體重
    /// </summary>
    float AddWGT { get; }
    /// <summary>
    /// 該物品加強最大生命值
    /// </summary>
    float AddMaxHp { get; }
    /// <summary>
    /// 該物品加強%生命值
    /// </summary>
    float PercentHP { get; }
    /// <summary>
    /// 該物品加強%攻擊力
    /// </summary>
    float PercentATK { get; }
    /// <summary>
    /// 該物品加強%防禦力
    /// </summary>
    float PercentDEF { get; }
    /// <summary>
    /// 將該物件的文字改為白色
    /// </summary>
    /// <param name="property"></param>
    void ChangeIconProperty(IconPropertyManager property);
    /// <summary>
    /// 該物件可以被強化問題編號
    /// </summary>
    /// <returns></returns>
    SelectingInfo[] GetSelectingInfo();
}
