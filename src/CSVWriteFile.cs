/*
 * Editable copy of a loaded CSV that renders it back to text. The constructor copies the cell map
 * of each row, so edits leave the CSV's own data untouched. ChangeCellValue edits that copy, and
 * GetResultString writes the header rows and then every row, in the CSV's original row order, from
 * the copy.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 可写入的CSV
/// </summary>
public class CSVWriteFile
{
    private Dictionary<string, Dictionary<string, string>> _csvDatas;//CSV中的数据
    private CSV _csv;

    public CSVWriteFile(CSV csv)
    {
        _csv = csv;
        this._csvDatas = new Dictionary<string, Dictionary<string, string>>();
        foreach (KeyValuePair<string, Dictionary<string,string>> item in _csv.Datas)
        {
            _csvDatas.Add(item.Key, new Dictionary<string, string>(item.Value));
        }
    }

    public void ChangeCellValue(string id, string keyName, string value)
    {
        ChangeCsvCellValue(_csvDatas, id, keyName, value);
    }

    /// <summary>
    /// 将修过好的数据转换成csv字符串
    /// </summary>
    /// <returns></returns>
    public string GetResultString()
    {
        List<string> retList = new List<string>();
        string[] header = _csv.Headers;
        retList.Add(ToCSVLine(header));

        if (_csv.Comments != null)
        {
            retList.Add(ToCSVLine(_csv.Comments));
        }

        if (_csv.HeaderTypes != null)
        {
            retList.Add(ToCSVLine(_csv.HeaderTypes));
        }
        
        // Each row's id is read from the first header column of the original row and is used to
        // find that row's edited copy.
        string idName = header[0];
        foreach (Dictionary<string,string> datas in _csv.LineDatas)
        {
            string id = datas[idName];
            string[] values = new string[header.Length];
            for (int i = 0; i < header.Length; i++)
            {
                string keyName = header[i];
                values[i] = GetCsvCellValue(_csvDatas, id, keyName);
            }
            retList.Add(ToCSVLine(values));           
        }

        return string.Join("\n", retList.ToArray());
    }

    string ToCSVLine(string[] line)
    {
        return string.Join(",", line);
    }

    #region Eigen Codes
    private void ChangeCsvCellValue(Dictionary<string, Dictionary<string, string>> csvDatas, string id, string keyName, string value)
    {
        // Unknown ids and columns are ignored without any message, so a change can never add a row
        // or a column.
        if (!csvDatas.ContainsKey(id))//非法的id 
        {
            return;
        }

        var data = csvDatas[id];
        if (!data.ContainsKey(keyName))
        {
            return;
        }
        value = CSV.ToCSVString(value);//值转换成csv values 字符串
        data[keyName] = value;
    }

    private string GetCsvCellValue(Dictionary<string, Dictionary<string, string>> csvDatas, string id, string keyName)
    {
        if (!csvDatas.ContainsKey(id))//非法的id 
        {
            return null;
        }
        var data = csvDatas[id];
        if (!data.ContainsKey(keyName))
        {
            return null;
        }

        return data[keyName];
    }

    #endregion
}
