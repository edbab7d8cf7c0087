/*
 * Shuffles the screen positions of the child buttons whose names contain "pos", so each button
 * moves to another's original spot.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PosRandomiser : MonoBehaviour
{
    public Transform[] childPoses;
    int[] tempPoses;
    int counter =0;

    // Use this for initialization
    void Start()
    {
        // The position loops assume exactly six matching buttons were found.
        childPoses = new Transform[6];
        tempPoses = new int[] { 0, 1, 2, 3, 4, 5 };
        Button[] b = this.transform.GetComponentsInChildren<Button>();
        for (int i = 0; i < b.Length; i++)
        {
            if (b[i].gameObject.name.Contains("pos"))
            {
                childPoses[counter] = b[i].transform;
                counter++;
            }
        }
        Vector3[] initialposes = new Vector3[6];
        for (int i = 0; i < initialposes.Length; i++)
        {
            initialposes[i] = childPoses[i].position;
        }
        ShuffleArray(tempPoses);
        for (int i = 0; i < tempPoses.Length; i++)
        {
            childPoses[i].position = initialposes[tempPoses[i]];
        }

    }

    /// <summary>
    /// Fisher–Yates shuffle in place: each pass swaps a random element among the first i into slot
    /// i - 1. For example, with i = 6 and rng returning 2, elements 2 and 5 swap.
    /// </summary>
    int[] ShuffleArray(int[] array)
    {

        System.Random rng = new System.Random();
        for (int i = array.Length; i > 0; i--)
        {
            int j = rng.Next(i);
            int k = array[j];
            array[j] = array[i - 1];
            array[i - 1] = k;
        }

        return array;
    }

}
