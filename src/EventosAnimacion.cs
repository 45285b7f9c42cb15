/*
 * Hooks for animation events: one turns off the referenced animator, the other sets the material
 * color from colores by index.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class EventosAnimacion : MonoBehaviour
{
    public Animator animator;

    [Header("Material")]
    public Material material;
    public Color[] colores;
    public void desactivar_animator()
    {
        animator.enabled = false;
    }

    public void cambiar_color_material(int index)
    {
        material.color = colores[index];
    }
}
