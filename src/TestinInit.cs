/*
 * Sets Testin's app channel from config, initializes it, then removes itself.
 */
using UnityEngine;

public class TestinInit : MonoBehaviour
{
    private void Awake()
    {
        TestinAgentHelperConfig.appChannel = GlobalClass.GameInfoForConfig.UniqueSerial;
        TestinAgentHelper.Init();
        Destroy(this);
    }
}
