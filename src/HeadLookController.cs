/*
 * Turns chains of joints toward a world point every frame and then undoes part of that turn on
 * chosen joints. Start stores, per segment, the reference look and up directions in the frame of
 * the chain's parent, the chain length and the joints' rest rotations. LateUpdate restores that
 * rest pose and saves the non-affected joints' world rotations. It then measures horizontal and
 * vertical angles to target, eases toward them, spreads the resulting bend over the chain and
 * blends the saved rotations back in.
 */
using UnityEngine;

/// <summary>
/// Bends each segment's chain of joints toward target after animation, sharing the bend evenly
/// along the chain. Horizontal and vertical angles are limited by maxBendingAngle, ignore the first
/// thresholdAngleDifference degrees and follow at responsiveness per second. Non-affected joints keep
/// their pre-bend rotation by their effect.
/// </summary>
public class HeadLookController : MonoBehaviour
{
    public Transform rootNode;
    public BendingSegment[] segments;
    public NonAffectedJoints[] nonAffectedJoints;
    public Vector3 headLookVector = Vector3.forward;
    public Vector3 headUpVector = Vector3.up;
    public Vector3 target = Vector3.zero;
    public float effect = 1;

    void Start()
    {
        if (rootNode == null)
        {
            rootNode = transform;
        }

        foreach (BendingSegment segment in segments)
        {
            Quaternion parentRot = segment.firstTransform.parent.rotation;
            Quaternion parentRotInv = Quaternion.Inverse(parentRot);
            // Computed once in the parent's frame, so the parent's orientation at Start defines
            // zero bend.
            segment.referenceLookDir = parentRotInv * rootNode.rotation * headLookVector.normalized;
            segment.referenceUpDir = parentRotInv * rootNode.rotation * headUpVector.normalized;
            segment.angleH = 0;
            segment.angleV = 0;
            segment.dirUp = segment.referenceUpDir;

            segment.chainLength = 1;
            Transform t = segment.lastTransform;
            // Counts both ends: a lastTransform two levels below firstTransform gives 3. If
            // firstTransform is not above it, the walk stops at the root.
            while (t != segment.firstTransform && t != t.root)
            {
                segment.chainLength++;
                t = t.parent;
            }

            segment.origRotations = new Quaternion[segment.chainLength];
            t = segment.lastTransform;
            for (int i = segment.chainLength - 1; i >= 0; i--)
            {
                segment.origRotations[i] = t.localRotation;
                t = t.parent;
            }
        }
    }

    void LateUpdate()
    {
        // With deltaTime 0, as when paused, the bent pose and the eased angles stay as they are.
        if (Time.deltaTime == 0)
            return;

        // Nothing animates the joints here, so each frame starts from the rest pose.
        foreach (BendingSegment segment in segments)
        {
            Transform t = segment.lastTransform;
            for (int i = segment.chainLength - 1; i >= 0; i--)
            {
                t.localRotation = segment.origRotations[i];
                t = t.parent;
            }
        }

        // Taken after the reset and before bending, so these are the rest-pose rotations blended
        // back in at the end.
        Quaternion[] antes = new Quaternion[nonAffectedJoints.Length];
        for (int i = 0; i < nonAffectedJoints.Length; i++)
        {
            antes[i] = nonAffectedJoints[i].joint.rotation;
        }

        foreach (BendingSegment segment in segments)
        {
            Quaternion parentRot = segment.firstTransform.parent.rotation;
            Vector3 lookDirGoal = Quaternion.Inverse(parentRot) * (target - segment.lastTransform.position).normalized;

            float hAngle = AngleAroundAxis(segment.referenceLookDir, lookDirGoal, segment.referenceUpDir);
            Vector3 rightOfTarget = Vector3.Cross(segment.referenceUpDir, lookDirGoal);
            Vector3 lookDirGoalinHPlane = lookDirGoal - Vector3.Project(lookDirGoal, segment.referenceUpDir);
            float vAngle = AngleAroundAxis(lookDirGoalinHPlane, lookDirGoal, rightOfTarget);

            // The threshold trims toward zero: a threshold of 10 turns -25 into -15 and 6 into 0.
            float hAngleThr = Mathf.Max(0, Mathf.Abs(hAngle) - segment.thresholdAngleDifference) * Mathf.Sign(hAngle);
            float vAngleThr = Mathf.Max(0, Mathf.Abs(vAngle) - segment.thresholdAngleDifference) * Mathf.Sign(vAngle);

            // Then the angle is scaled and clamped: a multiplier of 1.5 and a max of 20 turn -15
            // into -22.5, then into -20.
            hAngle = Mathf.Clamp(hAngleThr * segment.bendingMultiplier, -segment.maxBendingAngle, segment.maxBendingAngle);
            vAngle = Mathf.Clamp(vAngleThr * segment.bendingMultiplier, -segment.maxBendingAngle, segment.maxBendingAngle);

            // A deltaTime of 0.02 times a responsiveness of 5 gives 0.1, which closes a tenth of
            // the gap each frame; Lerp clamps, so a factor of 1 or more jumps straight to the
            // goal.
            segment.angleH = Mathf.Lerp(segment.angleH, hAngle, Time.deltaTime * segment.responsiveness);
            segment.angleV = Mathf.Lerp(segment.angleV, vAngle, Time.deltaTime * segment.responsiveness);

            Vector3 referenceRightDir = Vector3.Cross(segment.referenceUpDir, segment.referenceLookDir);
            Quaternion bend = Quaternion.AngleAxis(segment.angleH, segment.referenceUpDir) * Quaternion.AngleAxis(segment.angleV, referenceRightDir);
            // Each joint gets effect/chainLength of the bend: with 3 joints and effect 1, each
            // gets a third.
            Quaternion share = Quaternion.Slerp(Quaternion.identity, bend, effect / segment.chainLength);

            Transform t = segment.firstTransform;
            for (int i = 0; i < segment.chainLength; i++)
            {
                t.localRotation = share * t.localRotation;
                if (t == segment.lastTransform || t.childCount == 0)
                    break;
                t = ChildTowards(t, segment.lastTransform);
            }
        }

        for (int i = 0; i < nonAffectedJoints.Length; i++)
        {
            nonAffectedJoints[i].joint.rotation = Quaternion.Slerp(nonAffectedJoints[i].joint.rotation, antes[i], nonAffectedJoints[i].effect);
        }
    }

    /// <summary>
    /// Walks up from last to find t's child on the path to it; if t is not above last, t's first
    /// child is used.
    /// </summary>
    static Transform ChildTowards(Transform t, Transform last)
    {
        for (Transform c = last; c != null; c = c.parent)
        {
            if (c.parent == t)
                return c;
        }
        return t.GetChild(0);
    }

    public static float AngleAroundAxis(Vector3 dirA, Vector3 dirB, Vector3 axis)
    {
        // Both directions are flattened onto the plane at right angles to axis, so only turning
        // about axis counts; the result is negative when Cross(dirA, dirB) points against axis.
        dirA = dirA - Vector3.Project(dirA, axis);
        dirB = dirB - Vector3.Project(dirB, axis);
        float angle = Vector3.Angle(dirA, dirB);
        return angle * (Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0 ? -1 : 1);
    }
}
