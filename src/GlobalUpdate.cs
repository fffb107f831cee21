/*
 * Runs queued actions from the static getForUIRun list, one per 0.1-second tick, oldest first.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GlobalUpdate : MonoBehaviour {
    public static List<Action> getForUIRun = new List<Action>();
    void Start()
    {
        InvokeRepeating("getUIUpdate", 0, 0.1f);
    }
    public static void InstantiateGo(UnityEngine.Object obj)
    {
        // The clone, not the source object, survives scene loads.
        DontDestroyOnLoad(Instantiate(obj));
    }
    void getUIUpdate()
    {
        if (getForUIRun.Count > 0)
        {
            if (getForUIRun[0] != null)
            {
                try
                {
                    getForUIRun[0]();
                }
                catch (Exception e)
                {
                    Debug.LogError("GlobalUpdate处理错误 跳出循环 " + e);
                }
            }
            else
            {
                Debug.LogError("此消息为null");
            }
            // The head is removed even when it was null or threw, so one bad entry cannot stall
            // the queue.
            getForUIRun.RemoveAt(0);
        }
    }
}
