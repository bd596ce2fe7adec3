// Stand-in for the native side of the mobile plugins (no phone or SDK here): the answers that real native code
// sends back asynchronously are run here on the next frame of the engine's simulated clock.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NativeAnswers : MonoBehaviour
{
    static NativeAnswers runner;

    readonly List<KeyValuePair<int, Action>> pending = new List<KeyValuePair<int, Action>>();

    // Runs the answer in a later frame than the one that asked.
    public static void NextFrame(Action answer)
    {
        if (runner == null)
        {
            GameObject holder = new GameObject("NativeAnswers");
            DontDestroyOnLoad(holder);
            runner = holder.AddComponent<NativeAnswers>();
        }
        runner.pending.Add(new KeyValuePair<int, Action>(Time.frameCount, answer));
    }

    // What UnitySendMessage does: the object is looked up when the answer arrives; if it is not there, the answer is lost.
    public static void SendToObject(string objectName, string method, string value)
    {
        NextFrame(() =>
        {
            GameObject receiver = GameObject.Find(objectName);
            if (receiver != null)
            {
                receiver.SendMessage(method, value);
            }
        });
    }

    void Update()
    {
        List<KeyValuePair<int, Action>> due = pending.FindAll(p => p.Key < Time.frameCount);
        pending.RemoveAll(p => p.Key < Time.frameCount);
        foreach (KeyValuePair<int, Action> answer in due)
        {
            answer.Value();
        }
    }
}
