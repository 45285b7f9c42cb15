/*
 * Serializable record that groups the points of one place and type, with a center transform and
 * flags for starting here or only when following the player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class PositionData
{
    public PositionPlace place;
    public Transform centerPosition;
    public List<Transform> points;
    public PositionType type;
    public bool canStartHere;
    public bool onlyIfFollowingPlayer;
}
