/*
 * Runs a click-through tutorial: one second after waking, the game is frozen. Each click then
 * fades the current label out and the next one in, and at two configured steps moves a dark
 * overlay back. After the last label the game resumes and the tutorial object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class GameUITuto : MonoBehaviour
{
    public UILabel[] Labels;
    public UISprite  Darkener;
    public int       DarkenerBringFront1;
    public int       DarkenerBringFront2;
    public int       ControlModeLabel;

    private int _idx;
	// Use this for initialization
    void Awake ()
    {
        RunTimeData.Instance.NoScoreMessage = true;
        StartCoroutine(Stop());

        // Starts at 1 so only the first label stays active; the rest are enabled one by one in
        // OnClick.
        for (int i = 1; i < Labels.Length; ++i)
        {
            Labels[i].gameObject.SetActive(false);
        }
    }

    IEnumerator Stop()
    {
        yield return new WaitForSeconds(1.0f);
        Time.timeScale = 0.0f;
    }
	// Use this for initialization
	void Start ()
    {
        TweenAlpha.Begin(Labels[_idx].gameObject, 0.2f, 1.0f).method = UITweener.Method.EaseOut;
        if (RunTimeData.Instance.ControlMode == TelvevelEnum.eControlMode.GYRO)
        {
            Labels[ControlModeLabel].text = "Steer your car by tilting your device";
        }
        else
        {
            Labels[ControlModeLabel].text = "Steer your car by touching the left hand side or right hand side of the screen";
        }
	}

    void OnClick()
    {
        TweenAlpha.Begin(Labels[_idx].gameObject, 0.2f, 0.0f).method = UITweener.Method.EaseOut;
        _idx++;
        if (_idx == DarkenerBringFront1 || _idx == DarkenerBringFront2)
        {
            // Lowering the depth draws the overlay further back.
            Darkener.depth -= 2;
        }
        // Example: with 4 labels, the fourth click sets the index to 4 and ends the tutorial.
        if (_idx == Labels.Length)
        {
            Time.timeScale = 1.0f;
            DestroyImmediate(gameObject);
        }
        else
        {
            Labels[_idx].gameObject.SetActive(true);
            TweenAlpha.Begin(Labels[_idx].gameObject, 0.2f, 1.0f).method = UITweener.Method.EaseOut;            
        }

    }
}
