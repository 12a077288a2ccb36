using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads a table whose first row names the columns. A field in double quotes may hold commas, and
/// "" inside it stands for one quote. Whole numbers come back as int, other numbers as float, both
/// read with the invariant culture; anything else stays a string.
/// </summary>
public class CSVReader
{
    public static List<Dictionary<string, object>> Read(TextAsset file)
    {
        List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
        string[] lines = file.text.Replace("\r\n", "\n").Split('\n');
        string[] header = SplitLine(lines[0]);

        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
                continue;

            string[] values = SplitLine(lines[i]);
            Dictionary<string, object> entry = new Dictionary<string, object>();
            for (int j = 0; j < header.Length && j < values.Length; j++)
            {
                int n;
                float f;
                if (int.TryParse(values[j], NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
                    entry[header[j]] = n;
                else if (float.TryParse(values[j], NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                    entry[header[j]] = f;
                else
                    entry[header[j]] = values[j];
            }
            list.Add(entry);
        }
        return list;
    }

    private static string[] SplitLine(string line)
    {
        List<string> fields = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;

        for (int i = 0; i < line.Length; i++)
        {
            char c = line[i];
            if (c == '"' && quoted && i + 1 < line.Length && line[i + 1] == '"')
            {
                field.Append('"');
                i++;
            }
            else if (c == '"')
                quoted = !quoted;
            else if (c == ',' && !quoted)
            {
                fields.Add(field.ToString());
                field.Length = 0;
            }
            else
                field.Append(c);
        }
        fields.Add(field.ToString());
        return fields.ToArray();
    }
}
