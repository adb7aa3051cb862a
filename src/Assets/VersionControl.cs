/// <summary>
/// 版本開關：各版本(地區、平台)開啟的功能
/// </summary>
public class VersionControl
{
	/// <summary>版本類型(文字表讀取的語系)</summary>
	public class Type
	{
		/// <summary>
		/// These are the version type ids; VersionType holds one of them.
		/// </summary>
		public const int NCSC = 0;
		public const int Knowledge = 1;
		public const int Nib = 2;
	}

	/// <summary>版本地區</summary>
	public class VersionVer
	{
		public const int Taiwan = 0;
		public const int Japan = 1;
		public const int China = 2;
	}

	/// <summary>
	/// These are mutable statics, and the values here are only their starting values.
	/// </summary>
	public static int VersionType = Type.NCSC;
	public static IAPMarket iapMarket = IAPMarket.Default;
	/// <summary>隱私權政策顯示方式</summary>
	public static int PrivacyPolicyType = 0;

	public static bool UseMuneris = false;
	public static bool UsePictureVer = false;
	public static bool ShowTordaVexVersion = false;
	public static bool ShowRENDATORLogo = false;
	public static bool ShowTelveZaLogo = false;
	public static bool ShowCompanyWeb = false;
	public static bool ShowPrivacyPolicy = false;
	public static bool TurboChargingPoints = false;
	public static bool Use50MBVersion = false;
	public static bool UseExpansionPack = false;
	public static bool NoUseMechineTime = false;

	/// <summary>
	/// Ver_ switches start with revive, cooldown halving, double gold, god mode unlock and gold
	/// buying on, and with map opening, lucky bag, packs and the enhance options off.
	/// </summary>
	public static bool Ver_BuyGoldSwitch = true;
	public static bool Ver_BuyLuckyBag = false;
	public static bool Ver_ColdTimeHalf = true;
	public static bool Ver_DoubleGold = true;
	public static bool Ver_EnhanceBuyGold = false;
	public static bool Ver_EveryPacks = false;
	public static bool Ver_HeroRevive = true;
	public static bool Ver_OpenBigMap = false;
	public static bool Ver_OpenSmallMap = false;
	public static bool Ver_UnlockGodMode = true;
	public static bool Ver_UseMoneyToEnhance = false;
}

/// <summary>
/// 付費商店
/// </summary>
public enum IAPMarket
{
	/// <summary>
	/// Default is 0, and the next three members count up as 1, 2 and 3.
	/// </summary>
	Default = 0,
	Muneris,
	Uptown,
	ovi,
}

/// <summary>
/// 版本選擇的效果
/// </summary>
public class VersionSelectEffect
{
	public class VersionType
	{
		/// <summary>
		/// International reuses Taiwan's value 0, so the two compare equal; Japan is 1 and China is
		/// 2.
		/// </summary>
		public const int International = VersionControl.VersionVer.Taiwan;
		public const int Japan = VersionControl.VersionVer.Japan;
		public const int China = VersionControl.VersionVer.China;
	}
}
