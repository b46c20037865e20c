/*
 * Shows messages in three UI Text objects found by name in the scene. Each Show call cancels any
 * pending hide, sets its text, and optionally schedules DisableDebugText. DisableDebugText hides
 * all three texts together, not just the one that was shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugManager : MonoBehaviour {

    static DebugManager _instance;
    /// <summary>
    /// When no instance exists, the getter creates a "Debugger" object. AddComponent runs its Awake
    /// at once, which assigns _instance, so the new component is returned.
    /// </summary>
    public static DebugManager Instance { get { if (_instance == null) { GameObject go = new GameObject("Debugger"); go.AddComponent<DebugManager>(); } return _instance; } set { _instance = value; } }

    public Text debugText1;
    public Text debugText2;
    public Text debugText3;

    void Awake()
    {
        Instance = this;
        debugText1 = GameObject.Find("debugText1").GetComponent<Text>();
        debugText2 = GameObject.Find("debugText2").GetComponent<Text>();
        debugText3 = GameObject.Find("debugText3").GetComponent<Text>();
    }

    public void ShowDebugText1(string t, int waitForDisableTime = -1)
    {
        // CancelInvoke drops every pending hide, so a new message restarts the timer. The default
        // -1 leaves the text shown until a later timed call hides it.
        CancelInvoke();
        debugText1.enabled = true;
        debugText1.text = t;

        if (waitForDisableTime > -1)
            Invoke("DisableDebugText", waitForDisableTime);
    }

    public void ShowDebugText2(string t, int waitForDisableTime = -1)
    {
        CancelInvoke();
        debugText2.enabled = true;
        debugText2.text = t;

        if (waitForDisableTime > -1)
            Invoke("DisableDebugText", waitForDisableTime);
    }

    public void ShowDebugText3(string t, int waitForDisableTime = -1)
    {
        CancelInvoke();
        debugText3.enabled = true;
        debugText3.text = t;

        if (waitForDisableTime > -1)
            Invoke("DisableDebugText", waitForDisableTime);
    }

    void DisableDebugText()
    {
        debugText1.enabled = false;
        debugText2.enabled = false;
        debugText3.enabled = false;
    }
}
