using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no saved PlayerPrefs and fresh GameContants, then drives the scene that the
/// example builds as the example does.
/// </summary>
public abstract class GameTest
{
    private static readonly FieldInfo[] stateFields = typeof(GameContants).GetFields().Where(f => f.IsStatic && !f.IsLiteral).ToArray();
    private static readonly object[] freshState = stateFields.Select(f => Copy(f.GetValue(null))).ToArray();

    protected readonly StringWriter output = new StringWriter();
    protected Session game;

    private static object Copy(object value) => value is Array array ? array.Clone() : value;

    /// <summary>GameContants as at the program's start, as a new run has it.</summary>
    protected static void FreshGameContants()
    {
        for (int i = 0; i < stateFields.Length; i++)
        {
            stateFields[i].SetValue(null, Copy(freshState[i]));
        }
    }

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        FreshGameContants();
        RCC_Settings.instance.controllerType = RCC_Settings.ControllerType.Mobile;
        Console.SetOut(output);
    }

    protected void Start(params string[] commands)
    {
        game = new Session();
        Run(commands);
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            game.Run(command);
        }
    }

    protected static void Save(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    /// <summary>Plays, meets the boss, skips the cut scene and closes the objective: the level's goals run.</summary>
    protected void MeetBoss(int boss)
    {
        Run("click HUD PlayBtn", "wait 2.1", "click HUD CloseCurrentDialog BossIntroductionPanel",
            "enter Boss" + boss + " Player", "wait 2.1", "click CutSceneController SkipCutScene", "wait 0.4",
            "click HUD CloseCurrentDialog ObjectivePanel");
    }

    protected static T Get<T>(string name) => Session.Find(name).GetComponent<T>();

    protected static string Text(string name) => Get<Text>(name).text;

    protected static string SpriteOf(string name) => Get<Image>(name).sprite?.name;

    protected static bool Shown(string name) => Session.Find(name).activeInHierarchy;

    protected static bool Loading() => Host.liveObjects.Any(o => o.name == "Loading");

    protected static Vector3 Position(string name) => Session.Find(name).transform.position;
}
