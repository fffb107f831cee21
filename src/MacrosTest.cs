/*
 * Component whose Awake method is empty, so it does nothing.
 */
using UnityEngine;

public class MacrosTest : MonoBehaviour {

    void Awake()
    {
    }
}
