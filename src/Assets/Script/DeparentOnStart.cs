/*
 * On Start, detaches the object from its parent, first registering it with the parent's
 * SkillManager if there is one.
 */
using UnityEngine;

public class DeparentOnStart : MonoBehaviour 
{
	private Vector3 originScale = Vector3.one;

	void Awake()
	{
		originScale = transform.localScale;
	}

	void Start()
	{
        if (transform.parent != null)
        {
            SkillManager sm = transform.parent.GetComponent<SkillManager>();
            if (sm)
            {
                sm.AddToDeparentList(gameObject);
            }
        }
		transform.parent = null;
	    // Unparenting keeps world scale, so the local scale captured in Awake is put back.
	    transform.localScale = originScale;
	}
}
