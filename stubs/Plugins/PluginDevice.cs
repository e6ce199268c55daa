// Stand-in for the phone the plug-ins talk to, not a device: the plug-in stand-ins hand their answers
// to it, and it delivers them from its Update on a later frame, as a device's answers arrive.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class PluginDevice : MonoBehaviour
{
    private static PluginDevice _device;
    private readonly List<KeyValuePair<int, Action>> _answers = new List<KeyValuePair<int, Action>>();

    internal static void Later(Action answer)
    {
        if (!_device)
        {
            GameObject go = new GameObject("Device");
            DontDestroyOnLoad(go);
            _device = go.AddComponent<PluginDevice>();
        }
        _device._answers.Add(new KeyValuePair<int, Action>(Time.frameCount, answer));
    }

    void Update()
    {
        foreach (KeyValuePair<int, Action> answer in _answers.ToArray())
        {
            if (answer.Key < Time.frameCount)
            {
                _answers.Remove(answer);
                answer.Value();
            }
        }
    }
}
