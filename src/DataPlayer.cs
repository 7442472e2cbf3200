/*
 * ScriptableObject asset, made from the Create menu under Player Data, that holds six float tuning
 * values.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Player Data")]
public class DataPlayer : ScriptableObject
{
    public float velocidadMovimiento;
    public float fuerzaSalto;

    public float deslizaminentoParedVelocidad;

    public float fuerzaSaltoParedX;
    public float fuerzaSaltoParedY;
    public float tiempoSaltoPared;
}
