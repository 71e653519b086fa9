/*
 * Shows the end-of-game panel. Start reads the saved top scorer and score from PlayerPrefs and
 * finds the four result labels by object name. ShowResult fills those labels and slides the panel
 * into view. It also picks the highest score in the given dictionary and saves it as the new
 * record if it beats the stored one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameOver : MonoBehaviour
{
    string topScorerName;
    int topScoreValue;
    Vector3 showPosition;

    GameObject winner;
    GameObject winnerScore;
    GameObject topScorer;
    GameObject topScore;

    UILabel lblWinner;
    UILabel lblWinnerScore;
    UILabel lblTopScorer;
    UILabel lblTopScore;

    void Start()
    {
        // Without saved data topScoreValue starts at 0 and topScorerName at null, so the label reads
        // "Top Scorer: " with no name.
        if (PlayerPrefs.HasKey("TopScorer"))
        {
            topScorerName = PlayerPrefs.GetString("TopScorer");
        }
        if (PlayerPrefs.HasKey("TopScore"))
        {
            topScoreValue = PlayerPrefs.GetInt("TopScore");
        }

        showPosition = Vector3.zero;

        winner = GameObject.Find("WinnerName");
        if (winner == null)
        {
            Debug.Log("Object WinnerName not found for " + name);
        }
        else
        {
            lblWinner = winner.GetComponent<UILabel>();
            if (lblWinner == null)
            {
                Debug.Log("Component UI label not found for lblWinner");
            }
        }

        winnerScore = GameObject.Find("WinnerScore");
        if (winnerScore == null)
        {
            Debug.Log("Object WinnerScore not fond for " + name);
        }
        else
        {
            lblWinnerScore = winnerScore.GetComponent<UILabel>();
            if (lblWinnerScore == null)
            {
                Debug.Log("Component UI label not found for lblWinnerScore");
            }
        }

        topScorer = GameObject.Find("TopScorerName");
        if (topScorer == null)
        {
            Debug.Log("Object TopScorerName not found for " + name);
        }
        else
        {
            lblTopScorer = topScorer.GetComponent<UILabel>();
            if (lblTopScorer == null)
            {
                Debug.Log("Component UI label not found for lblTopScorer");
            }
        }

        topScore = GameObject.Find("TopScore");
        if (topScore == null)
        {
            Debug.Log("Object TopScore not found for " + name);
        }
        else
        {
            lblTopScore = topScore.GetComponent<UILabel>();
            if (lblTopScore == null)
            {
                Debug.Log("Component UI label not found for lblTopScore");
            }
        }

    }

    public void ShowResult(string winnerName, Dictionary<string, int> playersWithScore)
    {
        int playerScore = 0;
        string playerName = string.Empty;

        if (lblWinner != null)
        {
            lblWinner.text = StringLengthControl(winnerName) + ": WINS";
        }

        if (playersWithScore.Count != 0)
        {
            foreach (string pname in playersWithScore.Keys)
            {
                int score = playersWithScore[pname];

                // The strict > means ties keep the first name in enumeration order. If every score
                // is 0 or lower, playerName stays empty, playerScore stays 0, and the record is
                // left untouched.
                if (score > playerScore)
                {
                    playerScore = score;
                    playerName = pname;
                }

                // The winner's score label is written only if winnerName is one of the dictionary
                // keys.
                if (pname == winnerName)
                {
                    lblWinnerScore.text = "SCORE: " + score.ToString();
                }
            }
        }

        // For example, with a stored record of 120, a best of 150 replaces and saves both the
        // score and the name. A best of 120 changes nothing, because the test is strict.
        if (topScoreValue < playerScore)
        {
            topScoreValue = playerScore;
            PlayerPrefs.SetInt("TopScore", topScoreValue);
            topScorerName = playerName;
            PlayerPrefs.SetString("TopScorer", topScorerName);
        }

        lblTopScorer.text = "Top Scorer: " + topScorerName;
        lblTopScore.text = "Top Score: " + topScoreValue.ToString();

        // Slides this object to the local origin over one second. Start set showPosition to zero.
        TweenPosition.Begin(gameObject, 1f, showPosition);
    }

    /// <summary>
    /// Keeps at most the first 10 characters, so "ABCDEFGHIJKL" becomes "ABCDEFGHIJ".
    /// </summary>
    string StringLengthControl(string input)
    {
        string stringConverted = string.Empty;

        if (input.Length > 10)
        {
            stringConverted = input.Substring(0, 10);
        }
        else
        {
            stringConverted = input;
        }

        return stringConverted;
    }


    System.Collections.IEnumerator ShowReviewWindow()
    {
        yield return new WaitForSeconds(6f);
    }


}
