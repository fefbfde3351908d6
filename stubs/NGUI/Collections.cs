// Stand-in for NGUI's BetterList<T> and ByteReader (the CSV / key=value reader used by the configs).
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>A plain growable list with NGUI's BetterList surface.</summary>
public class BetterList<T>
{
    public delegate int CompareFunc(T left, T right);

    readonly List<T> mList = new List<T>();

    public int size { get { return mList.Count; } }

    public T this[int i]
    {
        get { return mList[i]; }
        set { mList[i] = value; }
    }

    public IEnumerator<T> GetEnumerator() { return mList.GetEnumerator(); }

    public void Add(T item) { mList.Add(item); }
    public void AddRange(IEnumerable<T> items) { if (items != null) mList.AddRange(items); }
    public void Insert(int index, T item) { mList.Insert(index, item); }
    public bool Contains(T item) { return mList.Contains(item); }
    public bool Remove(T item) { return mList.Remove(item); }
    public void RemoveAt(int index) { mList.RemoveAt(index); }
    public void Clear() { mList.Clear(); }
    public T[] ToArray() { return mList.ToArray(); }

    /// <summary>Removes and returns the last item (default when empty).</summary>
    public T Pop()
    {
        if (mList.Count == 0) return default(T);
        T last = mList[mList.Count - 1];
        mList.RemoveAt(mList.Count - 1);
        return last;
    }

    /// <summary>Stable sort: items that compare equal keep their order.</summary>
    public void Sort(CompareFunc comparer)
    {
        List<T> sorted = mList.OrderBy(x => x, Comparer<T>.Create((a, b) => comparer(a, b))).ToList();
        mList.Clear();
        mList.AddRange(sorted);
    }
}

/// <summary>Reads text lines, CSV rows and key = value pairs from a byte buffer (UTF-8).</summary>
public class ByteReader
{
    readonly byte[] mBuffer;
    int mOffset;

    public ByteReader(byte[] bytes)
    {
        mBuffer = bytes;
        // skip a UTF-8 byte order mark
        if (mBuffer != null && mBuffer.Length >= 3 && mBuffer[0] == 0xEF && mBuffer[1] == 0xBB && mBuffer[2] == 0xBF)
            mOffset = 3;
    }

    public ByteReader(TextAsset asset) : this(asset != null ? asset.bytes : null) { }

    public bool canRead { get { return mBuffer != null && mOffset < mBuffer.Length; } }

    /// <summary>The next line without its line break ('\n' splits, '\r' is dropped); null at the end.</summary>
    public string ReadLine()
    {
        if (!canRead) return null;
        int start = mOffset;
        int end = start;
        while (end < mBuffer.Length && mBuffer[end] != (byte)'\n') ++end;
        mOffset = end < mBuffer.Length ? end + 1 : end;
        string line = Encoding.UTF8.GetString(mBuffer, start, end - start);
        return line.Replace("\r", "");
    }

    /// <summary>
    /// One CSV row: comma separated fields; a field that starts with a quote runs to the closing quote,
    /// may hold commas and line breaks, and "" inside it stands for one quote. Empty lines are skipped.
    /// Returns null when nothing is left.
    /// </summary>
    public BetterList<string> ReadCSV()
    {
        string line = ReadLine();
        while (line != null && line.Length == 0) line = ReadLine();
        if (line == null) return null;

        BetterList<string> fields = new BetterList<string>();
        StringBuilder field = new StringBuilder();
        bool inQuotes = false;
        bool fieldStarted = false;   // a character (or an opening quote) already belongs to this field

        while (true)
        {
            for (int i = 0; i < line.Length; ++i)
            {
                char c = line[i];
                if (inQuotes)
                {
                    if (c == '"')
                    {
                        if (i + 1 < line.Length && line[i + 1] == '"') { field.Append('"'); ++i; }
                        else inQuotes = false;
                    }
                    else field.Append(c);
                }
                else if (c == ',')
                {
                    fields.Add(field.ToString());
                    field.Length = 0;
                    fieldStarted = false;
                }
                else if (c == '"' && !fieldStarted)
                {
                    inQuotes = true;
                    fieldStarted = true;
                }
                else
                {
                    field.Append(c);
                    fieldStarted = true;
                }
            }

            if (inQuotes)
            {
                string next = ReadLine();
                if (next != null)
                {
                    field.Append('\n');
                    line = next;
                    continue;
                }
            }
            break;
        }
        fields.Add(field.ToString());
        return fields;
    }

    /// <summary>"key = value" lines into a dictionary; empty lines and lines starting with "//" are skipped.</summary>
    public Dictionary<string, string> ReadDictionary()
    {
        Dictionary<string, string> dict = new Dictionary<string, string>();
        string line;
        while ((line = ReadLine()) != null)
        {
            if (line.StartsWith("//")) continue;
            int eq = line.IndexOf('=');
            if (eq <= 0) continue;
            string key = line.Substring(0, eq).Trim();
            string value = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
            if (key.Length > 0) dict[key] = value;
        }
        return dict;
    }
}
