/*
 * Sets this object's renderer sorting once at start, chosen by name or tag: the ball goes to the
 * background layer and particle effects go forward through their emitter. Every other object goes
 * forward through its TrailRenderer, so it needs that component. Coin particles also move by the
 * game speed each frame.
 */
using UnityEngine;

public class ParticleSortingLayer : MonoBehaviour
{
	void Start()
	{
		if (gameObject.name == "Ball") {	
			renderer.sortingLayerName = "Background";
			renderer.sortingOrder = 20;
		} else if (gameObject.CompareTag("CoinParticles") || gameObject.name == "InnerCore" || gameObject.name == "Particles") {
			particleEmitter.renderer.sortingLayerName = "Forground";
			particleEmitter.renderer.sortingOrder = 1;
		} else {
			transform.GetComponent<TrailRenderer>().renderer.sortingLayerName = "Forground";
			transform.GetComponent<TrailRenderer>().renderer.sortingOrder = 1;
		}
	}
	
	void Update()
	{
		if (gameObject.CompareTag("CoinParticles")) {
			transform.Translate(new Vector3(0, Constant.SPEED_COUNT, 0));
		}
	}
}
