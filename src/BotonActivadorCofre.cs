/*
 * When the player enters this trigger, shows the Win object, plays a clip and destroys this button
 * one second later.
 */
using System.Collections;
using UnityEngine;


public class BotonActivadorCofre : MonoBehaviour
{
    [SerializeField] private GameObject Win;
    [SerializeField] private AudioClip ActivadorClip;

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
            Debug.Log("AKIJBNASDFHKBASOD");
            Win.SetActive(true);
            GetComponent<AudioSource>().PlayOneShot(ActivadorClip);
            // Waiting keeps the AudioSource on this object alive long enough for the one-shot clip
            // to be heard.
            StartCoroutine(Eliminar(1f));
        }
    }
    IEnumerator Eliminar(float delay)
    {
        yield return new WaitForSeconds(delay);
        Destroy(this.gameObject);
    }
}
