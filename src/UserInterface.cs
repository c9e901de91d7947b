using UnityEngine;
using UnityEngine.UI;

public class UserInterface : MonoBehaviour
{
    public TrailRenderer trail;
    public Slider timeScaleSlider;


    // Start is called before the first frame update
    void Start()
    {
        // Applies slider changes to the global time scale, which also scales Time.deltaTime in
        // Robot.
        timeScaleSlider.onValueChanged.AddListener((x) => { TimeScaleChanged(); });
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void clearTrail()
    {
        trail.Clear();
    }

    public void TimeScaleChanged()
    {
        Time.timeScale = timeScaleSlider.value;
    }

}
