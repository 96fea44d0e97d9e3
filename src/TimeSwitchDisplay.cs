/*
 * Writes the TimeSwitch's remaining seconds, unformatted, into the Text on this object every
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeSwitchDisplay : MonoBehaviour
{

    private Text timerText;

    [SerializeField] private DefaultNamespace.TimeSwitch timer;
    void Awake()
    {
        timerText = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        timerText.text = timer.counter.ToString();
    }
}
