/*
 * Displays Score with one sprite per digit object and reveals the digits one after another, 0.2
 * seconds apart, through an Animator trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScoreBoard : MonoBehaviour {
    public List<GameObject> Digit;
    private const string ScoreCount = "score_count";

    public int Score;
    public int Length = 0;
    public enum Trigger {
        Visible
    }

    /// <summary>
    /// Digit[0] holds the last character. For example, Score 305 gives count 3, so '3' goes to
    /// Digit[2] at 0 s, '0' to Digit[1] at 0.2 s and '5' to Digit[0] at 0.4 s. Length ends as the
    /// number of digits set.
    /// </summary>
    private void Start() {
        var text = Score.ToString();
        var count = Mathf.Min (text.Length, Digit.Count);
        for (var i = 0; i < count; i++) {
            var str = text.Substring(i, 1);
            var index = count - i;
            var num = Common.TryParseToIntWithDefault(str, 0);
            var font = Digit [index - 1].transform.Find (ScoreCount).GetComponent<SpriteRenderer>();
            font.sprite = Common.SpriteNumber(num);
            StartCoroutine (TriggerOfAnimation (Digit [index - 1], i * 0.2f));
            Length++;
        }
    }

    private IEnumerator TriggerOfAnimation (GameObject g, float tim) {
        yield return new WaitForSeconds (tim);
        var animator = g.GetComponent<Animator>();
        animator.SetTrigger(Trigger.Visible.ToString());
        var spriteRenderer = g.transform.Find(ScoreCount).GetComponent<SpriteRenderer>();
        spriteRenderer.enabled = true;
    }
}
