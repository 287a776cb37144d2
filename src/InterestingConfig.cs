/*
 * Maps interest indexes to display labels, either joined into one hashtag string or returned as a
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public static class InterestingConfig
{
    /// <summary>
    /// Callers pass indexes into this array, so its order defines which label each index stands
    /// for.
    /// </summary>
    public static string[] INTERESTINGS = new string[]
       {
            "Sports",
            "Music & Concert",
            "Traveling",
            "Games",
            "Animals",
            "Dance",
            "Reading Books",
            "Shoping",
            "Swiming",
            "Car",
            "Fishing & Hunting",
            "Cinema & Movies",
            "Party & Night Clubs",
            "Diving"
       };

    public static string GetInterestes(int[] list)
    {
        string string_list = string.Empty;
        for (int i = 0; i < list.Length; i++)
        {
            // Each label gets a leading # and a trailing space, so [0, 2] gives "#Sports
            // #Traveling "; an index outside 0 to 13 throws.
            string_list = string_list + "#" + INTERESTINGS[list[i]] + " ";
        }
        return string_list;
    }

    public static List<string> GetListIntereste(int[] list)
    {
        List<string> string_list = new List<string>();
        for (int i = 0; i < list.Length; i++)
        {
            string_list.Add(INTERESTINGS[list[i]]);
        }
        return string_list;
    }
}
