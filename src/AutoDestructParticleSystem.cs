/*
 * Spawns particle prefabs from Resources and makes them remove themselves. Each Generate overload
 * instantiates the prefab, ensures it carries this component and returns its ParticleSystem.
 * Enabling the component starts a polling coroutine that destroys the object once the particles
 * end.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class AutoDestructParticleSystem : MonoBehaviour
{
    public ED_Void DestroyCall;

    public static ParticleSystem Generate( string particlepath, Vector3 positionInWorld)
    {
        GameObject newParticleGo = Instantiate(Resources.Load(particlepath)) as GameObject;
        newParticleGo.transform.localScale = Vector3.one;
        newParticleGo.transform.localRotation = Quaternion.identity;
        newParticleGo.transform.position = positionInWorld;
        AutoDestructParticleSystem st = newParticleGo.GetComponent<AutoDestructParticleSystem>();
        if (st == null)
        {
            st = newParticleGo.AddComponent<AutoDestructParticleSystem>();
        }
        return newParticleGo.GetComponent<ParticleSystem>();
    }

    /// <summary>
    /// Places the effect as a child at the parent's local origin with unit scale, identity rotation
    /// and the parent's layer.
    /// </summary>
    public static ParticleSystem Generate(GameObject parent, string particlepath, bool justoneInGameobject = true)
    {
        if (justoneInGameobject)
        {
            // Detaching unparents existing children without destroying them, so the new effect
            // becomes the only child.
            parent.transform.DetachChildren();
        }
        GameObject newParticleGo = Instantiate(Resources.Load(particlepath)) as GameObject;
        newParticleGo.transform.parent = parent.transform;
        newParticleGo.transform.localScale = Vector3.one;
        newParticleGo.transform.localRotation = Quaternion.identity;
        newParticleGo.transform.localPosition = Vector3.zero;
        newParticleGo.layer = parent.layer;
   

        AutoDestructParticleSystem st = newParticleGo.GetComponent<AutoDestructParticleSystem>();
        if (st == null)
        {
            st = newParticleGo.AddComponent<AutoDestructParticleSystem>();
        }
        return newParticleGo.GetComponent<ParticleSystem>();
    }


    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            // Polls every half second; the object is destroyed as soon as the system and its
            // children are dead, stopped or not playing.
            if (!GetComponent<ParticleSystem>().IsAlive(true)
                || GetComponent<ParticleSystem>().isStopped
                || !GetComponent<ParticleSystem>().isPlaying)
            {
                // The optional DestroyCall runs just before the object is destroyed.
                if (DestroyCall != null)
                    DestroyCall();
                Destroy(gameObject);
            }
        }
    }
}
