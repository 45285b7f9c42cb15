/*
 * Serializable settings for a chain running from firstTransform to lastTransform. They hold limits
 * and multipliers that can be edited in the inspector. Internal fields hold angles, reference
 * directions, chain length and original rotations, and Unity does not serialize those.
 */
using System;

using UnityEngine;

[Serializable]
public class BendingSegment
{
    public Transform firstTransform;

    public Transform lastTransform;

    public float bendingMultiplier = 0.6f;


    public float maxAngleDifference = 30f;

    public float maxBendingAngle = 80f;


    public float thresholdAngleDifference = 0f;


    public float responsiveness = 5f;

    internal float angleH;

    internal float angleV;

    internal Vector3 dirUp;

    internal Vector3 referenceLookDir;

    internal Vector3 referenceUpDir;

    internal int chainLength;

    internal Quaternion[] origRotations;
}
