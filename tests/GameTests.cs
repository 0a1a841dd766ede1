/*
 * Plays the example scene "Main" through Program.Step and checks player movement, hitting a hand,
 * stealing food, the freeze key, the photo's outcome, game over and reload. The constructor
 * rebuilds the scene before each test, and small helpers reach the hands, the player's hand and
 * the photo frame by tag or type. Output captures what steps print, so messages such as the
 * outcome and sound lines can be asserted. Each test holds the Xunit name of the behaviour it
 * checks.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene "Main" through Program.Step, as a user's typed lines do.
public class GameTests
{
    public GameTests()
    {
        Program.Load();
        // Input.mousePosition is static and outlives a reload, so this resets the mouse left by an
        // earlier test. It also steps one frame, which runs every Start.
        Program.Step("@0,0");
    }

    static GameObject[] Hands() => GameObject.FindGameObjectsWithTag("PlayerHand");

    static HandAI Hand(int i) => Hands()[i].GetComponent<HandAI>();

    static Transform Player() => GameObject.FindObjectOfType<LeftHandCtrl>().transform;

    static Transform Frame() => GameObject.FindObjectOfType<PlayerCamera>().transform;

    /// <summary>
    /// Console.Out is restored in finally, even if a step throws, so later tests and the runner's
    /// own output are not left redirected.
    /// </summary>
    static string Output(params string[] lines)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in lines)
            {
                Program.Step(line);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void MoveUpStopsAtTheTopOfTheView()
    {
        Program.Step("W");
        // One frame of W at Speed 5 and 1/60 s moves y from -3 to -3 + 5/60 ≈ -2.917, compared to
        // three decimals.
        Assert.Equal(-3 + 5 / 60f, Player().position.y, 3);
        // 100 frames: too few for the hands to take all the food and end the game.
        Program.Step("100 W A");
        // The view's top is y = 5 and its left edge is x = -5*1.6 = -8. Each range allows one
        // frame's step of 5/60 inside the edge.
        Assert.InRange(Player().position.y, 5 - 5 / 60f, 5);
        Assert.InRange(Player().position.x, -8, -8 + 5 / 60f);
    }

    [Fact]
    public void HitTurnsBackATouchingHandThatCarriesNoFood()
    {
        HandAI carrier = Hand(0), free = Hand(1);
        carrier.transform.position = carrier.TargetObject.transform.position;
        Program.Step("");
        Assert.Equal(HandAI.HandStage.back, carrier.stage);
        Program.Step("E");
        carrier.transform.position = free.transform.position = Player().position;
        Program.Step("");
        Assert.Contains("(sound of Player hand)", Output("Space"));
        Assert.Equal(HandAI.HandStage.Stop, carrier.stage);
        Assert.Equal(HandAI.HandStage.back, free.stage);
        Assert.Equal(HandAI.HandStage.Stop, Hand(2).stage);
    }

    [Fact]
    public void StealClampsTheFoodCarriesItHomeAndDestroysIt()
    {
        HandAI hand = Hand(0);
        // The other hands stay put, so the food is not all taken (a loss) before this one is home.
        Hands()[1].SendMessage("SetOver");
        Hands()[2].SendMessage("SetOver");
        Vector3 home = hand.transform.position;
        // The 600-frame cap (10 s at 60 frames a second) keeps the test from looping forever if
        // the hand never turns back.
        for (int i = 0; i < 600 && hand.stage != HandAI.HandStage.back; i++)
        {
            Program.Step("");
        }
        GameObject food = hand.TargetObject;
        Assert.Equal("Clemped", food.tag);
        Assert.Same(hand.transform, food.transform.parent);
        for (int i = 0; i < 600 && food != null; i++)
        {
            Program.Step("");
            // While parented to the hand, the food must stay within 0.1 of it every frame. A
            // destroyed food compares equal to null through Object's ==.
            Assert.True(food == null || Vector3.Distance(food.transform.position, hand.transform.position) < 0.1f);
        }
        Assert.True(food == null);
        Assert.True(Vector3.Distance(home, hand.transform.position) < 0.1f);
        Program.Step("");
        Assert.Equal(HandAI.HandStage.forward, hand.stage);
    }

    [Fact]
    public void FreezeStopsTheHandsForStopSkillTime()
    {
        Program.Step("E");
        Vector3 before = Hands()[0].transform.position;
        Assert.All(Hands(), h => Assert.Equal(HandAI.HandStage.Stop, h.GetComponent<HandAI>().stage));
        // The E frame plus 178 frames is 179/60 ≈ 2.98 s, just under StopSkillTime 3, so the hand
        // must not have moved. Five more frames reach 184/60 ≈ 3.07 s, past the limit.
        Program.Step("178");
        Assert.Equal(before, Hands()[0].transform.position);
        Program.Step("5");
        Assert.Equal(HandAI.HandStage.forward, Hand(0).stage);
        Assert.NotEqual(before, Hands()[0].transform.position);
        // A hand with CanSkillEffect off must stay in forward when E is pressed.
        Hand(1).CanSkillEffect = false;
        Program.Step("E");
        Assert.Equal(HandAI.HandStage.forward, Hand(1).stage);
    }

    [Fact]
    public void PhotoWinsOnlyWithEnoughFoodAndNoHand()
    {
        // E runs first, which the freeze test shows stops the hands. (400,250) puts the 3x2 frame
        // at world (0,0) over food with no hand, (650,250) puts it at x = 5 away from food, and
        // the third case moves a hand into the frame.
        Assert.Contains("You win!", Output("E", "@400,250", "Mouse0"));
        Program.Load();
        Assert.Contains("You lose!", Output("E", "@650,250", "Mouse0"));
        Program.Load();
        Hand(0).transform.position = new Vector3(1, 0.5f, 0);
        Assert.Contains("You lose!", Output("E", "@400,250", "Mouse0"));
    }

    [Fact]
    public void NoFoodLeftLoses()
    {
        string output = "";
        // The cap is 3000 frames, or 50 s. The loop stops as soon as no food is tagged "Food", and
        // the loss is expected one frame later.
        for (int i = 0; i < 3000 && GameObject.FindGameObjectsWithTag("Food").Length > 0; i++)
        {
            output += Output("");
        }
        Assert.DoesNotContain("You lose!", output);
        Assert.Contains("You lose!", Output(""));
    }

    [Fact]
    public void GameOverStopsEverythingAndTheFirstOutcomeStands()
    {
        Output("@400,250", "Mouse0");
        Vector3[] hands = Hands().Select(h => h.transform.position).ToArray();
        Vector3 player = Player().position, frame = Frame().position;
        // After the win, the freeze key, 300 frames of W and a second click must move nothing and
        // print no outcome. A direct SendWinMesg(false) is then also ignored.
        string later = Output("E", "300 W @0,0", "Mouse0");
        GameObject.Find("Win").SendMessage("SendWinMesg", false);
        Assert.Equal(hands, Hands().Select(h => h.transform.position));
        Assert.Equal(player, Player().position);
        Assert.Equal(frame, Frame().position);
        Assert.DoesNotContain("You", later);
    }

    [Fact]
    public void ReloadBuildsTheSceneAgainAndHidesTheCursor()
    {
        Program.Step("W");
        Transform player = Player();
        Cursor.visible = true;
        Program.Step("R");
        // After R, the old player's Transform compares equal to null once the scene is rebuilt,
        // and the new player starts again at y = -3.
        Assert.True(player == null);
        Assert.Equal(-3, Player().position.y);
        Program.Step("");
        Assert.False(Cursor.visible);
    }
}
