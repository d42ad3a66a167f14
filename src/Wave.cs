/*
 * Inspector-editable data for one wave: two delay values and a list of enemy objects.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct Wave
{
    public float WaveDelay;
    public float InternalDelay;
    public List<GameObject> Enemies;
}
