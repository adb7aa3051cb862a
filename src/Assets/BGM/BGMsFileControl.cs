/*
 * Registers itself as the static control in Start; GetBGM then returns the clip of the first
 * non-null entry whose name matches, or null.
 */
using UnityEngine;

public class BGMsFileControl:MonoBehaviour
{
	public BGMFile[] BGMs;
	public static BGMsFileControl control;
	
	private void Start()
	{
		control=this;
	}
	public static AudioClip GetBGM(string name)
	{
		for(int i=0;i<control.BGMs.Length;i++)
		{
			if(control.BGMs[i]!=null && name.Equals(control.BGMs[i].BGMName))
			{
				return control.BGMs[i].BGM;
			}
		}
		return null;
	}
}
