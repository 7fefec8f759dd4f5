/*
 * Holds inspector data only: node transforms, pairs of left and right transforms, and a line
 * radius; nothing here reads them.
 */
using UnityEngine;
using System.Collections.Generic;
using Pathfinding;

[System.Serializable]
public class Node
{
    public Vector2 position;
}

[System.Serializable]
public class WalkableDistance
{
	public Transform left;
	public Transform right;
}

[System.Serializable]
public class Map : MonoBehaviour
{
    public List<Transform> nodes;
    public List<WalkableDistance> distances;
    public float lineRadius;
}
