/*
 * Menu contract: accepts a ControladorMenus, then draws its own GUI in dibujarGUI.
 */
using UnityEngine;

public interface IControladorMenu{
	void establecerControlador(ControladorMenus cm);
	
	void dibujarGUI();
}
