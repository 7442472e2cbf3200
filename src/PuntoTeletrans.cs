/*
 * Moves any collider tagged Player that enters this trigger to puntoDeTeletransporte and plays
 * clipTp on this object's AudioSource, which must exist.
 */
using UnityEngine;
using static GameStats;

public class PuntoTeletrans : MonoBehaviour
{
    public Transform puntoDeTeletransporte;
    public AudioClip clipTp;

    private void OnTriggerEnter2D(Collider2D other)
    {
        
        if (other.CompareTag("Player"))
        {

            Debug.Log("Entra en el collider teletrans");

            other.transform.position = puntoDeTeletransporte.position;
            this.GetComponent<AudioSource>().PlayOneShot(clipTp);
        }

    }

}
