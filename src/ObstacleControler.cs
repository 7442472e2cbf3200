/*
 * Spins this object each physics step, 2 degrees on z if it is named PuntoHacha, else 5.
 */
using UnityEngine;

public class ObstacleControler : MonoBehaviour
{
    void FixedUpdate()
    {
        if(gameObject.name == "PuntoHacha")
        {
            transform.Rotate(0f, 0f, 2f);
        }
        else
        {
            transform.Rotate(0f, 0f, 5f);
        }

    }
}
