/*
 * Static URLs for XML data files, each built by appending a file name to one private server base
 * path.
 */
using UnityEngine;

public struct FilePath
{
	/// <summary>
	/// Declared first so that static initialization, which runs in textual order, sets it before
	/// the paths below read it.
	/// </summary>
	private static string xmlServer = "http://203.0.113.10/xml/";
	public static string Language = "" + xmlServer + "UI.xml";
	public static string space = "" + xmlServer + "buildingSpace.xml";
	public static string BuildingMain = "" + xmlServer + "BuildingMain.xml";
	public static string BuildingReq = "" + xmlServer + "BuildingReq.xml";
	public static string BuildingLvCost = "" + xmlServer + "BuildingLvCost.xml";
	public static string BuildingLvIcon = "" + xmlServer + "BuildingLvIcon.xml";

}
