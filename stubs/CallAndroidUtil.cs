// Stand-in for the Android bridge: there is no Android side here, so each call is only logged.
using UnityEngine;

public class CallAndroidUtil
{
    public static CallAndroidUtil GetInstance { get; } = new CallAndroidUtil();

    public void CallAndroid(string name) => Debug.Log("CallAndroid " + name);
}
