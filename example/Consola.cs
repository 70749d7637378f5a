/*
 * Plays the host's part: builds a level, runs frames and feeds the device's input typed one command a
 * line (click, hold, tilt, axis, wait, show), printing what a player would notice as frames run.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class Consola
{
	private TextWriter salida;

	/// <summary>
	/// One frame runs after the menu index is set, so Start and OnGUI have run and Dibujados holds
	/// controls before the first command. The index is set after the level loads, because loading
	/// the level is what assigns Escenas.menus.
	/// </summary>
	public Consola(string nivel, int menu, TextWriter salida)
	{
		this.salida = salida;
		Host.Reiniciar(salida);
		Escenas.Registrar();
		Host.CargarNivel(nivel);
		Escenas.menus.menuActivo = menu;
		Host.Cuadro();
	}

	public static void Main(string[] args)
	{
		// The first argument is the level name (default MenuPrincipal) and the second is the menu
		// index (default 0). A non-numeric index makes int.Parse throw before any frame runs.
		Consola consola = new Consola(args.Length > 0 ? args[0] : "MenuPrincipal", args.Length > 1 ? int.Parse(args[1]) : 0, Console.Out);
		string linea;
		while((linea = Console.ReadLine()) != null)
		{
			consola.Ejecutar(linea);
		}
	}

	private static float Numero(string texto)
	{
		// Invariant culture, so "0.5" parses the same whatever the machine's locale.
		return float.Parse(texto, CultureInfo.InvariantCulture);
	}

	private void Esperar(float segundos)
	{
		// The count is 30 frames per second of input, rounded. For example, 1.5 gives 45 frames
		// and 0.01 gives none.
		for(int i = (int)Math.Round(segundos * 30); i > 0; i--)
		{
			Host.Cuadro();
		}
	}

	public void Ejecutar(string linea)
	{
		try
		{
			// Repeated spaces are dropped. A number that fails to parse, as in "wait abc", ends up
			// in the catch below as an unknown command.
			Orden(linea.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), linea);
		}
		catch(FormatException)
		{
			salida.WriteLine("unknown command: " + linea);
		}
	}

	private void Orden(string[] p, string linea)
	{
		if(p.Length == 0) return;
		if((p[0] == "click" || p[0] == "hold") && p.Length > 1)
		{
			// If two controls share a name, the one drawn last wins.
			GUI.Dibujo control = Host.Dibujados.LastOrDefault(d => d.nombre == p[1]);
			if(control == null)
			{
				salida.WriteLine("unknown control: " + p[1]);
			}
			else if(p[0] == "click")
			{
				// The touch lasts exactly one frame and is then cleared, so the control sees a
				// single press.
				Host.Tocar(control.rect.center);
				Host.Cuadro();
				Host.Tocar(null);
			}
			else
			{
				// The finger stays down for the given seconds, 1 if none is given, with frames
				// running meanwhile.
				Host.PonerDedo(control.rect.center);
				Esperar(p.Length > 2 ? Numero(p[2]) : 1);
				Host.PonerDedo(null);
			}
		}
		else if(p[0] == "tilt" && p.Length == 4)
		{
			Host.PonerAceleracion(new Vector3(Numero(p[1]), Numero(p[2]), Numero(p[3])));
		}
		else if(p[0] == "axis" && p.Length == 3)
		{
			Host.PonerEje(p[1], Numero(p[2]));
		}
		else if(p[0] == "wait" && p.Length == 2)
		{
			Esperar(Numero(p[1]));
		}
		else if(p[0] == "show")
		{
			foreach(GUI.Dibujo d in Host.Dibujados) salida.WriteLine("control: " + d);
			foreach(TextMesh t in Host.ObjetosActivos.Select(o => o.GetComponent<TextMesh>()).Where(t => t != null)) salida.WriteLine("text: " + t.text);
			foreach(GameObject o in Host.ObjetosActivos) salida.WriteLine("object: " + o.name + " " + o.transform.position);
		}
		else
		{
			// A command with the wrong number of parts, such as "tilt 1 2", also ends here.
			salida.WriteLine("unknown command: " + linea);
		}
	}
}
