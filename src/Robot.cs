using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Headings are compass-style degrees: 0 points along +y and values grow clockwise.
/// </summary>
public class Robot : MonoBehaviour
{
    float direction;
    float targetDirection;

    float timeSinceLastTurn;

    float forwardSpeed = 0.5f;

    float turningSpeed = 45f;

    float angleMargin = 45f;

    void Start()
    {
        // Get the line renderer used to visualize the boundary
        bondarylineRenderer = GetComponent<LineRenderer>();
        bondarylineRenderer.loop = true;
        bondarylineRenderer.material = new Material(Shader.Find("Sprites/Default"));

        // add listeners to the robot value sliders
        forwardSpeedSlider.onValueChanged.AddListener((x) => { setRobotForwardSpeed(); });
        turnSpeedSlider.onValueChanged.AddListener((x) => { setRobotTurnSpeed(); });
        angleMarginSlider.onValueChanged.AddListener((x) => { setAngleMargin(); });

        // use current slider values
        setRobotForwardSpeed();
        setRobotTurnSpeed();
        setAngleMargin();
    }

    public void setRobotForwardSpeed()
    {
        forwardSpeed = forwardSpeedSlider.value;
    }

    public void setRobotTurnSpeed()
    {
        turningSpeed = turnSpeedSlider.value;
    }

    public void setAngleMargin()
    {
        angleMargin = angleMarginSlider.value;
    }

    public void centerRobotOnSceen()
    {
        transform.position = new Vector3(0f, 0f, 0f);
        targetDirection = direction = 0f;
    }

    void Update()
    {
        // Edge checks wait until the robot has driven 0.2 seconds straight, so a fresh target is
        // not replaced before the robot leaves the edge.
        if (timeSinceLastTurn > 0.2)
            checkBoundaryLines();

        // make sure the direction is always between 0 and 360
        targetDirection = wrapAround360(targetDirection);
        direction = wrapAround360(direction);

        // Always move the robot closer to it's target direction
        // limiting the turning to the turningSpeed
        var diff = getAngleDifferance(direction, targetDirection);
        // A dead band of one degree stops the robot oscillating around the target.
        if (diff > 1)
        {
            // Positive diff means direction is ahead of target clockwise, so it decreases; the
            // step never overshoots.
            direction -= Mathf.Min(turningSpeed * Time.deltaTime, diff);
        }
        else if (diff < -1)
        {
            direction += Mathf.Min(turningSpeed * Time.deltaTime, -diff);
        }

        // update the rotation of the robot
        var rotDiff = 90f - direction;
        transform.eulerAngles = new Vector3(0, 0, rotDiff);

        // if the direction of the robot is close enough 
        if (Mathf.Abs(diff) < 2f)
        {
            var speed = forwardSpeed * 2 * Time.deltaTime;
            transform.Translate(new Vector2(speed, 0));
            timeSinceLastTurn += Time.deltaTime;
        }
        else
        {
            timeSinceLastTurn = 0;
        }
    }

    #region Edge of area detection
    public List<Transform> BoundaryPoints;
    LineRenderer bondarylineRenderer;


    public float distanceToLine;
    public float distanceParalellLine;
    public bool outsideOfLineSegment = false;


    public Slider forwardSpeedSlider;
    public Slider turnSpeedSlider;
    public Slider angleMarginSlider;

    void checkBoundaryLines()
    {
        // Needs at least one boundary point; an empty list makes the closing edge index invalid.
        bondarylineRenderer.positionCount = BoundaryPoints.Count;
        // we assume that the boundry is in a loop
        for (int i = 0; i < BoundaryPoints.Count - 1; i++)
        {
            checkBoundaryLine(BoundaryPoints[i], BoundaryPoints[i + 1]);

            // Offset along z draws these points behind the robot.
            bondarylineRenderer.SetPosition(i, BoundaryPoints[i].position + new Vector3(0, 0, 5));
        }
        // Closing edge from the last point back to the first.
        checkBoundaryLine(BoundaryPoints[BoundaryPoints.Count - 1], BoundaryPoints[0]);

        bondarylineRenderer.SetPosition(BoundaryPoints.Count - 1, BoundaryPoints[BoundaryPoints.Count - 1].position + new Vector3(0, 0, 5));
    }

    void checkBoundaryLine(Transform p0, Transform p1)
    {
        var distance = getDistance(p0, p1);
        var distance1 = getDistance(transform, p0);
        var distance2 = getDistance(transform, p1);

        // Ratios above 1.1 mean the robot is well beyond the segment's ends, so that edge is
        // ignored. Two coincident points give a zero length here.
        var percentage1 = distance1 / distance;
        var percentage2 = distance2 / distance;

        var skipDir = percentage1 > 1.1f || percentage2 > 1.1f;

        if (isLeft(p0, p1) && !skipDir)
        {
            // Points perpendicular to the edge, jittered by up to 90 minus the margin on each
            // side; a margin of 45 allows 45 to 135 degrees from the edge heading.
            targetDirection = wrapAround360(getHeading(p0, p1) + 90 + Random.Range(-90f + angleMargin, 90f - angleMargin));
        }
    }

    /// <summary>
    /// Is the robot positioned to the left or the right of the line going from p0 to p1?
    /// </summary>
    /// <param name="p0"> Firts point of the line</param>
    /// <param name="p1"> Second point of the line</param>
    /// <returns> Returns weather or not the point that ran this function is positioned left of the line or not</returns>

    public bool isLeft(Transform p0, Transform p1)
    {
        // Sign of the 2D cross product of the edge vector and the vector to the robot.
        return ((p1.position.x - p0.position.x) * (transform.position.y - p0.position.y) - (p1.position.y - p0.position.y) * (transform.position.x - p0.position.x)) > 0;
    }


    // almost same as the distance formula but works with the two transforms
    float getDistance(Transform p0, Transform p1)
    {
        float xdif = (p1.position.x - p0.position.x);
        float ydif = (p1.position.y - p0.position.y);
        return Mathf.Sqrt(xdif * xdif + ydif * ydif);
    }

    /// <summary>
    /// Calculate the heading from p0 to p1 in degrees
    /// </summary>
    float getHeading(Transform p0, Transform p1)
    {
        float xdif = (p1.position.x - p0.position.x);
        float ydif = p1.position.y - p0.position.y;
        float heading = Mathf.Atan2(ydif, xdif);
        // Atan2 gives a counterclockwise angle from +x; subtracting from 90 turns it into a
        // compass heading.
        return wrapAround360(90 - heading * Mathf.Rad2Deg);
    }

    /// <summary>
    /// Compute the difference between two angles taking into account wrap around.
    /// </summary>
    float getAngleDifferance(float angle1, float angle2)
    {
        // Result lies in -180..180 only if both inputs are within 0..360.
        float diff = angle1 - angle2;
        if (diff > 180)
            diff -= 360;

        if (diff < -180)
            diff += 360;

        return diff;
    }

    /// <summary>
    /// Convenience function that wraparounds 360 degree angle
    /// </summary>
    /// <param name="angle"> angle to be wrapped around</param>
    /// <returns>the wrapped around angle </returns>
    float wrapAround360(float angle)
    {
        // Corrects by a single turn, so inputs must lie within -360..720.
        if (angle < 0)
            angle += 360;
        if (angle > 360)
            angle -= 360;

        return angle;
    }

    float wrapAround2PI(float angle)
    {
        if (angle < 0)
            angle += 2 * Mathf.PI;
        if (angle > 2 * Mathf.PI)
            angle -= 2 * Mathf.PI;

        return angle;
    }
    #endregion
}
