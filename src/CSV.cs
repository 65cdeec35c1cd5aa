/*
 * Parses CSV text into lookup tables for config data. Each constructor stores the raw text and
 * asset name, then Init strips a UTF-8 byte order mark, splits the text through
 * PrineBex.CsvParser, takes row 0 as headers, and sorts later rows into an optional comment row,
 * an optional type row and data rows. Data rows are stored twice, keyed by their first cell in
 * _csvDatas and in file order in _csvLineDatas, and the query methods read these two collections.
 * The static ToCSVString goes the other way, quoting a single value for writing.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using PrineBex;

// ego框架csv解析器实现解析函数

public class CSV
{
    /// <summary>
    /// Any of these characters in a value makes ToCSVString wrap it in double quotes, since each
    /// would otherwise end a cell or a row, or start a quoted cell.
    /// </summary>
    public static char[] quotedChars = {',', ';', '\n', '\r', '"'};

    private string content;

    private string assetName;

    /** second 是头信息对应的值 */
    Dictionary<string, Dictionary<string, string>> _csvDatas;

    /// <summary>
    /// Every data row in file order, including rows whose key repeats an earlier one; GetDataByLine
    /// indexes this list.
    /// </summary>
    List<Dictionary<string, string>> _csvLineDatas;

    /// <summary>
    /// Column name to declared type, filled only from a row starting with "!"; empty when the file
    /// has no such row.
    /// </summary>
    Dictionary<string, string> _headerTypeDatas;

    private string[] _headers;
    /// <summary>
    /// Cells of the first row starting with "#", with blanks removed; null when there is none.
    /// </summary>
    private string[] _comments;
    /// <summary>
    /// Stays null when no type row exists, unlike _headerTypeDatas, which is then an empty
    /// dictionary.
    /// </summary>
    private string[] _headerTypes;

    public CSV(TextAsset asset)
    {
        assetName = asset.name;
        content = asset.text;
        Init(asset);
    }

    public CSV(string assetName, string content)
    {
        this.assetName = assetName;
        this.content = content;
        Init(content);
    }

    public CSV(string assetName, byte[] buffer)
    {
        this.assetName = assetName;
        // The bytes are decoded as UTF-8, and Init then removes a leading byte order mark if the
        // decoded text still carries one.
        this.content = Encoding.UTF8.GetString(buffer);
        Init(content);
    }

    void Init(TextAsset asset)
    {
        Init(asset.text);
    }

    void Init(string asset)
    {
        // Re-encoding lets the BOM check work on bytes: a leading U+FEFF character in the string
        // encodes to exactly EF BB BF.
        byte[] buffer = Encoding.UTF8.GetBytes(asset);

        byte[] bom = {0xEF,0xBB,0xBF};//BOM

        // Text shorter than three bytes is rejected with an error, and every table field stays
        // null.
        if (buffer.Length < 3)
        {
            Debug.LogError("【CSV信息】表结构错误:" + assetName);
            return;
        }

        if (buffer[0] == bom[0] && buffer[1] == bom[1] && buffer[2] == bom[2]) //判断是否具备BOM头
        {
            List<byte> list = new List<byte>(buffer);
            list.RemoveRange(0, bom.Length);
            buffer = list.ToArray();
            asset = Encoding.UTF8.GetString(buffer);
            Debug.Log(string.Format("【CSV信息】文件{0}含有BOM文件头，已自动去除！", assetName));
        }
        string[][] data = ParseCSV(asset, ',');

        string[] headers = data[0];
        // Blank header cells are dropped, so Headers holds only named columns.
        _headers = CheckRemoveBlank(headers);

        // The first column is the row key, so at least one more named column is required;
        // otherwise an error is logged and the tables stay null.
        if (_headers.Length < 2)
        {
            Debug.LogError(string.Format("【CSV错误】{0}不是正确的csv文件！CSV文件必须包含至少两列！", assetName));
            return;
        }

        _csvDatas = new Dictionary<string, Dictionary<string, string>>();
        _csvLineDatas = new List<Dictionary<string, string>>();
        string[] headerTypes = null;
        for (int i = 1; i < data.Length; i++)
        {
            string[] lines = data[i];

            //空行
            if (lines == null || lines.Length == 0) continue;

            //首行(key行)为空
            string key = lines[0];
            // Rows with an empty first cell are skipped entirely, so they count as neither data,
            // comment nor type rows.
            if (string.IsNullOrEmpty(key)) continue;

            //注释信息
            if (lines.Length >= 1 && lines[0].StartsWith("#"))
            {
                //第一行的注释标记要去掉
                lines[0] = lines[0].Remove(0, 1);

                // Only the first comment row is kept; later "#" rows are just skipped.
                if (_comments == null)
                {
                    _comments = CheckRemoveBlank(lines);
                }
                continue;
            }
            else if (lines.Length >= 1 && lines[0].StartsWith("!"))//类型定义
            {
                // The "!" marker is cut from the first cell so the type row lines up with the
                // headers; only the first such row is used.
                lines[0] = lines[0].Remove(0, 1);
                if (headerTypes == null) headerTypes = CheckRemoveBlank(lines);
                continue;
            }

            Dictionary<string, string> dt = new Dictionary<string, string>();
            // For headers [id, name, #note, hp] and a row [7, Bob, x], the dictionary becomes
            // {id:7, name:Bob, hp:""}. The #note column is left out, and hp lies past the last
            // cell, so it gets an empty string.
            for (int j = 0; j < _headers.Length; j++)
            {
                string h = _headers[j];
                //注释行，强制屏蔽
                if (h.StartsWith("#"))
                {
                    continue;
                }

                string s = "";
                if (j <= lines.Length - 1)
                {
                    s = lines[j];
                }
                dt[h] = s;
            }
            // A repeated key logs an error. The later row then replaces the earlier one in
            // _csvDatas while both stay in _csvLineDatas, so Count can exceed Datas.Count.
            if (_csvDatas.ContainsKey(key))
            {
                Debug.LogError(string.Format("{0}表里有数据重复，重复值为{1}，请检查.", assetName, key));
            }
            _csvDatas[key] = dt;
            _csvLineDatas.Add(dt);
        }
        _headerTypeDatas = new Dictionary<string, string>();
        // Types are paired with headers by position; a header past the end of the type row, or one
        // with an empty type, defaults to "string".
        if (headerTypes != null)
        {
            _headerTypes=new string[_headers.Length];
            for (int i = 0; i < _headers.Length; i++)
            {
                var key = _headers[i];
                var type = headerTypes != null && i <= headerTypes.Length - 1 ? headerTypes[i] : "";
                if (string.IsNullOrEmpty(type)) type = "string";
                _headerTypes[i]=type;
                // For a repeated header name, the first type wins in _headerTypeDatas, though
                // _headerTypes still records every position.
                if (_headerTypeDatas.ContainsKey(key))
                {
                    Debug.LogError(string.Format("文件{0}有key重复:{1}",assetName,key));
                    continue;
                }
                _headerTypeDatas.Add(key,type);
            }
        }
    }

    /// <summary>
    /// Returns a new array of the non-empty entries in their original order; the input array is
    /// left unchanged.
    /// </summary>
    private string[] CheckRemoveBlank(string[] datas)
    {
        List<string> list = new List<string>();
        for (int i = 0; i < datas.Length; i++)
        {
            string data = datas[i];
            if (!string.IsNullOrEmpty(data))
            {
                list.Add(data);
            }
        }
        return list.ToArray();
    }

    /// <summary>
    /// 解析CSV文件
    /// 按行读取到二维数组中
    /// </summary>
    public static string[][] ParseCSV(string text, char separator = ',')
    {
        return PrineBex.CsvParser.Parse(text);
    }

    public static string ToCSVString(string valueString)
    {
        // Quoted output doubles each inner quote: a"b becomes "a""b", and a,b becomes "a,b".
        // Values without any quotedChars are returned as they are.
        if (HasIllegalSymbol(valueString))
        {
            StringBuilder sb = new StringBuilder();
            sb.Append('"');
            foreach (char c in valueString)
            {
                if (c == '"')
                {
                    sb.Append(c);
                }
                sb.Append(c);
            }
            sb.Append('"');
            return sb.ToString();
        }
        return valueString;
    }

    private static bool HasIllegalSymbol(string value)
    {
        return value.IndexOfAny(quotedChars) != -1;
    }

    public string GetValueByLineAndRow(string lineKey, string rowKey)
    {
        // An unknown line key yields an empty string. An unknown column name throws
        // KeyNotFoundException from the dictionary indexer, as does a column whose header starts
        // with "#".
        Dictionary<string, string> lineData = GetLineText(lineKey);
        if (lineData != null)
        {
            return lineData[rowKey];
        }
        else
        {
            return "";
        }
    }

    public string GetValueByLineAndRow(int lineKey, string rowKey)
    {
        // The int key is matched by its decimal text, so 7 finds the row keyed "7" but not one
        // keyed "07".
        return GetValueByLineAndRow(lineKey.ToString(), rowKey);
    }

    public Dictionary<string, string> GetLineText(string id)
    {
        // Returns null for unknown ids. The returned dictionary is the stored one, so edits to it
        // change the table.
        if (!_csvDatas.ContainsKey(id))
        {
            return null;
        }
        return _csvDatas[id];
    }

    public Dictionary<string, string> GetLineText(int id)
    {
        return GetLineText(id.ToString());
    }

    /// <summary>
    /// 根据行号获取数据
    /// </summary>
    public Dictionary<string, string> GetDataByLine(int index)
    {
        // The index counts only data rows in file order, skipping the header, comment, type and
        // empty-key rows; an out-of-range index throws.
        return _csvLineDatas[index];
    }

    /// <summary>
    /// 根据值匹配获取数据
    /// </summary>
    public Dictionary<string, string> GetDataByNameAndValue(string name, string value)
    {
        return GetDataByNameAndValue(new string[1] {name}, new string[1] {value});
    }

    public Dictionary<string, string> GetDataByNameAndValue(string[] names, string[] values)
    {
        // A row matches when at least one named column exists in it and no existing named column
        // differs; names missing from a row are ignored. The first matching row in file order is
        // returned, or null if none matches.
        foreach (var data in _csvLineDatas)
        {
            int num = names.Length;
            bool condition = false;
            for (int i = 0; i < num; i++)
            {
                string key = names[i];
                string value = values[i];
                if (data.ContainsKey(key))
                {
                    if (data[key] != value)
                    {
                        condition = false;
                        break;
                    }
                    else
                    {
                        condition = true;
                    }
                }
            }
            if (condition)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// 获取解析后的行列表
    /// </summary>
    public List<Dictionary<string, string>> LineDatas
    {
        get { return _csvLineDatas; }
    }
    
    public Dictionary<string, string> HeaderTypeData
    {
        get { return this._headerTypeDatas; }
    }

    /// <summary>
    /// 数据集
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> Datas
    {
        get { return this._csvDatas; }
    }

    /// <summary>
    /// 行数
    /// </summary>
    public int Count
    {
        get { return LineDatas.Count; }
    }

    /// <summary>
    /// 头
    /// </summary>
    public string[] Headers
    {
        get { return _headers; }
    }

    /// <summary>
    /// 注释
    /// </summary>
    public string[] Comments
    {
        get{ return _comments; }
    }

    /// <summary>
    /// 头类型
    /// </summary>
    public string[] HeaderTypes
    {
        get{ return _headerTypes; }
    }

    public string Content
    {
        get { return content; }
    }

    public string AssetName
    {
        get { return assetName; }
    }
}
