/*
 * Holds a marker prefab, a reference point object and a list of spawned marker objects.
 */
using System.Collections.Generic;
using UnityEngine;


public class SKILL : MonoBehaviour
{
    public GameObject Eye_obj;
    public GameObject eyeYpoint;

    public  List<GameObject> eyeView = new List<GameObject>();

}
