/*
 * Holds two private float values, 0.65 and 0.05. Its Awake and LateUpdate contain no statements.
 */
using UnityEngine;

public class SeguirCharacter : MonoBehaviour
{
    private float posicion_y_parado = 0.65f;
    private float posicion_y_agachado = 0.05f;
    
    private void Awake()
    {
        
    }


    private void LateUpdate()
    {
        
    }
}
