/*
 * Provides serializable signal lists. SendSignals starts one coroutine per ReceiverItem on the
 * sender, and each coroutine calls SendMessage with its action name on the receiver GameObject, or
 * logs a warning if none is assigned. With onlyOnce set, every call after the first does nothing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ReceiverItem {
	public GameObject receiver;
	public string action = "OnSignal";

	public IEnumerator Send (MonoBehaviour sender) {
		if (receiver) {
			receiver.SendMessage (action);
		} else {
			Debug.LogWarning ("No receiver of signal \"" + action + "\" on object " + sender.name + " (" + sender.GetType().Name + ")", sender);
		}
		yield return 0;
	}
}

[System.Serializable]
public class SignalSender {
	public bool onlyOnce;
	public ReceiverItem[] receivers;

	private bool hasFired;

	public void SendSignals( MonoBehaviour sender ) {
		if ( !hasFired || !onlyOnce ) {
			for ( int i = 0; i < receivers.Length; i++ ) {
				sender.StartCoroutine( receivers[i].Send( sender ) );
			}			
			hasFired = true;
		}
	}
}
