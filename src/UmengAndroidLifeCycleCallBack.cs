/*
 * Survives scene loads and reports each app pause, resume and quit to Umeng analytics.
 */
using UnityEngine;

public class UmengAndroidLifeCycleCallBack : MonoBehaviour {


    //透传方式的回调Awake，下面的方法必须实现
    void Awake() {
        // Without this, the callbacks would stop once a new scene unloads the object.
        DontDestroyOnLoad(gameObject);
    }


    void OnApplicationPause(bool isPause) {
        if (isPause) {
            Umeng.Analytics.onPause();
        } else {
            Umeng.Analytics.onResume();
        }
    }


    void OnApplicationQuit() {
        Umeng.Analytics.onKillProcess();
    }
}
