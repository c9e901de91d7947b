using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: builds and wires the objects that a scene file would, calls Start once,
/// sends Update every frame and passes mouse presses on to the corners.
/// </summary>
public class Scene
{
    public readonly List<GameObject> objects = new List<GameObject>();
    public readonly List<GameObject> corners = new List<GameObject>();
    public readonly Robot robot;
    public readonly UserInterface userInterface;

    public Scene()
    {
        Camera.main = Create().AddComponent<Camera>();
        // Clockwise, so the inside lies right of each edge.
        foreach (var (x, y) in new[] { (-4f, 3f), (4f, 3f), (4f, -3f), (-4f, -3f) })
        {
            var corner = Create();
            corner.AddComponent<Point>();
            corner.transform.position = new Vector3(x, y, 0);
            corners.Add(corner);
        }

        var robotObject = Create();
        robotObject.AddComponent<LineRenderer>();
        var trail = robotObject.AddComponent<TrailRenderer>();
        robot = robotObject.AddComponent<Robot>();
        robot.BoundaryPoints = corners.ConvertAll(corner => corner.transform);
        robot.forwardSpeedSlider = new Slider { value = 0.5f };
        robot.turnSpeedSlider = new Slider { value = 45f };
        robot.angleMarginSlider = new Slider { value = 45f };

        userInterface = Create().AddComponent<UserInterface>();
        userInterface.trail = trail;
        userInterface.timeScaleSlider = new Slider { value = 1f };

        foreach (var gameObject in objects)
            gameObject.SendMessage("Start");
    }

    GameObject Create()
    {
        var gameObject = new GameObject();
        objects.Add(gameObject);
        return gameObject;
    }

    // Compass degrees: 0 along +y, growing clockwise.
    public int Heading => ((int)MathF.Round(90f - robot.transform.eulerAngles.z) % 360 + 360) % 360;

    public void Frame()
    {
        foreach (var gameObject in objects)
            gameObject.SendMessage("Update");
    }

    // Presses the left button on the corner, moves the mouse to screen pixel (x, y) for one frame
    // and lets go.
    public void Drag(int corner, float x, float y)
    {
        Input.buttonPressedThisFrame = 0;
        corners[corner].SendMessage("OnMouseDown");
        Input.buttonPressedThisFrame = -1;
        Input.mousePosition = new Vector3(x, y, 0);
        Frame();
        corners[corner].SendMessage("OnMouseUp");
    }
}
