/*
 * Pulses the Text on this object or a parent between black and white by stepping a lerp factor
 * 0.01 per frame and reversing once it leaves the 0 to 1 range, then disables the text on frame
 * 300.
 */
using UnityEngine;
using UnityEngine.UI;

public class fade : MonoBehaviour {

    float blinkProgress;
    float blinkDurationSecs = 1f;
    float blinkStep = 1f / 100f;
    int count = 0;
    Text blinkingText;

	// Use this for initialization
	void Start () {
        

        blinkingText = GetComponentInParent<Text>();
	
	}
	
	// Update is called once per frame
	void Update () {
        count++;

        if(blinkProgress > 1f || blinkProgress < 0f){
            blinkStep *= -1f;
        }
        blinkProgress += blinkStep;

        blinkingText.color = Color.Lerp(Color.black, Color.white, blinkProgress);
        if (count % 300 == 0)
        {
            blinkingText.enabled = false;
        }
	
	}
}
