/*
 * Counts a number on screen up from shown to shown plus gain, in ten equal steps 0.1 seconds
 * apart, and OnGUI draws it each frame.
 */
using UnityEngine;
using System.Collections;

public class CountController : MonoBehaviour {
    int count;
    int step;
    int shown = 10000;
    int gain = 2156;

    void Start () {
        count = shown + gain;
        // Integer division gives 2156 / 10 = 215 per step, so ten steps reach 12150 and an
        // eleventh, capped by Mathf.Min, lands on 12156.
        step = ((count - shown) / 10);
        StartCoroutine(compute());
    }
	
    IEnumerator compute()
    {
        yield return new WaitForSeconds(0.1f);
        if (shown != count && shown < count)
        {
            shown = Mathf.Min(shown + step, count);
            Debug.Log("a   " + shown);
            Debug.Log("c  " + count);
            StartCoroutine(compute());
        }
        else
        {
            shown = count;
            StopCoroutine("compute");
        }
    }
    void OnGUI()
    {
        GUI.Label(new Rect(10f, 10f, 100f, 20f), shown.ToString());
    }
}
