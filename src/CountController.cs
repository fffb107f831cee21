using UnityEngine;
using System.Collections;

public class CountController : MonoBehaviour {
    int count;
    int step;
    int a = 10000;
    int b = 2156;

    void Start () {
        count = a + b;
        step = ((count - a) / 10);
        StartCoroutine(compute());
    }
	
    IEnumerator compute()
    {
        yield return new WaitForSeconds(0.1f);
        if (a != count && a < count)
        {
            a = Mathf.Min(a + step, count);
            Debug.Log("a   " + a);
            Debug.Log("c  " + count);
            StartCoroutine(compute());
        }
        else
        {
            a = count;
            StopCoroutine("compute");
        }
    }
    void OnGUI()
    {
        GUI.Label(new Rect(10f, 10f, 100f, 20f), a.ToString());
    }
}
