/*
 * Drives a fresh Scene frame by frame and checks the robot's roaming, the boundary line, the
 * sliders, the buttons, corner dragging and the trail. Each frame lasts 1/60 s times
 * Time.timeScale, and mouse positions map to world units at 10/600 per pixel from the screen
 * center (400, 300).
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// One class: Time and Input are the engine's statics, so these tests never run side by side.
public class SceneTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so each test starts with corners at (±4, ±3), speed
    /// 0.5, turn 45, margin 45 and time scale 1.
    /// </summary>
    readonly Scene scene = new Scene();

    public SceneTests()
    {
        // Time.timeScale is static and outlives the previous test's scene, so it is reset here.
        Time.timeScale = 1f;
    }

    void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
            scene.Frame();
    }

    static void AssertNear(float x, float y, float z, Vector3 actual)
    {
        // Comparing the two-decimal strings treats 3.333 and 3.33 as equal.
        Assert.Equal(new Vector3(x, y, z).ToString(), actual.ToString());
    }

    Vector3 RobotPosition => scene.robot.transform.position;

    [Fact]
    public void RoamsInsideTheBoundaryAndTurnsAtItsEdges()
    {
        scene.robot.forwardSpeedSlider.value = 2f;
        var headings = new HashSet<int>();
        // 7200 frames are 120 simulated seconds.
        for (int i = 0; i < 7200; i++)
        {
            scene.Frame();
            headings.Add(scene.Heading);
            // It overshoots an edge while it turns, by under 0.6 units at this speed.
            Assert.InRange(RobotPosition.x, -5f, 5f);
            Assert.InRange(RobotPosition.y, -4f, 4f);
        }
        // More than 100 distinct headings shows that it turned many times, not just once.
        Assert.True(headings.Count > 100);
    }

    [Fact]
    public void DrawsTheBoundaryAsALoopBehindTheRobot()
    {
        Run(20);
        var line = scene.robot.GetComponent<LineRenderer>();
        Assert.True(line.loop);
        Assert.Equal(4, line.positionCount);
        // The points follow the clockwise corner order, each at z 5.
        AssertNear(-4, 3, 5, line.GetPosition(0));
        AssertNear(4, 3, 5, line.GetPosition(1));
        AssertNear(4, -3, 5, line.GetPosition(2));
        AssertNear(-4, -3, 5, line.GetPosition(3));
    }

    [Fact]
    public void RobotSlidersSetSpeedTurnSpeedAndMargin()
    {
        scene.robot.forwardSpeedSlider.value = 1f;
        scene.robot.turnSpeedSlider.value = 90f;
        scene.robot.angleMarginSlider.value = 90f;
        Run(60);
        AssertNear(0, 2, 0, RobotPosition);
        // Past the top edge at frame 91, it turns from frame 92 at 90 degrees a second.
        Run(91);
        // On the compass, 90 means facing +x; another 60 frames of turning at 90 degrees a second
        // add 90 more.
        Assert.Equal(90, scene.Heading);
        Run(60);
        Assert.Equal(180, scene.Heading);
        Assert.Equal(0f, RobotPosition.x, 0.01f);
    }

    [Fact]
    public void CentreButtonPutsTheRobotBackFacingUp()
    {
        scene.robot.forwardSpeedSlider.value = 3f;
        Run(300);
        scene.robot.centerRobotOnSceen();
        AssertNear(0, 0, 0, RobotPosition);
        scene.Frame();
        Assert.Equal(0, scene.Heading);
    }

    [Fact]
    public void DraggingACornerMovesItAndTheLineToTheMouse()
    {
        // Pixel (600, 500) maps to ((600-400)·10/600, (500-300)·10/600), which is (3.33, 3.33).
        scene.Drag(1, 600, 500);
        AssertNear(3.33f, 3.33f, 0, scene.corners[1].transform.position);
        Run(20);
        AssertNear(3.33f, 3.33f, 5, scene.robot.GetComponent<LineRenderer>().GetPosition(1));
    }

    [Fact]
    public void ClearButtonEmptiesTheTrail()
    {
        Run(10);
        // The trail records one position per Update, so 10 frames give 10 points.
        Assert.Equal(10, scene.userInterface.trail.positionCount);
        scene.userInterface.clearTrail();
        Assert.Equal(0, scene.userInterface.trail.positionCount);
    }

    [Fact]
    public void TimeScaleSliderScalesTheRobotsMotion()
    {
        scene.userInterface.timeScaleSlider.value = 2f;
        // Speed 0.5 over 60 frames of 1/30 s covers the same distance as speed 1 over one second,
        // so it ends at the same (0, 2).
        Run(60);
        AssertNear(0, 2, 0, RobotPosition);
    }

    [Fact]
    public void CornerFollowsOnlyALeftPressAndOnlyUntilRelease()
    {
        // Button 1 is not the left button, so the corner must not follow the mouse.
        Input.buttonPressedThisFrame = 1;
        scene.corners[0].SendMessage("OnMouseDown");
        Input.mousePosition = new Vector3(600, 500, 0);
        scene.Frame();
        AssertNear(-4, 3, 0, scene.corners[0].transform.position);

        scene.Drag(0, 100, 100);
        Input.mousePosition = new Vector3(600, 500, 0);
        scene.Frame();
        // Only the drag to (100, 100) shows; the later move to (600, 500) after release is
        // ignored.
        AssertNear(-5, -3.33f, 0, scene.corners[0].transform.position);
    }

    [Fact]
    public void EdgeIsIgnoredWhileTheRobotIsBeyondItsEnds()
    {
        // Outside the top and right edges, but more than 1.1 edge lengths from a corner of each.
        scene.robot.transform.position = new Vector3(6, 4, 0);
        Run(60);
        Assert.Equal(0, scene.Heading);
        AssertNear(6, 5, 0, RobotPosition);
    }
}
