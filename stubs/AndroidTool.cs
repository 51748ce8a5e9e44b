// Stand-in for the Android ad bridge: no ad can play here, so it logs the call and reports the ad as watched.
using System;
using UnityEngine;

public enum AndroidToolEnum
{
    DeLock1
}

public class AndroidTool
{
    public static readonly AndroidTool single = new AndroidTool();

    public void CallAdEvent(AndroidToolEnum adEvent, Action watched)
    {
        Debug.Log("AndroidTool.CallAdEvent " + adEvent);
        watched();
    }
}
