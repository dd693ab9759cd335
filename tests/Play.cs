using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the start does, fed typed commands; each test begins a new run.</summary>
public abstract class Play
{
    protected const string ToMenu = "wait 13\nwait 4.5\npress Space\nwait 2.5";
    protected readonly StringWriter log = new StringWriter();

    protected Play()
    {
        GameController.newScore = 0;
        PlayerBehaviour.deathCounter = 0;
        Game.Start(log);
    }

    /// <summary>Runs the commands and returns what they printed; no script may fail.</summary>
    protected string Run(string commands)
    {
        int from = log.GetStringBuilder().Length;
        foreach (string line in commands.Split('\n')) Game.Command(line);
        string printed = log.ToString().Substring(from);
        Assert.DoesNotContain("[error]", printed);
        return printed;
    }

    protected string ToStage(int n) => Run(ToMenu + "\nclick START\nclick Stage " + n + "\nwait 3.5");

    /// <summary>The last GUI line printed.</summary>
    protected string LastGui() => log.ToString().Split('\n').Last(line => line.StartsWith("[gui]")).Trim();

    protected static Vector3 Pos(string name) => GameObject.Find(name).transform.position;
    protected static string Text(string name) => GameObject.Find(name).guiText.text;
}
