/*
 * Controls the player character. Update reads horizontal input, latches the jump press and decides
 * whether the player is sliding on a wall. FixedUpdate probes ground and wall with overlap boxes,
 * applies movement and jumps through Mover, then caps the fall speed while sliding. A wall jump
 * suspends horizontal steering for a set time through a coroutine. Trigger contacts report a win,
 * a death or a star pickup to the GameManager on gameManager, and tuning values come from
 * playerData.
 */
using System.Collections;
using UnityEngine;
using static GameStats;
public class PlayerMovement : MonoBehaviour
{

    /// <summary>
    /// Supplies velocidadMovimiento, fuerzaSalto, fuerzaSaltoParedX, fuerzaSaltoParedY and
    /// tiempoSaltoPared, so it must be assigned before the first Update.
    /// </summary>
    public DataPlayer playerData;

    /// <summary>
    /// Running state for SmoothDamp, carried from one FixedUpdate to the next.
    /// </summary>
    Vector3 velocidad = Vector3.zero;
    public Rigidbody2D rb;
    bool mirandoDerecha = true;

    [Header("Movimiento")]
    float inputX;
    float movimientoHorizontal;

    [Range(0, 0.3f)]
    [SerializeField]private float suavizadoDeMovimiento;

    [Header("Salto")]     
    [SerializeField]private LayerMask layerSuelo;
    [SerializeField]private Transform controladorSuelo;
    [SerializeField]private Vector3 dimensionesCaja;
    [SerializeField]private bool enSuelo;

    /// <summary>
    /// Set in Update and cleared after each FixedUpdate, so a press made between physics steps is
    /// used once, by the next step.
    /// </summary>
    bool salto = false;
    //-------MUROS-----
    [Header("SaltoPared")]
    [SerializeField]private Transform controladorParedDrch;
    [SerializeField]private float velocidadDeslizar;
    [SerializeField]private Vector3 dimensionesCajaPared;
    [SerializeField]private bool enPared;
    [SerializeField]private bool deslizando;

    bool saltandoDePared = false;


    [Header("Others")]
    [SerializeField]private GameObject gameManager;
    [SerializeField]private Animator playerAnimator;
    [SerializeField]private GameObject particleSystemPrefab;

    [SerializeField]private AudioSource audioPlayerWalk;
    [SerializeField]private AudioSource audioEfects;

    [SerializeField]private AudioClip clipRun;
    [SerializeField]private AudioClip clipDeath;
    [SerializeField]private AudioClip clipWin;
    [SerializeField]private AudioClip clipJump;
    [SerializeField]private AudioClip clipEstrella;
    void Start()
    {
   
        rb = GetComponent<Rigidbody2D>();
        // Resets the time scale, because winning sets it to 0.
        Time.timeScale = 1; 
        playerAnimator = this.gameObject.GetComponent<Animator>(); 
    }

    // Update is called once per frame
    void Update()
    {
        inputX = Input.GetAxisRaw("Horizontal");
        // Mover receives this value times Time.deltaTime, which inside FixedUpdate is the fixed
        // step. For example, input 1, velocidadMovimiento 300 and a 0.02 s step give a target x
        // velocity of 6.
        movimientoHorizontal = inputX * playerData.velocidadMovimiento;

        if (Input.GetButtonDown("Jump"))
        {
            salto = true;
        }

   // Activar deslizamiento en la pared si el jugador está en el aire, tocando la pared y moviéndose
        if (!enSuelo && enPared && inputX != 0)
        {
            deslizando = true;
        }
        else
        {
            deslizando = false;
            playerAnimator.SetBool("enPared", false);
        }


    }

    void FixedUpdate()
    {
        //(CONTROLA QUE SI TOCA EL SUELO O LA PARED)
        enSuelo = Physics2D.OverlapBox(controladorSuelo.position, dimensionesCaja, 0f, layerSuelo);
        playerAnimator.SetBool("enSuelo", enSuelo);
        //Asignas a enPared si empieza a chocar con algo en la capa especificada
        enPared = Physics2D.OverlapBox(controladorParedDrch.position, dimensionesCajaPared, 0f, layerSuelo);

        //Mover y saltar
        Mover(movimientoHorizontal * Time.deltaTime, salto);
        salto = false;
        if (deslizando)
        {
            // Reducir la velocidad en el eje Y para simular el deslizamiento en la pared
            rb.velocity = new Vector2(rb.velocity.x, Mathf.Clamp(rb.velocity.y, -velocidadDeslizar, float.MaxValue));
            playerAnimator.SetBool("enPared", true);
        }
    }
    void Mover(float mover, bool saltar)
    {
        // Skipped during the wall-jump window, so smoothing toward the input does not cancel the
        // sideways kick.
        if (saltandoDePared == false)
        {
            Vector3 vectorVelocidad = new Vector3(mover, rb.velocity.y);
            rb.velocity = Vector3.SmoothDamp(rb.velocity, vectorVelocidad, ref velocidad, suavizadoDeMovimiento);
        }
        bool andar = mover != 0;
        if (andar)
        { 
            playerAnimator.SetBool("Run", true);
            if (enSuelo && audioPlayerWalk.isPlaying == false)
            {
                audioPlayerWalk.clip = clipRun;
                audioPlayerWalk.Play();
            }

        }
        if(!andar || !enSuelo) 
        {
            audioPlayerWalk.Stop();
        }
        

        //GIRA EL PERSONAJE
        if (mover > 0 && !mirandoDerecha)
        {
            Girar();
        }
        else if (mover < 0 && mirandoDerecha)
        {
            Girar();
        }


        // Ground and wall jumps are kept apart by deslizando, which Update sets from the contact
        // flags of the previous physics step.
        if (saltar && enSuelo && !deslizando)
        {
            Salto();
        }
        // Si está deslizando y se presiona el botón de salto, ejecuta el salto desde la pared
        if (saltar && enPared && deslizando)
        {
            SaltoPared();
        }
        if (mover == 0)
        {
            playerAnimator.SetBool("Run", false);
        }
    
        Debug.Log("Movimiento" + mover.ToString());
    }

    void SaltoPared()
    {
       
        enPared = false;
        // The kick goes against the held direction: holding right (inputX 1) gives an x velocity
        // of -fuerzaSaltoParedX. Sliding requires a nonzero inputX, so the kick always has a
        // sideways part.
        rb.velocity = new Vector2(playerData.fuerzaSaltoParedX * -inputX, playerData.fuerzaSaltoParedY);
        audioEfects.clip = clipJump;
        audioEfects.Play();
        StartCoroutine(CambioSaltoPared());
    }
    IEnumerator CambioSaltoPared()
    {
        saltandoDePared = true;
        yield return new WaitForSeconds(playerData.tiempoSaltoPared);
        saltandoDePared = false;
    }
    void Salto()
    {
        enSuelo = false;
        // With the default force mode, a force applied for a single step adds fuerzaSalto × fixed
        // step ÷ mass to the upward velocity. fuerzaSalto therefore has to be a large value.
        rb.AddForce(new Vector2(0f, playerData.fuerzaSalto));
        audioEfects.clip = clipJump;
        audioEfects.Play();
    }
    void Girar()
    {
        // Invert the boolean
        mirandoDerecha = !mirandoDerecha;

        // We multiply the player's x local scale by -1.
        Vector3 scale = transform.localScale;
        scale.x *= -1;
        transform.localScale = scale;
    }
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(controladorSuelo.position, dimensionesCaja);
        Gizmos.DrawWireCube(controladorParedDrch.position, dimensionesCajaPared);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Win"))
        { 
            //WIN: tocas la meta
            audioEfects.clip = clipWin;
            audioEfects.Play();
            gameManager.GetComponent<GameManager>().WinGame();
            audioPlayerWalk.Stop();
            // Freezes physics and scaled time on a win; the next PlayerMovement's Start sets the
            // time scale back to 1.
            Time.timeScale = 0;
        }
        if (other.CompareTag("DamageObstacle"))
        {
            Instantiate(particleSystemPrefab, transform.position, Quaternion.identity);
           
            //LOSE: tocas un pic o un enemic 
            Debug.Log("Muere");
            // Destroy takes effect at the end of the frame, so the LoseGame call below still runs.
            Destroy(this.gameObject);
            gameManager.GetComponent<GameManager>().LoseGame();
        }
        if (other.CompareTag("ScoreItem"))
        {
           gameManager.GetComponent<GameManager>().AddScore(1);
           Destroy(other.gameObject);
           audioEfects.clip = clipEstrella;
           audioEfects.Play();
        }

    }

} 
