/*
 * Contract exposing a settable minimum height, two read-only ground flags and Reiniciar.
 */
using UnityEngine;

public interface IPosicionadorAvion
{
	
	int altoMinimo{
		get;
		set;
	}
	//propiedades
	bool estaEnPiso { get; }
	bool estaEnTierra { get; }

	//métodos
	void Reiniciar();
}
