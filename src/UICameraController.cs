/*
 * At start, copies the scale of the object named UI Root onto this object.
 */
using UnityEngine;

public class UICameraController : MonoBehaviour {

    private Transform _tr;
	void Awake()
    {
        _tr = GameObject.Find("UI Root").transform;
    }

    void Start()
    {
        transform.localScale = _tr.localScale;
    }
}
