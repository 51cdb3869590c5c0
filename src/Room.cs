/*
 * Holds four Transform references, one for each side.
 */
using UnityEngine;

[System.Serializable]
public class Room {

public Transform right;
public Transform left;
public Transform front;
public Transform rear;


}
