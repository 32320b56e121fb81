/*
 * Builds see-through copies of every material on the mesh, keeping each colour with alpha 0.2
 * under the Transparent/Diffuse shader. The copies are applied once the timer is at least 0.3, and
 * when the timer runs out the originals return and the component removes itself.
 */
using UnityEngine;

public class TransparentAuto : MonoBehaviour
{
	private MeshRenderer m_meshRenderer;
	public Material[] originalMaterials;
	public Material[] transparentMaterials;

	private float timer;

	private bool transparent;

	private float timerMinTransparent = 0.3f;
	private float timerMaxTransparent = 0.4f;

	public void Setup (float t) {
		m_meshRenderer = GetComponent<MeshRenderer>();
		if(m_meshRenderer == null){
			Destroy (this);
			return;
		}
		timer = t;
		originalMaterials = m_meshRenderer.materials;
		transparentMaterials = new Material[originalMaterials.Length];
		Shader transparentShader = Shader.Find ("Transparent/Diffuse");
		for (int i = 0; i < transparentMaterials.Length; i ++) {
			transparentMaterials [i] = new Material (m_meshRenderer.materials [i]);
			transparentMaterials [i].color = new Color (transparentMaterials [i].color.r, transparentMaterials [i].color.g, transparentMaterials [i].color.b, 0.2f);
			transparentMaterials [i].shader = transparentShader;
		}
	}

	/// <summary>
	/// Adds only while the timer is below 0.4, so repeated calls cap it just under 0.4 plus t.
	/// </summary>
	public void IncreaseTimer (float t) {
		if (timer < timerMaxTransparent) {
			timer += t;
		}
	}

	void Update () {
		timer -= Time.deltaTime;
		if (timer <= 0.0f) {
			Remove ();
		} else if (timer >= timerMinTransparent && !transparent) {
			m_meshRenderer.materials = transparentMaterials;
			transparent = true;
		}
	}

	void Remove () {
		m_meshRenderer.materials = originalMaterials;
		Destroy (this);
	}
}
