using System.Collections.Generic;
using System.Text;

namespace PrineBex
{
    /// <summary>
    /// csv文本解析：逗号分隔，双引号包裹的字段可含逗号、换行，两个双引号表示一个双引号
    /// </summary>
    public static class CsvParser
    {
        /// <summary>
        /// 按行解析成二维数组，行尾可以是 \n、\r\n 或 \r
        /// </summary>
        public static string[][] Parse(string text)
        {
            List<string[]> rows = new List<string[]>();
            List<string> cells = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool inQuotes = false;
            bool lineStarted = false;
            // A null text throws here; an empty text returns no rows.
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (inQuotes)
                {
                    if (c == '"')
                    {
                        //两个双引号是一个双引号
                        if (i + 1 < text.Length && text[i + 1] == '"')
                        {
                            cell.Append('"');
                            i++;
                        }
                        else
                        {
                            // Closing quote. Characters after it up to the next comma join the
                            // same field, so "ab"c gives abc.
                            inQuotes = false;
                        }
                    }
                    else
                    {
                        cell.Append(c);
                    }
                    continue;
                }

                if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        // \r\n is consumed as one line end.
                        i++;
                    }
                    // A blank line still yields a row with one empty field.
                    cells.Add(cell.ToString());
                    rows.Add(cells.ToArray());
                    cells.Clear();
                    cell.Length = 0;
                    lineStarted = false;
                    continue;
                }

                lineStarted = true;
                if (c == ',')
                {
                    cells.Add(cell.ToString());
                    cell.Length = 0;
                }
                else if (c == '"' && cell.Length == 0)
                {
                    //只有字段开头的双引号表示引用字段
                    inQuotes = true;
                }
                else
                {
                    // A quote inside an unquoted field is kept as text, so a"b stays a"b.
                    cell.Append(c);
                }
            }

            //最后一行没有换行符
            if (lineStarted || inQuotes)
            {
                // A trailing newline adds no extra row. Text ending inside an open quote keeps the
                // rest as the last field.
                cells.Add(cell.ToString());
                rows.Add(cells.ToArray());
            }
            return rows.ToArray();
        }
    }
}
