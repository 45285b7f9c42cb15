/*
 * Serializable pair of a joint Transform and its float effect value.
 */
using System;
using UnityEngine;

[Serializable]
public class NonAffectedJoints {
	public Transform joint;
	public float effect;
}
