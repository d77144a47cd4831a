using UnityEngine;

public class NRandomWeight : MonoBehaviour {

    // Helper function to randomly select an index based on the weights.
    public static int GetRandomWeightedIndex(int[] weights)
    {
        // Get the total sum of all the weights.
        int weightSum = 0;
        for (var i = 0; i < weights.Length; ++i)
        {
            weightSum += weights[i];
        }

        // Step through all the possibilities, one by one, checking to see if each one is selected.
        int index = 0;
        int lastIndex = weights.Length - 1;
        // Item i wins with weights[i] over the untested sum, which overall gives weights[i] over
        // the total. For {1,3}, item 0 wins on Range(0,4) < 1, a chance of 1/4. Weights must be
        // non-negative and the array must not be empty.
        while (index < lastIndex)
        {
            // Do a probability check with a likelihood of weights[index] / weightSum.
            if (UnityEngine.Random.Range(0, weightSum) < weights[index])
            {
                return index;
            }

            // Remove the tested item from the sum of total untested weights and try again.
            weightSum -= weights[index++];
        }

        // No other item was selected, so return very last index.
        return index;
    }
}
