// Stand-in for the mobile native dialogs plugin (MobileNativeMessage, MobileNativeRateUs, MNDialogResult).
// A dialog is printed; its answer comes from the host's input (NativeDialogs.Answer, the script's `answer RESULT`).
using System;
using UnityEngine;

public enum MNDialogResult
{
    YES,
    NO,
    RATED,
    REMIND,
    DECLINED,
}

// Stand-in only: the open dialog and its answer.
public static class NativeDialogs
{
    // What the open dialog does when answered (null: none open).
    public static Action<MNDialogResult> Pending;

    // Answers the open dialog; false when none is open.
    public static bool Answer(MNDialogResult result)
    {
        Action<MNDialogResult> pending = Pending;
        Pending = null;
        if (pending == null)
            return false;
        pending(result);
        return true;
    }
}

public class MobileNativeMessage
{
    public event Action OnComplete;

    public MobileNativeMessage(string title, string message, string ok)
    {
        StubHost.Print("dialog: " + title + "\n" + message + "\n[" + ok + "]");
        NativeDialogs.Pending = result => OnComplete?.Invoke();
    }
}

public class MobileNativeRateUs
{
    public event Action<MNDialogResult> OnComplete;

    string title, message, rate, remind, declined;

    public string androidAppUrl { get; private set; }

    public MobileNativeRateUs(string title, string message, string rate, string remind, string declined)
    {
        this.title = title;
        this.message = message;
        this.rate = rate;
        this.remind = remind;
        this.declined = declined;
    }

    public void SetAppleId(string id) { }

    public void SetAndroidAppUrl(string url) { androidAppUrl = url; }

    public void Start()
    {
        StubHost.Print("dialog: " + title + "\n" + message + "\n[RATED: " + rate + "] [REMIND: " + remind + "] [DECLINED: " + declined + "]");
        NativeDialogs.Pending = result =>
        {
            if (result == MNDialogResult.RATED)
                Application.OpenURL(androidAppUrl);
            OnComplete?.Invoke(result);
        };
    }
}
