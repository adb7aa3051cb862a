/*
 * Starts all the child movers together, blocks button input once moving begins, and reports when
 * every mover has arrived.
 */
using UnityEngine;

public class SmallMapMoverManager : MonoBehaviour {
    public SmallMapMover[] mover = null;
	// Animation for other movers
	public Animation otherMoversEnterAni = null;
	public AudioClip sound = null;
	void OnDestroy() {
		BaseButton.StopAllInput = false;
	}
    private void Awake() {
        // Children are gathered only when no array was assigned.
        if (mover == null) {
            mover = GetComponentsInChildren<SmallMapMover>();
        }
    }
	
	public void EnterScene() {
		if(otherMoversEnterAni != null) {
			otherMoversEnterAni.Play();
		}
	}
	
    public void StartMove() {
        for (int i = 0; i < mover.Length; i++) {
            mover[i].enabled = true;
        }
		if(sound != null) {
			MenuSoundManager.instance.PlayCustomSound(sound);
		}
		// Input stays blocked until OnDestroy clears the flag.
		BaseButton.StopAllInput = true;
	}
	public bool IsEndMove() {
		// True when every mover has finished, including when there are none.
		bool endMove = true;
        for (int i = 0; i < mover.Length; i++) {
            if (!mover[i].IsEndMove) {
                endMove = false;
				break;
			}
		}
		return endMove;
    }
	
    public void DestroyAllMovers() {
        for (int i = 0; i < mover.Length; i++) {
            Destroy(mover[i].gameObject);
            mover[i] = null;
        }
    }
}
