/*
 * Gathers the points registered through AddPosition into one PositionData per place and answers
 * where the enemy should head. Zonas filters the records into common zones or rooms. Cercana
 * returns the record whose center is nearest, using MrMeatBehaviour.instance's distance. Start
 * points are kept in a separate list that spans all places.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places the enemy can go, grouped by PositionPlace. Common zones are the shared areas listed in
/// zonasComunes; every other place is a room. Places marked onlyIfFollowingPlayer are used only
/// when going to the room near the player.
/// </summary>
public class PositionsController : MonoBehaviour
{
    public static PositionsController instance;

    public List<PositionPlace> zonasComunes = new List<PositionPlace> { PositionPlace.Downstairs, PositionPlace.Upstairs };
    public List<PositionData> positions = new List<PositionData>();
    List<Transform> inicios = new List<Transform>();

    private void Awake()
    {
        // The most recently awakened controller replaces any earlier one.
        instance = this;
    }

    public void AddPosition(PositionBehaviour p)
    {
        // Records merge by place: the first point of a place fixes its type, and later points only
        // add to it.
        PositionData data = positions.Find(d => d.place == p.place);
        if (data == null)
        {
            data = new PositionData { place = p.place, type = p.type, points = new List<Transform>() };
            positions.Add(data);
        }
        // The first point is the center until an isCenter point arrives; among several isCenter
        // points, the last one wins.
        if (p.isCenter || data.centerPosition == null)
        {
            data.centerPosition = p.transform;
        }
        data.points.Add(p.transform);
        // With |=, one flagged point marks the whole place, and the flag is never cleared.
        data.canStartHere |= p.canStartMrMeat;
        data.onlyIfFollowingPlayer |= p.onlyIfFollowingPlayer;

        if (p.canStartMrMeat)
        {
            inicios.Add(p.transform);
        }
    }

    public Transform GetRandomAvailableComunPosition()
    {
        return inicios[Random.Range(0, inicios.Count)];
    }

    public PositionData GetComunZoneTo(Vector3 p)
    {
        return Cercana(Zonas(true, false), p);
    }

    public PositionData GetRandomComunZoneTo(Vector3 p)
    {
        List<PositionData> zonas = Zonas(true, false);
        return zonas[Random.Range(0, zonas.Count)];
    }

    public PositionData GetNearRoomTo(Vector3 p)
    {
        return Cercana(Zonas(false, false), p);
    }

    public PositionData GetRoomNearPlayer()
    {
        return Cercana(Zonas(false, true), MrMeatBehaviour.instance.jugador.feetPosition.position);
    }

    List<PositionData> Zonas(bool comunes, bool siguiendoAlJugador)
    {
        return positions.FindAll(d => zonasComunes.Contains(d.place) == comunes && (siguiendoAlJugador || !d.onlyIfFollowingPlayer));
    }

    PositionData Cercana(List<PositionData> zonas, Vector3 p)
    {
        // The first record always beats float.MaxValue; ties keep the earlier record, and an empty
        // list gives null.
        PositionData cercana = null;
        float distancia = float.MaxValue;
        foreach (PositionData d in zonas)
        {
            float dist = MrMeatBehaviour.instance.GetDistanceBetween(d.centerPosition.position, p);
            if (dist < distancia)
            {
                distancia = dist;
                cercana = d;
            }
        }
        return cercana;
    }
}
