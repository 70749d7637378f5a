/*
 * Passes trigger contacts from colliders on the layers in capas to an IActivadoPorTrigger
 * component on the parent. It does this on entry and, when onStay is set, on every stay frame.
 */
using UnityEngine;

public class TriggerActivadorZona : MonoBehaviour {

	/// <summary>
	/// 256 is bit 8, so by default only layer 8 counts.
	/// </summary>
	public LayerMask capas = 256;
	
	public bool onStay;
	
	private IActivadoPorTrigger activable;

	// Use this for initialization
	void Start () {
		// Without such a component, activable stays null and all contacts are ignored.
		activable = transform.parent.GetComponent(typeof(IActivadoPorTrigger)) as IActivadoPorTrigger;
	}
	
	
	void OnTriggerEnter(Collider other) {
		int objectLayerMask = 1 << other.gameObject.layer;
		if (activable != null && (capas.value & objectLayerMask) > 0) {
			activable.Activar();	
		}
	}

	void OnTriggerStay(Collider other) {
		if (onStay) {
			int objectLayerMask = 1 << other.gameObject.layer;
			if (activable != null && (capas.value & objectLayerMask) > 0) {
				activable.Activar();	
			}
		}	
	}

	void OnTriggerExit(Collider other) {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
