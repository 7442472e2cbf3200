/*
 * Moves a platform back and forth between two points forever. One coroutine, started in Start,
 * slides the platform to the current target, flips the direction, waits, then repeats.
 */
using UnityEngine;

public class PlataformaMovimiento : MonoBehaviour
{
    public Transform pointA; // Primer punto (positivo o negativo)
    public Transform pointB; // Segundo punto (opuesto)
    public float velocidad = 2f; // Velocidad de movimiento
    public float tiempoDeEspera = 2f; // Tiempo de espera en los puntos

    private bool moviendoseHaciaB = true; // Controla la dirección actual

    void Start()
    {
        // Comienza el movimiento automático
        StartCoroutine(MoverPlataforma());
    }

    private System.Collections.IEnumerator MoverPlataforma()
    {
        while (true)
        {
            // Determina el punto objetivo actual
            Vector3 objetivo = moviendoseHaciaB ? pointB.position : pointA.position;

            // Mueve la plataforma hacia el punto objetivo
            float distancia = Vector3.Distance(transform.position, objetivo);
            while (distancia > 0.01f)
            {
                // MoveTowards never overshoots, so the platform lands exactly on the target. At
                // velocidad 2 and 60 frames per second it covers about 0.033 units a frame.
                transform.position = Vector3.MoveTowards(transform.position, objetivo, velocidad * Time.deltaTime);
                distancia = Vector3.Distance(transform.position, objetivo);
                yield return null; // Espera hasta el siguiente frame
            }

            // Cambia la dirección
            moviendoseHaciaB = !moviendoseHaciaB;

            // Espera antes de cambiar la dirección
            yield return new WaitForSeconds(tiempoDeEspera);
        }
    }
}
