/*
 * Moves every particle system renderer under this object, inactive ones included, onto the named
 * sorting layer each time it is enabled, in the editor as well as in play.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ResetParticleLayer : MonoBehaviour {
    public string EffectLayerName = "Effect";

	// Use this for initialization
	public void OnEnable () {
        ParticleSystem[] tmps =  GetComponentsInChildren<ParticleSystem>(true);
        if (tmps == null || tmps.Length < 1)
            return;

        foreach (var item in tmps)
        {
            Renderer m_render = item.gameObject.GetComponent<Renderer>();
            if (m_render != null)
            {
                m_render.sortingLayerName = EffectLayerName;
            }
        }

	}

}
