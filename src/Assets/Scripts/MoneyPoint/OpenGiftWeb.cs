/*
 * Opens the region's gift page in the browser and provides the timestamp and MD5 helpers that
 * NewAdsButton also uses. For Taiwan and Japan builds, OnRelease sends the escaped device ID and
 * model, the current time, and an MD5 of ID|model|key. Other builds do nothing.
 */
using UnityEngine;
using System.Security.Cryptography;
	
public class OpenGiftWeb : MonoBehaviour {
	private string URL = "http://act.game.example/20121210_fsoserial/index.aspx?";
	private string URLJP = "http://act.game.example/20130401_fsojpserial/index.aspx?";
	private string MD5Key = "YOUR_GIFT_MD5_KEY";
	
	public void OnRelease() {
		System.DateTime epochStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0)); 
		long currTime = (long)System.Math.Round((System.DateTime.Now - epochStart).TotalMilliseconds, System.MidpointRounding.AwayFromZero);
		switch(VersionControl.VersionType)
		{
		case VersionControl.VersionVer.Taiwan:
			Application.OpenURL(URL + "uid="+WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier) + "&mid=" + WWW.EscapeURL(SystemInfo.deviceModel) +"&time="+currTime +"&pkey=" + md5(SystemInfo.deviceUniqueIdentifier + "|" + SystemInfo.deviceModel+"|"   +MD5Key));
			break;
		case VersionControl.VersionVer.Japan:
			Application.OpenURL(URLJP + "uid="+WWW.EscapeURL(SystemInfo.deviceUniqueIdentifier) + "&mid=" + WWW.EscapeURL(SystemInfo.deviceModel) +"&time="+currTime +"&pkey=" + md5(SystemInfo.deviceUniqueIdentifier + "|" + SystemInfo.deviceModel+"|"   +MD5Key));
			break;
		}
	}
	
	public static string getStingTime()
	{
		// The epoch is converted to local time and subtracted from local now, giving whole
		// milliseconds rounded half away from zero, as in OnRelease.
		System.DateTime epochStart = System.TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0)); 
		long currTime = (long)System.Math.Round((System.DateTime.Now - epochStart).TotalMilliseconds, System.MidpointRounding.AwayFromZero);
		return ""+currTime;
	}
	
	public static string md5(string pass)
	{
		// Hashes the UTF-8 bytes and writes each of the 16 digest bytes as two lowercase hex
		// digits, giving a 32-character string.
		MD5CryptoServiceProvider md5Hasher= new MD5CryptoServiceProvider();
		byte[] btIn = System.Text.Encoding.UTF8.GetBytes(pass);
        btIn = md5Hasher.ComputeHash(btIn);
		System.Text.StringBuilder btOut = new System.Text.StringBuilder();
        foreach (byte b in btIn)
        {
            btOut.Append(b.ToString("x2").ToLower());
        }
        return btOut.ToString();
	}
	
}
