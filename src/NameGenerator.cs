/*
 * Builds random pronounceable names by alternating consonant and vowel clusters, each drawn by
 * weighted chance from one of two weight tables, one for male names and one for female.
 * GetRandomName picks a target length and chooses the allowed cluster set by position: start,
 * middle, or the last two characters. GetLetter then makes a weighted draw over just those table
 * entries. The first character is upper-cased at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Globalization;

static class NameGenerator
{
    /// <summary>
    /// Relative weight of each letter or cluster. Only ratios among the entries offered to one draw
    /// matter, since GetLetter draws against their sum; a weight of 0 adds nothing to it.
    /// </summary>
    static Dictionary<string, float> chancesBoys = new Dictionary<string, float>() {
        { "a", 0.1273f },
        { "aa", 0.0028f },
        { "ae", 0.0048f },
        { "au", 0.0045f },
        { "ay", 0.0162f },
        { "b", 0.0179f },
        { "bb", 0.0003f },
        { "bl", 0.0021f },
        { "br", 0.0162f },
        { "c", 0.0328f },
        { "ch", 0.0097f },
        { "chl", 0.0010f },
        { "chr", 0.0016f },
        { "ck", 0.0069f },
        { "cks", 0.0005f },
        { "cl", 0.0021f },
        { "ct", 0.0007f },
        { "d", 0.0407f },
        { "dd", 0.0031f },
        { "dl", 0.0010f },
        { "dr", 0.0069f },
        { "e", 0.1052f },
        { "ee", 0.0072f },
        { "ei", 0.0010f },
        { "ey", 0.0104f },
        { "f", 0.0066f },
        { "ff", 0.0014f },
        { "fl", 0.0010f },
        { "fr", 0.0038f },
        { "ft", 0.0000f },
        { "g", 0.0150f },
        { "gg", 0.0007f },
        { "gl", 0.0003f },
        { "gr", 0.0031f },
        { "h", 0.0271f },
        { "i", 0.0664f },
        { "ia", 0.0186f },
        { "ie", 0.0121f },
        { "j", 0.0193f },
        { "k", 0.0219f },
        { "kl", 0.0010f },
        { "kr", 0.0014f },
        { "l", 0.0571f },
        { "ll", 0.0124f },
        { "m", 0.0340f },
        { "mm", 0.0045f },
        { "n", 0.1039f },
        { "nj", 0.0110f },
        { "nn", 0.0128f },
        { "nr", 0.0090f },
        { "nz", 0.0038f },
        { "o", 0.0709f },
        { "ou", 0.0014f },
        { "p", 0.0062f },
        { "ph", 0.0038f },
        { "pl", 0.0003f },
        { "pp", 0.0003f },
        { "pr", 0.0010f },
        { "q", 0.0017f },
        { "qu", 0.0035f },
        { "r", 0.0806f },
        { "rl", 0.0052f },
        { "rp", 0.0017f },
        { "rd", 0.0017f },
        { "rt", 0.0017f },
        { "rr", 0.0072f },
        { "s", 0.0454f },
        { "sc", 0.0041f },
        { "sh", 0.0062f },
        { "shl", 0.0000f },
        { "sk", 0.0021f },
        { "sl", 0.0014f },
        { "ss", 0.0038f },
        { "st", 0.0179f },
        { "t", 0.0397f },
        { "th", 0.0086f },
        { "tr", 0.0055f },
        { "tt", 0.0072f },
        { "tth", 0.0010f },
        { "u", 0.0200f },
        { "v", 0.0105f },
        { "w", 0.0062f },
        { "x", 0.0062f },
        { "y", 0.0311f },
        { "z", 0.0062f }
    };
    /// <summary>
    /// Weights for female names, read the same way as chancesBoys.
    /// </summary>
    static Dictionary<string, float> chancesGirls = new Dictionary<string, float>() {
        { "a", 0.1899f },
        { "aa", 0.0195f },
        { "ae", 0.0119f },
        { "au", 0.0066f },
        { "ay", 0.0202f },
        { "b", 0.0150f },
        { "bb", 0.0010f },
        { "bl", 0.0010f },
        { "br", 0.0126f },
        { "c", 0.0223f },
        { "ch", 0.0066f },
        { "chl", 0.0005f },
        { "chr", 0.0010f },
        { "ck", 0.0017f },
        { "cks", 0.0000f },
        { "cl", 0.0020f },
        { "ct", 0.0003f },
        { "d", 0.0231f },
        { "dd", 0.0017f },
        { "dl", 0.0007f },
        { "dr", 0.0059f },
        { "e", 0.1193f },
        { "ee", 0.0152f },
        { "ei", 0.0073f },
        { "ey", 0.0185f },
        { "f", 0.0023f },
        { "ff", 0.0003f },
        { "fl", 0.0000f },
        { "fr", 0.0010f },
        { "ft", 0.0000f },
        { "g", 0.0114f },
        { "gg", 0.0003f },
        { "gl", 0.0003f },
        { "gr", 0.0020f },
        { "h", 0.0286f },
        { "i", 0.0947f },
        { "ia", 0.0413f },
        { "ie", 0.0254f },
        { "j", 0.0119f },
        { "k", 0.0198f },
        { "kl", 0.0010f },
        { "kr", 0.0010f },
        { "l", 0.1034f },
        { "ll", 0.0225f },
        { "m", 0.0327f },
        { "mm", 0.0030f },
        { "n", 0.0939f },
        { "nj", 0.0030f },
        { "nn", 0.0297f },
        { "nr", 0.0023f },
        { "nz", 0.0013f },
        { "o", 0.0245f },
        { "ou", 0.0013f },
        { "p", 0.0064f },
        { "ph", 0.0023f },
        { "pl", 0.0000f },
        { "pp", 0.0000f },
        { "pr", 0.0013f },
        { "q", 0.0007f },
        { "qu", 0.0013f },
        { "r", 0.0583f },
        { "rl", 0.0106f },
        { "rp", 0.0003f },
        { "rd", 0.0003f },
        { "rt", 0.0003f },
        { "rr", 0.0010f },
        { "s", 0.0347f },
        { "sc", 0.0017f },
        { "sh", 0.0050f },
        { "shl", 0.0015f },
        { "sk", 0.0020f },
        { "sl", 0.0043f },
        { "ss", 0.0073f },
        { "st", 0.0069f },
        { "t", 0.0235f },
        { "th", 0.0093f },
        { "tr", 0.0020f },
        { "tt", 0.0030f },
        { "tth", 0.0005f },
        { "u", 0.0099f },
        { "v", 0.0094f },
        { "w", 0.0026f },
        { "x", 0.0018f },
        { "y", 0.0542f },
        { "z", 0.0056f }

    };
    private static string GetLetter(string[] letters, Dictionary<string, float> chances)
    {
        // Roulette selection: walks the allowed entries in the table's order, adding weights until
        // the running total reaches a random point between 0 and the sum. For vowels from the male
        // table (a .1273, e .1052, i .0664, o .0709, u .0200, sum .3898), a point of .2 passes a
        // at .1273 and stops at e with .2325.
        KeyValuePair<string, float>[] myChances = GetChances(letters, chances);
        float sum = myChances.Sum(o => o.Value);
        float random = UnityEngine.Random.Range(0, sum);
        float progress = 0;
        string result = null;
        foreach (KeyValuePair<string, float> chance in myChances)
        {
            progress += chance.Value;
            if (progress >= random)
            {
                result = chance.Key;
                break;
            }
        }

        // Stays null when none of the given letters is in the table.
        return result;
    }
    private static KeyValuePair<string, float>[] GetChances(string[] letters, Dictionary<string, float> chances)
    {
        // Keeps the table entries whose key is in letters; listed letters absent from the table
        // are not offered.
        return (from c in chances
                where letters.Contains(c.Key)
                select c).ToArray();
    }

    private static string GetVowel(Dictionary<string, float> chances)
    {
        return GetLetter(new string[] { "a", "e", "i", "o", "u" }, chances);
    }
    private static string GetVowelCombo(Dictionary<string, float> chances)
    {
        // Middle vowels may also be pairs and y clusters.
        return GetLetter(new string[] { "a", "e", "i", "o", "u", "ae", "aa", "ee", "ou", "au", "ei", "ia", "ie", "y", "ay", "ey" }, chances);

    }
    private static string GetConsonant(Dictionary<string, float> chances)
    {
        return GetLetter(new string[] { "b", "d", "f", "g", "h", "k", "l", "m", "n", "p", "r", "s", "v" }, chances);
    }
    private static string GetConsonantStartCombo(Dictionary<string,float> chances)
    {
        // Clusters allowed to open a name.
        return GetLetter(new string[] { "b", "d", "f", "g", "h", "k", "l", "m", "n", "p", "r", "s", "v", "br", "bl", "c", "cl", "ch", "dr", "dl", "fr", "fl", "gr", "gl", "kl", "kr", "ph", "pr", "pl", "qu", "sl", "st", "sc", "sk", "sh", "tr", "th", "x", "z", "j" }, chances);
    }

    private static string GetConsonantMidCombo(Dictionary<string, float> chances)
    {
        // Clusters allowed inside a name, including doubled letters.
        return GetLetter(new string[] {         "b", "d", "f", "g", "h", "k", "l", "m", "n", "p", "r", "s", "v", "bb", "br", "bl", "ck", "cks", "ch", "ct", "chl", "chr", "dd", "dr", "dl", "ff", "fr", "fl", "gg", "gr", "gl", "kl", "kr", "ll", "mm", "nn", "nj", "nr", "nz", "pp", "pr", "pl", "ph", "qu", "rr", "rd", "rt", "rl", "rp", "ss", "shl", "st", "sh", "sl", "tt", "tth", "tr", "th", "x" }, chances);
    }

    private static string GetConsonantEndCombo(Dictionary<string, float> chances)
    {
        // Clusters allowed in the last two characters.
        return GetLetter(new string[] {         "b", "d", "f", "g", "h", "k", "l", "m", "n", "p", "r", "s", "v", "ck", "ch", "ff", "ft", "ll", "mm", "nn", "pp", "ph", "rd", "rt", "ss", "tt", "x" }, chances);
    }

    
    private static string GetRandomName(Dictionary<string,float> chances)
    {
        string name = string.Empty;
        // The integer Range excludes its maximum, so this gives even odds of starting on a
        // consonant or a vowel.
        bool lastWasConsonant = UnityEngine.Random.Range(0, 2) == 0;
        bool first = true;
        // The smaller of 3..9 and 5..9, so lengths 3 and 4 come up only when the first draw gives
        // them, 2 times in 7.
        int minNameLength = Mathf.Min(UnityEngine.Random.Range(3, 10), UnityEngine.Random.Range(5, 10));
        // Clusters run up to three characters, so the name can overshoot this length.
        while (name.Length < minNameLength)
        {
            // True once within two characters of the target, which switches to end clusters and
            // single vowels.
            bool isBeforeEnd = name.Length >= minNameLength - 2;
            string letter;
            // Example with target 5, starting on a consonant: start cluster st (length 2), middle
            // vowel ou (4), then 4 >= 3 so end cluster ck gives stouck, length 6, and the loop
            // stops.
            if (lastWasConsonant)
            {
                if(first)
                {
                    letter = GetConsonantStartCombo(chances);
                }
                else if(isBeforeEnd)
                {
                    letter = GetConsonantEndCombo(chances);
                }
                else if(first == false && isBeforeEnd == false)
                {
                    letter = GetConsonantMidCombo(chances);
                }
                else
                {
                    letter = GetConsonant(chances);
                }
                name += letter;
                lastWasConsonant = false;
            }
            else
            {
                // Vowel clusters appear only in the middle; the first vowel and those near the end
                // are single letters.
                if(first == false && isBeforeEnd == false)
                {
                    letter = GetVowelCombo(chances);
                }
                else
                {
                    letter = GetVowel(chances);
                }
                
                name += letter;
                lastWasConsonant = true;
            }

            first = false;
        }

        // Upper-cases the first character with the invariant culture and keeps the rest as drawn.
        name = name[0].ToString(CultureInfo.InvariantCulture).ToUpper() + name.Substring(1, name.Length - 1);
        return name;
    }
    public static string GetRandomNameMale()
    {
        return GetRandomName(chancesBoys);
    }
    public static string GetRandomNameFemale()
    {
        return GetRandomName(chancesGirls);
    }
}
