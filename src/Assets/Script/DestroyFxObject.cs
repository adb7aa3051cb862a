/*
 * Destroys the object when DestroyFx gets its own ID; a legacy particle emitter stops emitting
 * first, and the object lives maxEnergy seconds more so existing particles can expire.
 */
using UnityEngine;

public class DestroyFxObject : MonoBehaviour
{
    public int thisfFxID;

    void DestroyFx(int fxID)
    {
        if (fxID == thisfFxID)
        {
            if (particleEmitter)
            {
                particleEmitter.emit = false;
                Destroy(gameObject, particleEmitter.maxEnergy);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
