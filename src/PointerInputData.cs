/*
 * Holds a pointer id with its start, current and world start positions.
 */
using UnityEngine;
using UnityEngine.EventSystems;

internal struct PointerInputData
{
    public int Id;
    public Vector2 StartPosition;
    public Vector2 CurrentPosition;
    public Vector3 StartWorldPosition;
};
