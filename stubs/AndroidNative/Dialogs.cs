// Stand-in for the Android Native kit's pop-ups (message, dialog, rate-us) and native message: they print and answer "complete" on the next frame.
using System.Collections;
using UnityEngine;

// The pop-ups' common part: made on a new GameObject, printed, answered one frame later, then removed.
public abstract class AndroidPopUpBase : EventDispatcher
{
    public string title;
    public string message;

    protected static T Make<T>(string title, string message) where T : AndroidPopUpBase
    {
        T popUp = new GameObject(typeof(T).Name).AddComponent<T>();
        popUp.title = title;
        popUp.message = message;
        Debug.Log(typeof(T).Name + ": " + title + " | " + message);
        popUp.StartCoroutine(popUp.AnswerNextFrame());
        return popUp;
    }

    private IEnumerator AnswerNextFrame()
    {
        yield return null;
        object result = Answer();
        Debug.Log(GetType().Name + ": closed" + (result != null ? " with " + result : ""));
        dispatch("complete", result);
        Destroy(gameObject);
    }

    protected abstract object Answer();
}

public class AndroidMessage : AndroidPopUpBase
{
    public static AndroidMessage Create(string title, string message)
    {
        return Make<AndroidMessage>(title, message);
    }

    protected override object Answer() { return null; }
}

public class AndroidDialog : AndroidPopUpBase
{
    // The button the user presses (a test may change it).
    public static AndroidDialogResult answer = AndroidDialogResult.NO;

    public static AndroidDialog Create(string title, string message)
    {
        return Make<AndroidDialog>(title, message);
    }

    protected override object Answer() { return answer; }
}

public class AndroidRateUsPopUp : AndroidPopUpBase
{
    // The button the user presses (a test may change it).
    public static AndroidDialogResult answer = AndroidDialogResult.DECLINED;
    public string url;

    public static AndroidRateUsPopUp Create(string title, string message, string url)
    {
        AndroidRateUsPopUp popUp = Make<AndroidRateUsPopUp>(title, message);
        popUp.url = url;
        return popUp;
    }

    protected override object Answer()
    {
        if (answer == AndroidDialogResult.RATED)
            Application.OpenURL(url);
        return answer;
    }
}

public static class AndroidNative
{
    public static void showMessage(string title, string message)
    {
        Debug.Log("AndroidNative message: " + title + " | " + message);
    }
}
