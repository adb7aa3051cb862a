/*
 * Runs once at start: from the screen's aspect ratio it picks which edge backgrounds to show and
 * where to put the line, then disables itself.
 */
using UnityEngine;

public class GUIEdgeEditor : MonoBehaviour {
	public bool isRight;
	public GameObject[] Back = new GameObject[2];
	public GameObject BackShort;
	public Transform Line;
	
	void Start () {
		// This is the width in units for a height of 19.95. At 16:9 it is about 35.47, so addWidth
		// is about 2.17, which keeps BackShort and hides the line and both backs.
		float newWidth = (float)Screen.width * 19.95f/(float)Screen.height;
		float addWidth = (-26.77f + newWidth) /4;
		if(newWidth > 26.65f){
			if(addWidth > 2.26f){
				BackShort.SetActive(false);
				if(isRight)
					Line.position= new Vector3(-3.13f + Mathf.Max(addWidth*2, 8.136f),
						Line.position.y, Line.position.z);
				else
					Line.position= new Vector3(-29.9f - Mathf.Max(addWidth*2, 8.136f),
						Line.position.y, Line.position.z);
			}
			else{
				Line.gameObject.SetActive(false);
				Back[0].SetActive(false);
				Back[1].SetActive(false);
			}
		}
		else{
			Line.gameObject.SetActive(false);
			BackShort.SetActive(false);
			Back[0].SetActive(false);
			Back[1].SetActive(false);
		}
		enabled=false;
	}
}
