/*
 * Serializable record pairing a ragdoll rigidbody with a stored local pose.
 */
using UnityEngine;

[System.Serializable]
public class RagDollItem
{
    public Rigidbody rb;
    public Vector3 localpos;
    public Vector3 localeuler;
    public bool head;
}
