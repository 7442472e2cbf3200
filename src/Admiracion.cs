/*
 * Bobs the object up and down around its starting height on a sine wave: with amplitude 0.5 and
 * speed 1 it swings 0.5 units each way, repeating about every 6.3 seconds.
 */
using UnityEngine;

public class Admiracion : MonoBehaviour
{
    public float speed = 1f; // Velocidad del movimiento
    public float amplitude = 0.5f; // Máxima amplitud del movimiento

    private float originalY;

    void Start()
    {
        originalY = transform.position.y;
    }

    void Update()
    {
        // Calcular la posición Y actual
        float newY = originalY + Mathf.Sin(Time.time * speed) * amplitude;

        // Asignar la nueva posición manteniendo X y Z constantes
        transform.position = new Vector3(transform.position.x, newY, transform.position.z);
    }
}
