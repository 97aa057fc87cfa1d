/*
 * Shows progress on this object's SpriteRenderer, stepping through the even-numbered sprites with
 * each IndicatorSet call. On the fourth call it shows completeAlert and sends LevelCompletePlay to
 * the object named Audio. IndicatorReset and OnDisable return it to indicator_0.
 */
using UnityEngine;

[System.Serializable]
public class Indicator : MonoBehaviour
{
    public Sprite indicator_0;

    public Sprite indicator_1;

    public Sprite indicator_2;

    public Sprite indicator_3;

    public Sprite indicator_4;

    public Sprite indicator_5;

    public Sprite indicator_6;

    public Sprite indicator_7;

    public Sprite indicator_8;

    public int indicatorCounter;

    public Transform completeAlert;

    public void Start()
    {
        IndicatorReset();
    }

    public void IndicatorSet()
    {
        // The cap of 5 lets a fifth call move the counter past 4, so the alert and sound fire only
        // once; later calls change nothing.
        if (indicatorCounter < 5) indicatorCounter++;
        if (indicatorCounter == 1) gameObject.GetComponent<SpriteRenderer>().sprite = indicator_2;
        if (indicatorCounter == 2) gameObject.GetComponent<SpriteRenderer>().sprite = indicator_4;
        if (indicatorCounter == 3) gameObject.GetComponent<SpriteRenderer>().sprite = indicator_6;
        if (indicatorCounter == 4) gameObject.GetComponent<SpriteRenderer>().sprite = indicator_8;

        if (indicatorCounter == 4) {
            completeAlert.gameObject.SetActive(true);
            GameObject.Find("Audio").SendMessage("LevelCompletePlay");
        }
    }
    
    public void IndicatorReset()
    {
        completeAlert.gameObject.SetActive(false);

        indicatorCounter = 0;
        gameObject.GetComponent<SpriteRenderer>().sprite = indicator_0;
    }
    
    public void OnDisable()
    {
        // Same steps as IndicatorReset, so the indicator is already back at zero when the object
        // is enabled again.
        completeAlert.gameObject.SetActive(false);
        indicatorCounter = 0;
        gameObject.GetComponent<SpriteRenderer>().sprite = indicator_0;
    }

    public void Main() { }
}
