/*
 * Runs a splash sequence chosen by VersionControl flags. When the RENDATOR flag is the one chosen,
 * its logo shows on white for three seconds first; the Telveza logo then shows for three seconds
 * before nextSceneName loads. With no flag set, everything is hidden and the scene loads at once.
 * The steps chain through Invoke by method name, so renaming gotoTelveZaLogo or gotoLoadScene
 * silently breaks the sequence.
 */
using UnityEngine;

public class ShowTordavexLogo : MonoBehaviour {

	public string nextSceneName;
	public GameObject MainCamera;
	public GameObject TordavexLogo;
	public GameObject TelvezaLogo;
	public GameObject RENDATORLogo;
	
	void Start () {
		if(VersionControl.ShowTordaVexVersion)
		{
			TordavexLogo.SetActive(false);
			RENDATORLogo.SetActive(false);
			gotoTelveZaLogo();
		}
		else if(VersionControl.ShowRENDATORLogo)
		{
			TordavexLogo.SetActive(false);
			TelvezaLogo.SetActive(false);
			MainCamera.camera.backgroundColor = Color.white;
			Invoke("gotoTelveZaLogo",3f);
		}
		else if(VersionControl.ShowTelveZaLogo)
		{
			TordavexLogo.SetActive(false);
			RENDATORLogo.SetActive(false);
			gotoTelveZaLogo();
		}
		else
		{
			MainCamera.SetActive(false);
			TelvezaLogo.SetActive(false);
			TordavexLogo.SetActive(false);
			RENDATORLogo.SetActive(false);
			gotoLoadScene();
		}
	}
	
	void gotoTelveZaLogo()
	{
		if(VersionControl.ShowTordaVexVersion)
		{
			TordavexLogo.SetActive(false);
		}
		else if(VersionControl.ShowRENDATORLogo)
		{
			RENDATORLogo.SetActive(false);
		}
		TelvezaLogo.SetActive(true);
		MainCamera.transform.position = new Vector3(0f,10f,0f);
		MainCamera.camera.backgroundColor = Color.white;
		Invoke("gotoLoadScene",3f);
	}
	
	void gotoLoadScene()
	{
		// Calls Load on DownloadObb.ab only when it is set; Application.LoadLevel runs either way.
		if(DownloadObb.ab!=null)
		{
			DownloadObb.ab.Load(nextSceneName);
		}
		Application.LoadLevel(nextSceneName);	
	}
}
