/*
 * Loads two CSV text assets from Resources once and serves random names and masked text from them.
 * LoadCSV takes the header row as column keys and files each cell, split on commas, under its
 * column's key. Get returns one random name from a column. MatchFilter replaces each filter word
 * found in the text with "*". Until OnInit has run, Get returns an empty string and MatchFilter
 * returns its input unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using SelvaVik.Client;

public class NameSelector
{
    /// <summary>
    /// These are keys for Get. They return names only if the header of the Name asset has columns
    /// with these exact names.
    /// </summary>
    public const string FIRST = "First";
    public const string MIDDLE = "Middle";
    public const string LAST = "Last";

    private string[] Keys;

    private bool bInited;

    private Dictionary<string, string[]> mDictionary = new Dictionary<string, string[]>();

    private BetterList<string> mFilterLibs = new BetterList<string>();

    public static NameSelector instance
    {
        get
        {
            return NSingleton.GetScriptSingleton<NameSelector>();
        }
    }

    public void OnInit()
    {
        if (!bInited)
        {
            // Resources.Load with "as TextAsset" gives null when no text asset exists at that
            // path.
            TextAsset datatxt = Resources.Load("TextAssets/Name/Name", typeof(TextAsset)) as TextAsset;
            LoadCSV(datatxt);

            TextAsset filtertxt = Resources.Load("TextAssets/Name/Filter", typeof(TextAsset)) as TextAsset;
            LoadFilter(filtertxt);

            // The flag is set only after both loads, and later calls do nothing.
            bInited = true;
        }
    }

    void LoadFilter(TextAsset asset)
    {
        ByteReader reader = new ByteReader(asset);
        // ReadCSV is called once here, so the filter words are the fields of the first CSV record
        // only.
        mFilterLibs = reader.ReadCSV();
        Debug.Log(mFilterLibs.size);
    }

    bool LoadCSV(TextAsset asset)
    {
        ByteReader reader = new ByteReader(asset);

        // The first line should be the column names
        BetterList<string> values = reader.ReadCSV();

        // Header field i becomes the key for column i of every later row.
        Keys = new string[values.size];

        for (int i = 0; i < Keys.Length; i++)
            Keys[i] = values[i];

        // Clear the dictionary in preparation for filling it in
        mDictionary.Clear();

        // Read the entire file line by line
        values = reader.ReadCSV();
        // ReadCSV returns null at the end of the data, which ends the loop.
        while (values != null)
        {
            AddCSV(values);
            values = reader.ReadCSV();
        }
        return true;
    }

    void AddCSV(BetterList<string> values)
    {
        // Values array should correspond to keys array
        for (int i = 0; i < values.size; i++)
        {
            string[] names = values[i].Split(',');
            try
            {
                // Dictionary.Add throws when the key already exists, so only the first data row's
                // cell is kept for each column. A later row, or a row wider than the header, is
                // logged and skipped.
                mDictionary.Add(Keys[i], names);
            }
            catch (System.Exception ex)
            {
                Debug.LogError("Unable to add '" + values[0] + "' to the Localization dictionary.\n" + ex.Message);
            }
        }
    }

    public string Get(string key)
    {
        string[] names = null;

        if (!mDictionary.TryGetValue(key, out names))
            return string.Empty;

        String name = string.Empty;
        // Draws imax times and keeps only the last draw. The result is one random entry, since
        // Range(0, imax) returns a value from 0 to imax - 1.
        for (int i = 0, imax = names.Length; i < imax; ++i)
        {
            name = names[UnityEngine.Random.Range(0, imax)];
        }

        return name;
    }

    public string MatchFilter(string content)
    {
        foreach (string v in mFilterLibs)
        {
            // Filter words made only of spaces are skipped, so they cannot mask the spaces in the
            // text. Each match becomes a single "*" whatever its length, so "abcd" with the word
            // "bc" gives "a*d".
            if (content.Contains(v) && !string.IsNullOrEmpty(v.Trim(new char[] { ' ' })))
                content = content.Replace(v, "*");
        }
        return content;
    }
}
