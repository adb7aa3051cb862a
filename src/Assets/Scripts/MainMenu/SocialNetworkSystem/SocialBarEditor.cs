/*
 * Lays out the social network icons for the current region build. It hides every child of this
 * transform and shifts the bar right by the width of the unused icon slots. It then places the
 * region's icons leftward from LastX at OffSetperIcon spacing and shows them.
 */
using UnityEngine;

public class SocialBarEditor : MonoBehaviour {

	public Transform[] International;
	public Transform[] China;
	public Transform[] Japan;
	
	public float OffSetperIcon = 64.875f;
	public float LastX = 458.7961f;
	public int MaxIcon = 3;
	
	void Start () {
		switch(VersionControl.VersionType)
		{
		case VersionControl.VersionVer.Taiwan:
			
			// Taiwan icons are drawn 1.5 times larger unless ShowTordaVexVersion is set. With the
			// default fields and two icons, the bar moves by (3 - 2*1.5)*64.875 - 7 = -7 units,
			// and icon i is placed at x = 451.7961 - 64.875*(1.5i + 0.25).
			float Myscale = 1.5f;
			float myLastX = LastX-7.0f;
			
			if(VersionControl.ShowTordaVexVersion)
			{
				Myscale = 1.0f;
				myLastX = LastX;
			}
			
			for(int i=0;i<transform.childCount;i++){
				transform.GetChild(i).gameObject.SetActive(false);
			}
			transform.position += Vector3.right*((MaxIcon - International.Length*Myscale)*OffSetperIcon - 7.0f);
			for(int i=0;i<International.Length;i++){
				International[i].position = new Vector3(myLastX-OffSetperIcon*((i*Myscale)+((Myscale-1.0f)/2.0f)), International[i].position.y, International[i].position.z);
				International[i].localScale = Vector3.one*Myscale;
				International[i].gameObject.SetActive(true);
			}
			break;
		case VersionControl.VersionVer.China:
			for(int i=0;i<transform.childCount;i++){
				transform.GetChild(i).gameObject.SetActive(false);
			}
			transform.position += Vector3.right*(MaxIcon - China.Length)*OffSetperIcon;
			for(int i=0;i<China.Length;i++){
				China[i].position = new Vector3(LastX-OffSetperIcon*i, China[i].position.y, China[i].position.z);
				China[i].localScale = Vector3.one;
				China[i].gameObject.SetActive(true);
			}
			break;
		case VersionControl.VersionVer.Japan:
			for(int i=0;i<transform.childCount;i++){
				transform.GetChild(i).gameObject.SetActive(false);
			}
			transform.position += Vector3.right*(MaxIcon - Japan.Length)*OffSetperIcon;
			for(int i=0;i<Japan.Length;i++){
				Japan[i].position = new Vector3(LastX-OffSetperIcon*i, Japan[i].position.y, Japan[i].position.z);
				Japan[i].localScale = Vector3.one;
				Japan[i].gameObject.SetActive(true);
			}
			break;
			
		}
	}
}
