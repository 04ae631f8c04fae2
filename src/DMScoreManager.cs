/*
 * Keeps a score that starts at zero in Start and rewrites the label as prefix, colon and number
 * after every change.
 */
using UnityEngine;
using UnityEngine.UI;

public class DMScoreManager : MonoBehaviour 
{
	public Text scoreText;
	public string prefixText = "Score";

	private int currentScore;
	
	private void Start()
	{
        ClearScore();
    }

    private void SetScore()
    {
        if (scoreText != null)
        {
            scoreText.text = prefixText + ": " + currentScore;
        }
        else
        {
            // The score still changes; only the label update is skipped.
            print("Hey, set UI element Text Score for Score Manager!");
        }
    }
	
	public void ClearScore()
	{
		currentScore = 0;
        SetScore();
    }
	
	public void IncreaseScore()
	{
        currentScore++;
        SetScore();
    }
}
