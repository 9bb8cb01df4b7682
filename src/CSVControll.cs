/*
 * Base loader for the CSV tables. Subclasses override LoadData and call LoadCSV, which reads a
 * TextAsset from Resources and splits it into lines and comma-separated fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class CSVControll
{
    public virtual void LoadData()
    {

    }

    protected List<string[]> LoadCSV(string name)
    {
        string _path = GetCSVPath(name);
        // The whole path, including the CSV/ prefix, is lowercased before loading, so resource
        // names must be lowercase.
        _path = _path.ToLower();

        TextAsset _f = Resources.Load(_path) as TextAsset;
        string _t = _f.ToString();
        string[] _TempString = _t.Split('\n', System.StringSplitOptions.RemoveEmptyEntries);

        List<string[]> _datapool = new List<string[]>();

        // Starts at 1 to skip the header line.
        for(int i = 1; i < _TempString.Length; i++)
        {
            string[] _tempChar = _TempString[i].Split(',');
            _datapool.Add(_tempChar);
        }

        return _datapool;
    }

    private string GetCSVPath(string _name)
    {
        return HUM_StringControl.Func.PlusStrings("CSV/", _name);
    }
}
