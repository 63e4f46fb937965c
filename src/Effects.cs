using UnityEngine;

/// <summary>
/// Effects class for buffs
/// </summary>
public class Effects : MonoBehaviour {

	public Effects ()
	{
	}

	/**
	 * Sets the effect to active
	*/
	public static void Activate (GameObject effect) {
		foreach (ParticleSystem particle in effect.GetComponentsInChildren<ParticleSystem>()) {
			particle.enableEmission = true;
		}
		foreach (Light light in effect.GetComponentsInChildren<Light>()) {
			light.enabled = true;
		}
	}

	/**
	 * Sets the effect to inactive.
	*/
	public static void Deactivate (GameObject effect) {
		foreach (ParticleSystem particle in effect.GetComponentsInChildren<ParticleSystem>()) {
			particle.enableEmission = false;
		}
		foreach (Light light in effect.GetComponentsInChildren<Light>()) {
			light.enabled = false;
		}
	}
}
