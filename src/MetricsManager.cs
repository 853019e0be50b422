/*
 * Accumulates gameplay counters and durations that other components push in through the AddTo
 * methods. When the application quits, it formats them into a plain-text report and writes it to a
 * file named after the current local time. Nothing here resets the totals, so a report covers
 * everything added since this component was created.
 */
using System;
using UnityEngine;

public class MetricsManager : MonoBehaviour
{
    private int interactions;
    private double gameTime;
    private double timeSpendInTutorial;
    private int ingredientsCollected;
    private int dessertsMade;
    private double timeInShop;
    private int timesBagOpened;
    /// <summary>
    /// Starts at one rather than zero, so the report already shows one unlocked link tree before
    /// any call adds to it.
    /// </summary>
    private int linkTreesUnlocked = 1; 
    private int requestsCompleted;
    private int dessertsUsed;


    public void AddToInteractions(int valueToAdd)
    {
        interactions += valueToAdd;
    }

    public void AddToGameTime(double valueToAdd)
    {
        gameTime += valueToAdd;
    }

    public void AddToTimeInTutorial(double valueToAdd)
    {
        timeSpendInTutorial += valueToAdd;
    }

    public void AddToIngredientsCollected(int valueToAdd)
    {
        ingredientsCollected += valueToAdd;
    }

    public void AddToDessertsMade(int valueToAdd)
    {
        dessertsMade += valueToAdd;
    }

    public void AddToShopTime(double valueToAdd)
    {
        timeInShop += valueToAdd;
    }

    public void AddToRequestsCompleted(int valueToAdd)
    {
        requestsCompleted += valueToAdd;
    }

    public void AddToLinkTreesUnlocked(int valueToAdd)
    {
        linkTreesUnlocked += valueToAdd;
    }

    public void AddToDessertsUsed(int valueToAdd)
    {
        dessertsUsed += valueToAdd;
    }

    /// <summary>
    /// Unlike the other adders, this one also logs to the console on each call.
    /// </summary>
    public void AddToNumberOfTimesBagOpened(int valueToAdd)
    {
        Debug.Log("Added bag opened");
        timesBagOpened += valueToAdd;
    }

    // converts all metrics into a readable text report
    string ConvertMetricsToStringRepresentation()
    {
        string output = "Here are my metrics:\n" + "Interactions: " + interactions.ToString() + "\n" +
            "GameTime: " + gameTime.ToString() + "\n" +
            "Time in Tutorial: " + timeSpendInTutorial.ToString() + "\n" +
            "Ingredients Collected: " + ingredientsCollected.ToString() + "\n" +
            "Desserts Made: " + dessertsMade.ToString() + "\n" +
            "Shop Time: " + timeInShop.ToString() + "\n" +
            "Times Bag Opened: " + timesBagOpened.ToString() + "\n" +
            "Number of Desserts Used: "+ dessertsUsed.ToString() + "\n" +
            "Link Trees Unlocked: " + linkTreesUnlocked.ToString() + "\n" +
            "Requests Completed: " + requestsCompleted.ToString() + "\n";
        return output;
    }

    // creates file name of current time
    string CreateUniqueFileName()
    {
        string path;
        // The default DateTime string depends on the current culture, so only slashes, colons and
        // spaces are replaced to make it usable in a file name; any other separator a culture uses
        // passes through unchanged.
        string time = System.DateTime.Now.ToString();
        time = time.Replace("/", "_");
        time = time.Replace(":", "_");
        time = time.Replace(" ", "___");
        path = "WonderlandConfectionery_metrics_" + time + ".txt";
        return path;
    }

    // write metrics to file
    public void WriteMetricsToFile()
    {
        string toWrite = "Report generated on " + System.DateTime.Now + "\n\n";
        toWrite += "Total Report:\n";
        toWrite += ConvertMetricsToStringRepresentation();
        // Turns every "\n" into the platform's line ending, so the file shows proper line breaks
        // on any OS.
        toWrite = toWrite.Replace("\n", System.Environment.NewLine);
        // The relative name resolves against the process working directory, and WriteAllText
        // creates or overwrites the file. Two reports written within the same second get the same
        // name, and the later one replaces the earlier.
        System.IO.File.WriteAllText(CreateUniqueFileName(), toWrite);
    }

    // when game is quit
    private void OnApplicationQuit()
    {
        WriteMetricsToFile();
    }
}
