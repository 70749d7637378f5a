/*
 * Plays a texture array as a looping animation, moving to the next frame only once accumulated
 * time exceeds 1/framesPorSegundo seconds.
 */
using UnityEngine;

public class AnimadorGUITexture : MonoBehaviour
{
    public Texture2D[] texturas;
    public float framesPorSegundo = 10f;
    private float tiempoEspera;
    private float acum;
    private int indiceTextura;

    private void Start() {
    }

    public Texture2D obtenerTextura() {
        tiempoEspera = 1f / framesPorSegundo;
        // Time adds up only when this is called, so callers should call it once per frame.
        acum += Time.deltaTime;
        if (acum > tiempoEspera) {
            acum = 0f;
            // With four textures, index 3 wraps back to 0.
            indiceTextura = (indiceTextura + 1) % texturas.Length;
        }

        return texturas[indiceTextura];
    }

    private void Update() {
    }
}
