/*
 * Instantiates effect prefabs under a parent at a given scale and tracks each one under its own
 * id. The id is returned with the effect's ParticleSystem. StopEffect destroys the effect with
 * that id and forgets it, and does nothing for an unknown id.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectSometing
{
    public int EffectID;
    public ParticleSystem pSystem;
}

public class MiscUIAnimationManager : SingletonNoMono<MiscUIAnimationManager>
{
    private readonly Dictionary<int, GameObject> mEffects = new Dictionary<int, GameObject>();
    private int mLastID;

    public EffectSometing PlayEffect(Transform parent, string prefabPath, Vector3 scale, UIBoxBase box, bool isUI)
    {
        GameObject effect = Object.Instantiate(Resources.Load<GameObject>(prefabPath), parent);
        effect.transform.localScale = scale;
        // Ids start at 1 and rise by one per effect, so a stopped id is not handed out again.
        mEffects[++mLastID] = effect;
        return new EffectSometing { EffectID = mLastID, pSystem = effect.GetComponent<ParticleSystem>() };
    }

    public void StopEffect(int id)
    {
        GameObject effect;
        if (mEffects.Remove(id, out effect)) Object.Destroy(effect);
    }
}
