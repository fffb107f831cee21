/*
 * Finds two buttons, a label and an input by scene object name and hooks the button clicks.
 * Button1 sends the input's text to the plugin layer as a COPYTEXT event, and PastString stores a
 * string passed in.
 */
using UnityEngine;

public class CopyText : MonoBehaviour {

    public GameObject Button1;
    public GameObject Button2;
    public UILabel Label;
    public UIInput input;
    public string Str;
    void Start()
    {
        Button1 = GameObject.Find("Button1");
        Button2 = GameObject.Find("Button2");
        // GameObject.Find returns null when no object has that name, so GetComponent here would
        // throw.
        Label = GameObject.Find("Label").GetComponent<UILabel>();
        input = GameObject.Find("input").GetComponent<UIInput>();
        UIEventListener.Get(Button1).onClick = OnButton1Click;
        UIEventListener.Get(Button2).onClick = OnButton2Click;


        // k is ln 10000 ≈ 9.21, so sizeAll ≈ 91.2; both are only logged.
        float k = Mathf.Log(10000f);
        float sizeAll = 10000 * k / 1010;
        Debug.Log(k + "__________" + sizeAll);
    }

    void OnButton2Click(GameObject go)
    {
        Debug.Log("######OnButton2Click");
    }

    void OnButton1Click(GameObject go)
    {
        Debug.Log("######COPYTEXT");
        PluginsSDK.ExecutePluginsEvent(PluginsSDK.PluginsEvent.COPYTEXT, this.input.value);
    }

    public void PastString(string str)
    {
        Str = str;
        Debug.Log("PastString__"+Str);
    }
}
