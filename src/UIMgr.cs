/*
 * Keeps the single UI manager that creates, resumes and destroys windows and hands out draw-depth
 * steps. StartWindow first destroys a current window of another type, while AddNewWindow stacks on
 * top; both reuse a window of the same type found in HistoryWindow_List. Creation loads the UI
 * root prefab on first use, builds the window, calls OnCreate and resumes it. CurrentLayerNum is
 * the shared depth counter that panels read and that returns to 100 when the last window goes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Client.UIScript;

/// <summary>
///  UI manage center, singleton mode
/// </summary>
public class UIMgr
{
    /// <summary>
    /// current window
    /// </summary>
    private UIBaseWindow currentWindow;

    /// <summary>
    /// current window list.
    /// </summary>
    public List<UIBaseWindow> CurrentWindow_List;

    /// <summary>
    /// window history
    /// </summary>
    public List<UIBaseWindow> HistoryWindow_List;

    static UIMgr instance;

    private UnityEngine.GameObject _uiRoot;

    /// <summary>
    /// Rises by depthDegree per step, e.g. 100, 110, 120; Clear returns it to 100.
    /// </summary>
    public int CurrentLayerNum = 100;

    public int depthDegree = 10;

    /// <summary>
    /// Gets the UI root win
    /// </summary>
    public GameObject UIRoot {
        get { return _uiRoot; }
    }

    GameObject UIWin;
    public GameObject UiRootWin {
        get{ return UIWin;}
        // If set before the first window is created, the root prefab is not loaded, so UIRoot
        // stays null and UiCamera keeps whatever was assigned.
        set{ UIWin = value;}

    }

    private UnityEngine.Camera uiCamera;
    public UnityEngine.Camera UiCamera {
        get {return uiCamera;}
        set{uiCamera = value;}
        
    }



    private string uiPrePath;
    public string UIPrePath
    {
        get { return uiPrePath; }
        set { uiPrePath = value; }
    }

    private UIMgr ()
    {
        CurrentWindow_List = new List<UIBaseWindow> ();
        HistoryWindow_List = new List<UIBaseWindow> ();
    }

    public static UIMgr GetInstance ()
    {
        if (instance == null) {
            instance = new UIMgr ();
        }
        return instance;
    }

    public int UpDateCurrentLayerNum ()
    {
        CurrentLayerNum += depthDegree;
        return CurrentLayerNum;
    }

    /// <summary>
    /// Gets the current window.
    /// </summary>
    /// <returns>
    /// The current window.
    /// </returns>
    public UIBaseWindow GetCurrentWindow ()
    {
        return currentWindow;
    }

    /// <summary>
    /// Starts the window.
    /// </summary>
    /// <returns>
    /// The window.
    /// </returns>
    /// <param name='intent'>
    /// Intent.
    /// </param>
    public UIBaseWindow StartWindow (Intent intent)
    {
        // Exact type comparison: starting the type that is already current keeps that window and
        // only resumes it below.
        if (currentWindow != null && !currentWindow.GetType ().Equals (intent.GetWindowType ())) {
            DestroyWindow (currentWindow);
        }
        UIBaseWindow history = ContainsWindow (intent.GetWindowType ());
        if (history != null) {
            WindowResumeEvent (history);
            return history;
        }
                
        // The argument is replaced inside WindowCreateEvent, which also sets currentWindow, so the
        // new window is what is returned.
        WindowCreateEvent (currentWindow, intent.GetWindowType ());
        return currentWindow;
    }

    public UIBaseWindow AddNewWindow(Intent intent)
    {
        UIBaseWindow history = ContainsWindow (intent.GetWindowType ());
        if (history != null) {
            WindowResumeEvent (history);
            return history;
        }

        WindowCreateEvent (currentWindow, intent.GetWindowType ());
        return currentWindow;
    }

    private void WindowCreateEvent (UIBaseWindow window, Type type)
    {

        

        if (UIWin == null) {
            // The root, its Camera child and its UIWin child are set up once, before the window's
            // OnCreate, which needs UiRootWin.
            _uiRoot = (UnityEngine.GameObject)GameObject.Instantiate (Resources.Load ("UI/UI Root") as UnityEngine.GameObject);
            _uiRoot.name = "UIView_" + Application.loadedLevelName;
			uiCamera = _uiRoot.transform.FindChild("Camera").GetComponent<Camera>();
            UIWin = _uiRoot.transform.FindChild ("UIWin").gameObject;
        }	
        // Needs a public parameterless constructor; ToString, the full type name by default,
        // becomes the base of the parent object's name.
        window = (Activator.CreateInstance (type) as UIBaseWindow);
        HistoryWindow_List.Add (window);
        currentWindow = window;
        window.OnCreate (window.ToString ());

        WindowResumeEvent (window);
    }

    private void WindowResumeEvent (UIBaseWindow window)
    {
        currentWindow = window;
        window.OnResume ();

        // Resuming a window already listed does not add it twice.
        if (!CurrentWindow_List.Contains (window)) {
            CurrentWindow_List.Add (window);
        }
    }

   private int _GetPanelDepth(GameObject gObj)
    {
        if(gObj == null)
            return 0;

        int depth = 0;
        // Checks the object's own active panel, then only its direct children, returning the first
        // active depth found, or 0.
        var panel = gObj.GetComponent<UIPanel>();
        if(panel != null && panel.gameObject.activeSelf)
        {
            depth = panel.depth;
            return depth;
        }

        for(int i = 0; i < gObj.transform.childCount; i++)
        {
            Transform child = gObj.transform.GetChild(i);
           var childPanel = child.GetComponent<UIPanel>();
           if(childPanel != null && childPanel.gameObject.activeSelf)
            {
                depth = childPanel.depth;
                return depth;
            }
        }

        return depth;
    }

    public int _GetMaxPanelDepth()
    {
        int depth = 0;
        if( UIPanel.list != null && UIPanel.list.Count > 0)
        {
            // Reads the last entry of UIPanel.list; 0 when the list is null or empty.
            depth =  UIPanel.list[UIPanel.list.Count-1].depth;
        }
        return depth;
    }


    private void _SetPanelDepth(GameObject gObj )
    {
        if (gObj == null )
            return;

        var panel = gObj.GetComponent<UIPanel>();
        if(panel != null)
        {
            // Adds rather than assigns: with CurrentLayerNum 110, depths 0 and 2 in the subtree
            // become 110 and 112, and a second call would add 110 again.
            panel.depth += CurrentLayerNum;
        }

        for(int i = 0; i < gObj.transform.childCount; i++)
        {
            Transform child = gObj.transform.GetChild(i);
            _SetPanelDepth(child.gameObject);
        }
    }
    /// <summary>
    /// Hides the window.
    /// </summary>
    /// <param name='window'>
    /// UIBaseWindow.
    /// </param>
    public void HideWindow (UIBaseWindow window)
    {
        window.OnHide ();
    }

    /// <summary>
    /// Destroies the window.
    /// </summary>
    /// <param name='window'>
    /// UIBaseWindow.
    /// </param>
    public void DestroyWindow (UIBaseWindow window)
    {
        window.OnStop ();

        if (CurrentWindow_List.Contains (window)) {
            CurrentWindow_List.Remove (window);
        }

        if (HistoryWindow_List.Contains (window)) {
            HistoryWindow_List.Remove (window);
        }

        // When windows remain the last listed one becomes current; it is not resumed here, so a
        // hidden one stays hidden.
        if (CurrentWindow_List.Count == 0) {
            Clear ();
        } else {
            currentWindow = CurrentWindow_List [CurrentWindow_List.Count - 1];
        }
    }

    /// <summary>
    /// Destroies all window.
    /// </summary>
    public void DestroyAllWindow ()
    {
        // A window that is in both lists gets OnStop once.
        foreach (UIBaseWindow window in CurrentWindow_List) {
            window.OnStop ();
        }
        foreach (UIBaseWindow window in HistoryWindow_List) {
            if (!CurrentWindow_List.Contains (window)) {
                window.OnStop ();
            }
        }
        // Clear empties both lists and resets the counter but keeps the UI root objects for the
        // next window.
        Clear ();
    }

    /// <summary>
    /// Containses the window.
    /// </summary>
    /// <returns>
    /// The window.
    /// </returns>
    /// <param name='type'>
    /// UIBaseWindow.
    /// </param>
    public UIBaseWindow ContainsWindow (Type type)
    {
        // Matches the exact runtime type, so a subclass of the requested type is not returned.
        foreach (UIBaseWindow window in HistoryWindow_List) {
            if (window.GetType ().Equals (type)) {
                return window;
            }
        }
        return null;
    }			

    /// <summary>
    /// Clear this instance.
    /// </summary>
    private void Clear ()
    {
		CurrentLayerNum = 100;
        currentWindow = null;
        CurrentWindow_List.Clear ();
        HistoryWindow_List.Clear ();
    }
	
	public UIBaseWindow GetWindow<T>() where T: UIBaseWindow{
		 foreach (UIBaseWindow window in HistoryWindow_List) {
            if (window.GetType ().Equals (typeof(T))) {
                return window;
            }
        }
        return null;
	}
}
