/*
 * Swaps a mesh to a given transparent material while a countdown runs, then restores the original
 * and removes itself when it expires. Setup must be called first.
 */
using UnityEngine;

public class Transparent : MonoBehaviour
{
	private MeshRenderer m_meshRenderer;
	public Material originalMaterial;
	private Material transparentMaterial;

	private float timer;

	private bool transparent;

	private float timerMinTransparent = 0.3f;
	private float timerMaxTransparent = 0.4f;

	public void Setup (float t, Material m) {
		m_meshRenderer = GetComponent<MeshRenderer>();
		if(m_meshRenderer == null){
			Destroy (this);
			return;
		}
		timer = t;
		originalMaterial = m_meshRenderer.material;
		transparentMaterial = m;
	}

	public void IncreaseTimer (float t) {
		if (timer < timerMaxTransparent) {
			timer += t;
		}
	}

	void Update () {
		timer -= Time.deltaTime;
		// Example: Setup(0.2) with no increases never reaches 0.3, so the mesh stays opaque and
		// the component is removed after 0.2 s.
		if (timer <= 0.0f) {
			Remove ();
		} else if (timer >= timerMinTransparent && !transparent) {
			m_meshRenderer.material = transparentMaterial;
			transparent = true;
		}
	}

	void Remove () {
		m_meshRenderer.material = originalMaterial;
		Destroy (this);
	}
}
