/*
 * Contract for objects that perform one parameterless action through Activar.
 */
using UnityEngine;

public interface IActivadoPorTrigger {
	void Activar();
}
