using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Mirar_A : MonoBehaviour
{
    public enum Tipo
    {
        Estatico,
        Suave,
    }

    public enum Eje
    {
        X,
        Y,
        Z,
        Todos
    }

    /// <summary>
    /// Chooses which axis Suave mode turns; Estatico mode ignores it.
    /// </summary>
    public Eje eje = Eje.Todos;

    public Tipo tipo;

    public Transform objetivo;

    public Vector3 offset;
    public float suavidad = 5f;

    /// <summary>
    /// Public one-shot trigger. Suave mode acts only while it is true and clears it in the same
    /// frame, so each set starts exactly one easing pass.
    /// </summary>
    [HideInInspector] public bool activado;

    private void Update()
    {
        if (tipo == Tipo.Estatico)
        {
            transform.LookAt(objetivo);
        }
        else if (tipo == Tipo.Suave)
        {
            if (activado)
            {
                switch (eje)
                {
                    case Eje.X:
                        // Only the chosen Euler component of the look rotation is passed on;
                        // FloatLerp overwrites that component and leaves the other two as they
                        // are.
                        float rotacion1 =
                            Quaternion.LookRotation(objetivo.transform.position - transform.position).eulerAngles.x;
                        StartCoroutine(FloatLerp(rotacion1, 0.25f));
                        break;
                    case Eje.Y:
                        float rotacion2 =
                            Quaternion.LookRotation(objetivo.transform.position - transform.position).eulerAngles.y;
                        StartCoroutine(FloatLerp(rotacion2, 0.25f));
                        break;
                    case Eje.Z:
                        float rotacion3 =
                            Quaternion.LookRotation(objetivo.transform.position - transform.position).eulerAngles.z;
                        StartCoroutine(FloatLerp(rotacion3, 0.25f));
                        break;
                    case Eje.Todos:
                        Quaternion rotacion = Quaternion.LookRotation(objetivo.transform.position - transform.position);
                        StartCoroutine(Lerp(rotacion, 0.25f));
                        // The true flag makes CambiarField chain a second pass back to 60 once
                        // this zoom to 25 ends.
                        StartCoroutine(CambiarField(25, 0.5f, true));
                        break;
                }

                // This class never sets canLook back to true.
                SimpleCamController.instance.canLook = false;
                activado = false;
            }
        }
    }

    /// <summary>
    /// The LerpAngle factor is recomputed from elapsed time against the current angles, so it eases in
    /// faster than linear; e.g. halfway through, t is 0.5 of the remaining gap.
    /// </summary>
    private IEnumerator FloatLerp(float rotacionFinal, float tiempoLerp)
    {
        float tiempoInicial = Time.time;
        float tiempoFinal = tiempoInicial + tiempoLerp;

        while (Time.time < tiempoFinal)
        {
            float tiempoNormalizado = (Time.time - tiempoInicial) / tiempoLerp;

            // eje is read on every step, so changing it mid-run changes which axis moves.
            if (eje == Eje.X)
            {
                transform.eulerAngles = new Vector3(Mathf.LerpAngle(transform.eulerAngles.x, rotacionFinal, tiempoNormalizado),
                    transform.eulerAngles.y, transform.eulerAngles.z);
            }

            if (eje == Eje.Y)
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x,
                    Mathf.LerpAngle(transform.eulerAngles.y, rotacionFinal, tiempoNormalizado), transform.eulerAngles.z);
            }

            if (eje == Eje.Z)
            {
                transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y,
                    Mathf.LerpAngle(transform.eulerAngles.z, rotacionFinal, tiempoNormalizado));
            }

            // Steps run at the fixed-update cadence. There is no final assignment after the loop,
            // so the axis stays wherever the last step left it.
            yield return new WaitForFixedUpdate();
        }
    }

    private IEnumerator Lerp(Quaternion rotacionFinal, float tiempoLerp)
    {
        float tiempoInicial = Time.time;
        float tiempoFinal = tiempoInicial + tiempoLerp;
        while (Time.time < tiempoFinal)
        {
            float tiempoNormalizado = (Time.time - tiempoInicial) / tiempoLerp;
            // Each step slerps from the current rotation by the elapsed fraction. For example, at
            // 0.1 s of 0.25 s it covers 40% of the angle still remaining.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotacionFinal, tiempoNormalizado);
            yield return new WaitForFixedUpdate();
        }
    }

    private IEnumerator CambiarField(float valor, float tiempoLerp, bool activarSecundaria)
    {
        float tiempoInicial = Time.time;
        float tiempoFinal = tiempoInicial + tiempoLerp;
        // The start value is captured once, so the change is linear. Going from 60 to 25 over 0.5
        // s, the field of view is 42.5 at 0.25 s.
        float fieldInicial = Camera.main.fieldOfView;
        Camera cam = Camera.main;
        while (Time.time < tiempoFinal)
        {
            float tiempoNormalizado = (Time.time - tiempoInicial) / tiempoLerp;
            cam.fieldOfView = Mathf.Lerp(fieldInicial, valor, tiempoNormalizado);
            yield return new WaitForFixedUpdate();
        }

        // The loop exits before the fraction reaches 1, so the exact target is set here.
        cam.fieldOfView = valor;

        // The chained call passes false, so the chain ends after two passes.
        if (activarSecundaria)
            StartCoroutine(CambiarField(60f, 1f, false));
    }

    public void Reset()
    {
        StopAllCoroutines();
    }
}
