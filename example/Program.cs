/*
 * Reads commands from standard input one line at a time and applies each to a single Scene that
 * lasts for the whole session. Each line is split into words, and every word after the first is
 * parsed as an invariant-culture float. The command name and the argument count together pick the
 * action: set a slider, center the robot, clear the trail, drag a corner, or step frames. An
 * accepted line prints the robot's status; any rejected line prints the command list.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    const string Commands = "commands: speed V | turn V | margin V | timescale V | center | clear | drag CORNER X Y | run FRAMES";

    public static void Main()
    {
        var scene = new Scene();
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(Run(scene, line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) ? Status(scene) : Commands);
    }

    static bool Run(Scene scene, string[] words)
    {
        // Math.Max keeps a blank line, which has no words, from giving a negative array length;
        // "run 10" gives one number.
        var numbers = new float[Math.Max(words.Length - 1, 0)];
        for (int i = 0; i < numbers.Length; i++)
            if (!float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))
                return false;
        // Only a non-negative integer counts, so "run 2.5" and "drag -1 0 0" fall through to
        // default.
        bool whole = numbers.Length > 0 && numbers[0] >= 0 && numbers[0] == (int)numbers[0];

        // A blank line gives a null name, which matches no case.
        switch (words.FirstOrDefault(), numbers.Length)
        {
            case ("speed", 1): scene.robot.forwardSpeedSlider.value = numbers[0]; return true;
            case ("turn", 1): scene.robot.turnSpeedSlider.value = numbers[0]; return true;
            case ("margin", 1): scene.robot.angleMarginSlider.value = numbers[0]; return true;
            case ("timescale", 1): scene.userInterface.timeScaleSlider.value = numbers[0]; return true;
            case ("center", 0): scene.robot.centerRobotOnSceen(); return true;
            case ("clear", 0): scene.userInterface.clearTrail(); return true;
            // The corner index must be below corners.Count, so with four corners "drag 4 10 10" is
            // rejected.
            case ("drag", 3) when whole && numbers[0] < scene.corners.Count:
                scene.Drag((int)numbers[0], numbers[1], numbers[2]);
                return true;
            case ("run", 1) when whole:
                for (int i = 0; i < numbers[0]; i++)
                    scene.Frame();
                return true;
            default:
                return false;
        }
    }

    static string Status(Scene scene)
    {
        var line = scene.robot.GetComponent<LineRenderer>();
        var points = Enumerable.Range(0, line.positionCount).Select(i => " " + line.GetPosition(i));
        // The line points follow the position, each after a space.
        return $"robot {scene.robot.transform.position} heading {scene.Heading} trail {scene.userInterface.trail.positionCount} line" + string.Concat(points);
    }
}
