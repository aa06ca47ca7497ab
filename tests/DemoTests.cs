/*
 * Runs the Demo program on the stub engine with scripted commands and checks both the change lines
 * it prints and the objects it leaves behind. Play feeds the commands as console input, invokes
 * the program's entry point and captures what it writes. The run ends when input runs out, so the
 * final scene stays in the static object list for inspection. Lookups like Find must therefore
 * come after Play, and each Play loads the scene anew.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static: the tests stay in one class, run one at a time.
public class DemoTests
{
    static string Play(string commands)
    {
        StringWriter output = new StringWriter();
        // Semicolons separate commands, one per input line.
        Console.SetIn(new StringReader(commands.Replace(';', '\n')));
        Console.SetOut(output);
        Assembly.Load("Example").EntryPoint.Invoke(null, new object[] { new string[0] });
        return output.ToString();
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    [Fact]
    public void SpaceFillsTheWakeUpBarUntilThePlayerWakes()
    {
        string output = Play("press Space;wait 0.02;wait 0.02;wait 0.2;press LeftControl Space;press Space");
        // Change lines follow object creation order, camera before bar, so a camera line after the
        // bar's 1 starts the next command's output.
        Assert.Contains("WakeUpBar value 1\nMain Camera at (0.00, 0.03)\nWakeUpBar value 0.8\n", output);
        Assert.Contains("Space sprite SpaceUp\n", output);
        Assert.EndsWith("Bed sprite EmptyBed\nBedAngel hidden\nBedDemon hidden\nSpace hidden\nSpace sprite SpaceDown\nPlayer sprite Player\nWakeUpBar hidden\nMain Camera at (0.00, 0.15)\n", output);
    }

    [Fact]
    public void AwakePlayerWalksAndJumpsOnlyFromTheFloor()
    {
        // Each press D 50 holds D for 50 frames, one second; ending at x 10 and never 20 means
        // only one of them moves the player.
        string output = Play("press D 50;press LeftControl Space;press D 50;press A;wait 0.02;press W;press W;press Q;hit Floor;press W;press Q");
        Animator animator = Find<Animator>("Player");
        Assert.Contains("Player at (10.00, 0.00)\n", output);
        Assert.DoesNotContain("Player at (20.00", output);
        Assert.Equal(-1, animator.GetFloat("Speed"));
        Assert.Equal(0, animator.GetFloat("Magnitude"));
        Assert.Contains("(0.00, 10.00)\n", output);
        Assert.Contains("(0.00, 20.00)\n", output);
    }

    [Fact]
    public void CameraScrollsUpThenLeftWithItsBottomEdge()
    {
        // Ninety seconds is 4500 frames.
        Play("wait 90");
        Vector2 camera = GameObject.Find("Main Camera").transform.position;
        Assert.InRange(camera.y, 30, 30.1f);
        Assert.InRange(camera.x, -24.1f, -24);
        Assert.Equal(camera.y - 6, GameObject.Find("Edge").transform.position.y, 2);
    }

    [Fact]
    public void TouchingTheBottomEdgeReloadsTheScene()
    {
        // The reload rebuilds the scene, so its last change lines are the fresh state: player
        // undrawn and bar shown.
        Assert.EndsWith("Player sprite Player (not drawn)\nWakeUpBar shown\n", Play("press LeftControl Space;enter Edge"));
    }

    [Fact]
    public void LiftTurnsAtItsPointsAndSpeedsUpTheCamera()
    {
        Play("wait 10.5");
        Assert.False(Find<Lift>("Lift").goingUp);
        // A fresh run of 1025 frames; hit Lift then sends the collision to both player and lift.
        Play("wait 20.5;hit Lift");
        Assert.True(Find<Lift>("Lift").goingUp);
        Assert.Equal(3, Find<Focus>("Main Camera").movingSpeed);
    }

    [Fact]
    public void WheelChairHalvesTheSpeedAndStopsTheCamera()
    {
        Assert.Equal("WheelChair hidden\n", Play("enter WheelChair"));
        Player player = Find<Player>("Player");
        Assert.Equal(5, player.speed);
        Assert.Equal(0, player.cam.movingSpeed);
        Assert.True(player.GetComponent<Animator>().GetBool("Chair"));
    }

    [Fact]
    public void OldManAsksForTheChairAndThanksForIt()
    {
        string output = Play("enter OldMan;exit OldMan;enter WheelChair;enter OldMan;exit OldMan;enter OldMan");
        // Exact output, so any extra change line from these six commands fails it.
        Assert.Equal("OldManAngel shown\nOldManDemon shown\nAsk shown\nAsk hidden\nWheelChair hidden\nOldMan sprite OldManWithChair\nThanks shown\nOldManAngel hidden\nOldManDemon hidden\nThanks hidden\nThanks shown\n", output);
        Player player = Find<Player>("Player");
        Assert.Equal(10, player.speed);
        Assert.Equal(1, player.cam.movingSpeed);
        Assert.False(player.GetComponent<Animator>().GetBool("Chair"));
    }

    [Fact]
    public void ClassRoomDoorClosesBehindThePlayerOnlyToItsLeft()
    {
        Assert.Equal("HomeDoor sprite DoorOpen\nHomeDoor sprite DoorClosed\nClassRoomDoor sprite DoorOpen\nClassRoomDoor sprite DoorClosed\n", Play("enter HomeDoor;exit HomeDoor;enter ClassRoomDoor;exit ClassRoomDoor"));
        Assert.EndsWith("ClassAngel shown\nClassDemon shown\nClassRoomDoor sprite DoorClosed\n", Play("press LeftControl Space;press A 150;enter ClassRoomDoor;exit ClassRoomDoor"));
        Assert.False(Find<BoxCollider2D>("ClassRoomDoor").isTrigger);
    }

    [Fact]
    public void StartedFormulasAppearEveryTwoSecondsAtASpawnPoint()
    {
        // Clones enter the object list when made; the template is not listed, so only clones carry
        // this name.
        Play("wait 2.1;press LeftControl Space;press A 150;enter ClassRoomDoor;exit ClassRoomDoor;wait 4.1");
        GameObject[] clones = SceneManager.objects.Where(o => o.name == "Formula(Clone)").ToArray();
        Assert.Equal(2, clones.Length);
        Assert.All(clones, clone => Assert.Contains(clone.transform.position, Find<Formula>("FormulaController").spawns.Select(spawn => spawn.position)));
    }

    [Fact]
    public void KnowledgeBarEndsTheGameAtTenOrZero()
    {
        // From the start value 5, seen after the Restart below, five clicks of one each reach 10
        // or 0.
        Assert.EndsWith("KnowledgeBar value 10\nAngelWin shown\n", Play(string.Join(';', Enumerable.Repeat("click Player GotKnowledge", 5)) + ";wait 1"));
        Assert.EndsWith("KnowledgeBar value 0\nDemonWin shown\n", Play(string.Join(';', Enumerable.Repeat("click Player LoseKnowledge", 5))));
    }

    [Fact]
    public void RestartStartsTimeAndTheSceneAnewAndQuitEndsTheProgram()
    {
        Assert.EndsWith("KnowledgeBar value 5\nDemonWin hidden\n", Play(string.Join(';', Enumerable.Repeat("click Player LoseKnowledge", 5)) + ";click ButtonController Restart"));
        Assert.Equal(1, Time.timeScale);
        // Empty because Quit shows no change and the loop ends before reading the GotKnowledge
        // command.
        Assert.Equal("", Play("click ButtonController Quit;click Player GotKnowledge"));
    }
}
