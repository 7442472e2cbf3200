/*
 * Shows the assigned text object while a collider tagged Player is inside this object's 2D
 * trigger, and hides it again when that collider leaves; texto must be assigned.
 */
using TMPro;
using UnityEngine;

public class CartelInfoControler : MonoBehaviour
{
    [SerializeField]private GameObject texto;
    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        if (collision.CompareTag("Player"))
        {
            texto.SetActive(true);
        }

    }
    private void OnTriggerExit2D(Collider2D collision)
    {

        if (collision.CompareTag("Player"))
        {
            texto.SetActive(false);
        }

    }

}
