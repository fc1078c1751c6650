using UnityEngine;
using System.Collections;
 
[System.Serializable]
public class DestroyRubble : MonoBehaviour
{
	public float maxTime = 3.0f;
    public ParticleEmitter[] particleEmitters;
    public float time;
    private int i;
    
    /// <summary>
    /// Waits `time` seconds, then stops emission and removes the object after a further maxTime.
    /// With an empty emitter list the object is never destroyed.
    /// </summary>
    public System.Collections.IEnumerator Start()
    {
        yield return new WaitForSeconds(time);

        for (i=0;i<particleEmitters.Length;i++)
        {
            particleEmitters[i].emit=false;

            // Once every emitter is stopped, gives live particles maxTime to fade before the object goes.
            if (i == particleEmitters.Length - 1)
            {
                yield return new WaitForSeconds(maxTime);

                Destroy(gameObject);
            }
        }
    }

    public void Main()
    {
    
    }
}
