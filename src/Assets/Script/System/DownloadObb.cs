using UnityEngine;

/// <summary>
/// 擴充檔(obb)：使用擴充檔時，場景從其中的AssetBundle讀取
/// </summary>
public class DownloadObb : MonoBehaviour
{
	/// <summary>擴充檔的AssetBundle，未使用擴充檔時為null</summary>
	public static AssetBundle ab;
}
