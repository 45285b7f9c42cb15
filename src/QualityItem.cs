/*
 * Serializable pair of a CustomCheckBoxBehaviour and an integer id, editable in the Unity
 * inspector.
 */
using UnityEngine;

[System.Serializable]
public class QualityItem
{
    public CustomCheckBoxBehaviour item;
    public int id;
}
