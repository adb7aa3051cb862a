/// <summary>
/// 角色的雇用條件(CharacterDataAdapter.HireCondition)
/// </summary>
public class FriendState
{
	//過了指定關卡(HireProperty)才可雇用
	public const int CouldHire = 2;
}
