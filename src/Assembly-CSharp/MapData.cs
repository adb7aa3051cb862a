/*
 * Static map settings, plus helpers that build and parse zero-padded area names such as "Area"
 * followed by a two-digit number.
 */
using UnityEngine;

public class MapData {

	public static Transform [] Areas;
	public const float Horizontal = 0;
	public const float HorizontalOffset = 0.2f;
	public const int areaCountLength = 2;
	public const string rootAreaName = "RootArea";
	public const string areaName = "Area";
	public const int AreaColliderLayer = 27;
	public const float MonsterSpawnCheckDelay = 0.5f;
	public const float PCDeadCheckDelay = 0.5f;
	
	/// <summary>
	/// Left-pads with zeros up to figure digits: (7, 2) gives "07", while (123, 2) stays "123".
	/// </summary>
	public static string NumtoString(int num,int figure){
		string n = num.ToString();
		for (int a = n.Length;a<figure;a++){
			n = "0" + n;
		}
		return n;
	}
	/// <summary>
	/// "Area07" parses to 7 and returns "Area08". A name not starting with "Area" returns "ERROR".
	/// </summary>
	public static string AreaNext(string name){
		if (name.StartsWith (areaName)) {
			return areaName+NumtoString(GetAreaNum(name)+1, areaCountLength);
		}
		return "ERROR";
	}
	public static int GetAreaNum(string name){
		// Parses everything after "Area"; int.Parse throws if that text is not a number.
		return int.Parse(name.Substring(areaName.Length));
	}
}
