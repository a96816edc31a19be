// Stand-in for the NativeShare plugin: the share sheet is the log; Share writes what is shared.
using UnityEngine;

public class NativeShare
{
    string text = "";

    public NativeShare SetText(string text) { this.text = text ?? ""; return this; }
    public void Share() => Debug.Log("NativeShare: " + text);
}
