using UnityEngine;

/// <summary>
/// The object's marker on the map, shown while enabled.
/// </summary>
public class IndicateObjOnMap : MonoBehaviour
{
}
