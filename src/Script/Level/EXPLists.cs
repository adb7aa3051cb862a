/// <summary>
/// Holds static lookup tables and no logic: NextEXP, 61 non-decreasing experience values starting
/// 0, 75, 350, and for each of nine levels a RetryMoney, ClearMoney and GameOverMoney array. The
/// three arrays of one level share a length (five for level 1, six for level 2, eight for levels 3
/// to 7, nine for levels 8 and 9), so an index valid for one is valid for the others. Every field
/// is public, static and not readonly, so any code can overwrite entries. Some GameOverMoney
/// entries are 0, and RetryMoney entries never decrease within an array.
/// </summary>
public class EXPLists{
		
    /// <summary>
    /// 模式一: 升級需要的經驗值。升到等級1需要75點（從0升到1）。
    /// </summary>
    public static int[] NextEXP ={
                                    0, 75, 350, 756, 1130, 1796, 
                                    2880, 4156, 5720, 6986, 8400, 9968, 
                                    11475, 13097, 14840, 16080, 17280, 23459, 
                                    30240, 36480, 40800, 44520, 48400, 51520, 
                                    54720, 58000, 61360, 64800, 68320, 71920,
                                    75600, 78120, 80640, 83160, 85680, 88200, 90720,93240, 95760,98280, 100800, 
                                    103320, 113327, 135992, 160641, 187415, 216464, 247950, 268613, 289275, 309938, 347128, 387269, 410049, 432830, 455610, 478391, 501171, 523952, 546732, 546732
                                };
	
    /// <summary>場景一關卡一被爆表限制</summary>
    public static int[] RetryMoney1 = {  14,    29,    43,    57,    70};
    /// <summary>場景一關卡二被爆表限制</summary>
    public static int[] RetryMoney2 = {  70,    83,    95,   107,   107,   150};
    /// <summary>場景一關卡三被爆表限制</summary>
    public static int[] RetryMoney3 = { 118,   129,   129,   129,   140,   140,   150,   150};
    /// <summary>場景一關卡四被爆表限制</summary>
    public static int[] RetryMoney4 = { 159,   159,   168,   168,   177,   177,   185,   213};
    /// <summary>場景一關卡五被爆表限制</summary>
    public static int[] RetryMoney5 = { 185,   193,   193,   200,   200,   207,   207,   213};
    /// <summary>場景一關卡六被爆表限制</summary>
    public static int[] RetryMoney6 = { 219,   219,   219,   225,   225,   225,   230,   238};
    /// <summary>場景一關卡七被爆表限制</summary>
    public static int[] RetryMoney7 = { 230,   230,   234,   234,   234,   238,   238,   238};
    /// <summary>場景一關卡八被爆表限制</summary>
    public static int[] RetryMoney8 = { 242,   242,   242,   245,   245,   245,   248,   252,  255};
    /// <summary>場景一關卡九被爆表限制</summary>
    public static int[] RetryMoney9 = { 259,   259,   260,   260,   261,   261,   262,   263,  264};

    /// <summary>場景一關卡一過關</summary>
    public static int[] ClearMoney1 = { 125,   247,   511,   479,   825};
    /// <summary>場景一關卡二過關</summary>
    public static int[] ClearMoney2 = { 589,   696,  1119,   898,  1257,  2763};
    /// <summary>場景一關卡三過關</summary>
    public static int[] ClearMoney3 = { 993,  1084,  1518,  1084,  1641,  1172,  1256,  1758};
    /// <summary>場景一關卡四過關</summary>
    public static int[] ClearMoney4 = {1335,  1335,  1977,  1412,  1484,  1484,  2174,  3936};
    /// <summary>場景一關卡五過關</summary>
    public static int[] ClearMoney5 = {1553,  1618,  2265,  1679,  1679,  2430,  1735,  2505};
    /// <summary>場景一關卡六過關</summary>
    public static int[] ClearMoney6 = {1839,  2574,  1839,  2638,  1884,  2638,  2697,  4397};
    /// <summary>場景一關卡七過關</summary>
    public static int[] ClearMoney7 = {1926,  1926,  2750,  1964,  1964,  2798,  1999,  2798};
    /// <summary>場景一關卡八過關</summary>
    public static int[] ClearMoney8 = {2029,  2029,  2840,  2056,  2056,  2878,  2910,  4648, 4700};
    /// <summary>場景一關卡九過關</summary>
    public static int[] ClearMoney9 = {2170,  3043,  3050,  2183,  3063,  3068,  3073,  4856, 4863};

    /// <summary>場景一關卡一死亡</summary>
    public static int[] GameOverMoney1 = { 62,    82,   170,   159,   274};
    /// <summary>場景一關卡二死亡</summary>
    public static int[] GameOverMoney2 = {196,   231,   373,    0,    418,   460};
    /// <summary>場景一關卡三死亡</summary>
    public static int[] GameOverMoney3 = {330,   361,   505,    361,   546,   390,   418,   586};
    /// <summary>場景一關卡四死亡</summary>
    public static int[] GameOverMoney4 = {444,   444,   658,    470,   0,    494,    543,   655};
    /// <summary>場景一關卡五死亡</summary>
    public static int[] GameOverMoney5 = {517,   539,   755,    0,    559,    810,   578,    625};
    /// <summary>場景一關卡六死亡</summary>
    public static int[] GameOverMoney6 = {613,   858,   613,    879,   471,    879,   674,    732};
    /// <summary>場景一關卡七死亡</summary>
    public static int[] GameOverMoney7 = {641,   641,   687,    654,   654,   1398,   665,    699};
    /// <summary>場景一關卡八死亡</summary>
    public static int[] GameOverMoney8 = {507,   676,   1420,    0,   685,   959,   970,   774,    783};
    /// <summary>場景一關卡九死亡</summary>
    public static int[] GameOverMoney9 = {722,   1014,   1016,    727,   1021,   1022,   1024,   809,    810};    

}
