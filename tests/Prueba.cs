/*
 * What the tests share: a run of the example's start, fed commands as a player would type them, with
 * what it printed. The engine stand-in keeps one scene, so the tests run one at a time.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Partida
{
	/// From the flight's start: down onto the ground, then braking to a stop beside area A.
	public static readonly string[] aterrizarJuntoAA = { "wait 2", "axis Vertical 0.5", "wait 1", "axis Vertical 0", "wait 1.5", "hold estiloBotonFrenar 4" };
	/// The same landing, but Brake let go while area A's survivors are still on their way: the plane takes off again.
	public static readonly string[] despegarConAlgunosRecogidos = { "wait 2", "axis Vertical 0.5", "wait 1", "axis Vertical 0", "wait 1.5", "hold estiloBotonFrenar 1.6", "wait 1" };

	public StringWriter salida = new StringWriter();
	public Consola consola;

	public Partida(string nivel = "MenuPrincipal", int menu = 0)
	{
		consola = new Consola(nivel, menu, salida);
	}

	/// Runs the commands and gives back what they printed.
	public string Jugar(params string[] comandos)
	{
		salida.GetStringBuilder().Clear();
		foreach(string c in comandos) consola.Ejecutar(c);
		return salida.ToString();
	}

	/// The names of the controls drawn in the last frame.
	public string[] Pantalla()
	{
		return Host.Dibujados.Select(d => d.nombre).ToArray();
	}

	public static GameObject Objeto(string nombre)
	{
		return Host.ObjetosActivos.FirstOrDefault(o => o.name == nombre);
	}

	public static int Contar(string texto, string parte)
	{
		return texto.Split('\n').Count(l => l == parte);
	}
}
