using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game as play/ does and drives it with play's commands. The
/// stand-in's lines (triggers, sounds, scene loads) are kept in shown.</summary>
public abstract class Play
{
    protected readonly StringWriter shown = new StringWriter();
    /// <summary>The first line of each conversation that Say clicked through.</summary>
    protected readonly List<string> said = new List<string>();

    protected Play()
    {
        Console.SetOut(shown);
        Console.SetError(TextWriter.Null);
        Game.Open();
        Input.axes.Clear();
        Do("mouse 0 0");
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Game.Do(command);
    }

    /// <summary>The main scene after its first frame, with the opening being typed.</summary>
    protected static Database MainScene()
    {
        Engine.Load("main");
        Engine.Frame(Game.FrameTime);
        return Find<Database>("GameManager");
    }

    /// <summary>Clicks through the conversation shown: each line filled, then the next.</summary>
    protected static void Finish(Database db)
    {
        for (int i = 0; i < 100 && db.textIsShown; i++) Do("press next");
    }

    /// <summary>The main scene once the opening and conversation 1 are over.</summary>
    protected static Database AfterOpening()
    {
        Database db = MainScene();
        Opening(db);
        return db;
    }

    /// <summary>Clicks through the opening, waits for the fade and zoom, and clicks through text 1.</summary>
    protected static void Opening(Database db)
    {
        Finish(db);
        Do("wait 5.1");
        Finish(db);
    }

    /// <summary>Holds the key until done, clicking through each conversation met on the way.</summary>
    protected void Walk(Database db, string direction, Func<bool> done)
    {
        for (int i = 0; i < 3600 && !done(); i++)
        {
            if (db.textIsShown) Say(db);
            Do("hold " + direction, "wait 0.0167");
        }
        Do("hold none");
    }

    /// <summary>Clicks through the conversation shown until it closes, keeping its first line in said.</summary>
    protected void Say(Database db)
    {
        int closed = Times("[textBox] TextOut");
        Do("press next");
        said.Add(db.test.text);
        while (db.textIsShown && Times("[textBox] TextOut") == closed) Do("press next");
    }

    /// <summary>After the opening, with the totem taken and Jessica's greeting heard, Jessica is
    /// possessed and conversations 5 and 7 are over.</summary>
    protected Database Possessed()
    {
        Database db = AfterOpening();
        Do("click totem");
        Finish(db);
        Walk(db, "right", () => said.Count > 0);
        Do("take 1", "click jessica");
        Say(db);
        Say(db);
        return db;
    }

    /// <summary>How many times the stand-in printed line.</summary>
    protected int Times(string line)
    {
        return shown.ToString().Split(line + "\n").Length - 1;
    }

    protected static float X(string name)
    {
        return GameObject.Find(name).transform.position.x;
    }

    protected static T Find<T>(string name) where T : class
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
