using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run of the game: a clear world and an empty save folder.
/// </summary>
public abstract class World
{
    protected World()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        Engine.Clear();
        // A new run starts with no handlers on the ad providers' static events.
        foreach (FieldInfo handlers in typeof(AAdProvider).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
        {
            handlers.SetValue(null, null);
        }
        ShopButton.Clicks = 0;
    }

    /// <summary>
    /// The boot level, run until the main menu is loaded and the devices have answered.
    /// </summary>
    protected static RunTimeData Boot()
    {
        Levels.Boot();
        Engine.Step(3);
        return RunTimeData.Instance;
    }

    /// <summary>
    /// The race level of the first classic race, loaded from the main menu, its first frames run.
    /// </summary>
    protected static GameUIMain RaceLevel()
    {
        Boot().CurrentRace = RaceManager.Instance.RaceSets[0].ClassicList[0];
        Application.LoadLevel("Race");
        Engine.Step();
        GameUIMain ui = Levels.Race();
        Engine.Step(2);
        return ui;
    }

    /// <summary>
    /// A new run of the game on the same saves.
    /// </summary>
    protected static RunTimeData Restart()
    {
        Engine.Clear();
        return Boot();
    }

    protected static void Click(Component widget)
    {
        widget.gameObject.SendMessage("OnClick");
    }

    protected static void Press(Component widget, bool pressed)
    {
        widget.gameObject.SendMessage("OnPress", pressed);
    }

    /// <summary>
    /// Confirms the popup on screen; it closes at the end of the frame.
    /// </summary>
    protected static void Confirm()
    {
        Levels.Find<UIConfirmationPopup>().ConfirmButton.SendMessage("OnClick");
        Engine.Step();
    }
}
