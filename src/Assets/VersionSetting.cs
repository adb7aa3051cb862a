/*
 * Copies the scene-assigned market into VersionControl.iapMarket during Awake.
 */
using UnityEngine;

public class VersionSetting : MonoBehaviour {

	public IAPMarket iapMarket;
	
	void Awake()
	{
		VersionControl.iapMarket = iapMarket;
	}
}
