/*
 * When the player enters this trigger, hides the linked door object, plays a clip and destroys
 * this switch half a second later.
 */
using System.Collections;
using UnityEngine;

public class ActivadorControler : MonoBehaviour
{
    [SerializeField] private GameObject puerta;
    [SerializeField] private AudioClip clipActivador;

    void Start()
    {

    }

    void Update()
    {

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Debug.Log("Activó el interruptor");
            puerta.SetActive(false);
            GetComponent<AudioSource>().PlayOneShot(clipActivador);
            // The delay keeps this object's AudioSource alive long enough for the one-shot clip to
            // be heard before Destroy removes it.
            StartCoroutine(Eliminar(0.5f));
        }
    }
    IEnumerator Eliminar(float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(this.gameObject);
    }
}
