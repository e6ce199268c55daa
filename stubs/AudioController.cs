// Stand-in for the audio toolkit (AudioController), not the toolkit itself: no sound plays; it keeps
// what it was asked, for the host to show.
using System.Collections.Generic;
using UnityEngine;

public class AudioController
{
    public static readonly List<string> Played = new List<string>();
    public static readonly Dictionary<string, float> CategoryVolumes = new Dictionary<string, float>();

    static AudioController()
    {
        Engine.Cleared += () =>
        {
            Played.Clear();
            CategoryVolumes.Clear();
        };
    }

    public static void Play(string audioID)
    {
        Played.Add(audioID);
    }

    public static void SetCategoryVolume(string category, float volume)
    {
        CategoryVolumes[category] = volume;
    }
}
