using UnityEngine;

public class DestroyOnAwake : MonoBehaviour
{
    public float delayTime = 0f;
	// Use this for initialization
	void Awake()
    {
        Destroy(gameObject,delayTime);
	}
}
