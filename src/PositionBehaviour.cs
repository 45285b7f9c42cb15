/*
 * Defines the kinds of spot and the areas of the level. A marker component registers itself with
 * PositionsController on start and draws a small green cube in the editor.
 */
using UnityEngine;

public enum PositionType
{
    BathroomNpc,
    Stairs,
    WaterTank,
    Bath,
    Rest,
    Bed,
    Standing,
    Wc,
    WaitDoor,
    Sleep
}
public enum PositionPlace
{
    Downstairs,
    Upstairs,
    DownBathroom,
    UpBathroom,
    Patio,
    Oficina,
    habitacionMama,
    habitacionPapa,
    Garden,
    SalonMediano
}

public class PositionBehaviour : MonoBehaviour
{
    public PositionPlace place;
    public PositionType type;
    public bool isCenter;
    public bool canStartMrMeat;
    public bool onlyIfFollowingPlayer;

    private void Start()
    {
        // PositionsController.instance must already be assigned when this Start runs.
        PositionsController.instance.AddPosition(this);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        // The cube is 0.1 units on each side.
        Gizmos.DrawCube(transform.position,Vector3.one * 0.1f);

    }
}
