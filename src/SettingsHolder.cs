using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Settings read as [sheet][column][row], loaded on first use from the CSV text assets under
/// Resources/Settings, one a sheet: a first row "key," and the column names, then each row's key and
/// cells. Numbers are boxed floats, other cells strings.
/// </summary>
public class SettingsHolder : MonoBehaviour
{
    private Dictionary<string, Dictionary<string, Dictionary<string, object>>> settings;

    public Dictionary<string, Dictionary<string, Dictionary<string, object>>> Settings
    {
        get
        {
            if (settings == null)
            {
                settings = Resources.LoadAll<TextAsset>("Settings").ToDictionary(x => x.name, x => ReadSheet(x.text));
            }

            return settings;
        }
    }

    private static Dictionary<string, Dictionary<string, object>> ReadSheet(string text)
    {
        var rows = text.Split('\n').Select(x => x.Trim()).Where(x => x.Length > 0).Select(x => x.Split(',')).ToList();
        var sheet = new Dictionary<string, Dictionary<string, object>>();
        for (int column = 1; column < rows[0].Length; column++)
        {
            sheet.Add(rows[0][column], rows.Skip(1).ToDictionary(x => x[0], x => ReadCell(x[column])));
        }

        return sheet;
    }

    private static object ReadCell(string cell)
    {
        float number;
        if (float.TryParse(cell, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            return number;
        }

        return cell;
    }
}
