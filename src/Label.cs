/*
 * A text that shows either a localized text by ID (Key) or plain text (LabelText) on the Text of
 * its object. Labels with a Key show the text again in the new language when LocalizationManager
 * switches language. Typewriter types a localized text out a few letters a frame and then calls
 * back; Stop ends the typing where it is.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ALBEREL
{
}

public class Label : MonoBehaviour
{
    public static readonly List<Label> LiveLabels = new List<Label>();

    /// <summary>
    /// Letters shown per second while typing.
    /// </summary>
    public float TypeSpeed = 40f;

    private int key;
    private string typingText;
    private float typedTime;
    private Action typedCallBack;

    public int Key
    {
        get { return key; }
        set
        {
            key = value;
            Refresh();
        }
    }

    public string LabelText
    {
        get { return GetComponent<Text>().text; }
        set
        {
            key = 0;
            GetComponent<Text>().text = value;
        }
    }

    private void Awake()
    {
        LiveLabels.Add(this);
    }

    private void OnDestroy()
    {
        LiveLabels.Remove(this);
    }

    public void Refresh()
    {
        if (key != 0)
        {
            GetComponent<Text>().text = LocalizationManager.Instance.GetText(key);
        }
    }

    public void Typewriter(int textID, Action CallBack)
    {
        key = textID;
        typingText = LocalizationManager.Instance.GetText(textID);
        typedTime = 0;
        typedCallBack = CallBack;
        GetComponent<Text>().text = "";
    }

    public void Stop()
    {
        typingText = null;
        typedCallBack = null;
    }

    private void Update()
    {
        if (typingText == null)
        {
            return;
        }
        typedTime += Time.deltaTime;
        int count = Math.Min(typingText.Length, (int)(typedTime * TypeSpeed));
        GetComponent<Text>().text = typingText.Substring(0, count);
        if (count == typingText.Length)
        {
            Action callBack = typedCallBack;
            Stop();
            callBack?.Invoke();
        }
    }
}
