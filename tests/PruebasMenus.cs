using System.IO;
using UnityEngine;
using Xunit;

public class PruebasMenus
{
	[Fact]
	public void SpinnerAdvancesOnceItsFrameTimeHasPassedAndWraps()
	{
		Host.Reiniciar(new StringWriter());
		GameObject go = new GameObject("Cargador");
		AnimadorGUITexture animador = go.AddComponent<AnimadorGUITexture>();
		animador.texturas = new Texture2D[] { new Texture2D("a"), new Texture2D("b"), new Texture2D("c") };
		animador.framesPorSegundo = 8;
		string visto = "";
		for(int i = 0; i < 13; i++)
		{
			Host.Cuadro();
			visto += animador.obtenerTextura().name;
		}
		// 1/8 s is more than three frames of 1/30 s and less than four.
		Assert.Equal("aaabbbbccccaa", visto);
	}
}
