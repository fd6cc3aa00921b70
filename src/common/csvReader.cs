/*
 * Turns csv text into records keyed by integer id. SplitCsv breaks the text into lines of cells
 * with quote handling, ReadRows maps each line onto the header row's names, and LoadCsv parses
 * each row's first-column id and stores the record that the supplied CreateData delegate builds
 * from the row.
 */
using AppUtility;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace common
{
    /// <summary>
    /// 配置表读取：第一行是列名，以后每行一条数据，第一列是数据ID
    /// </summary>
    public class csvReader
    {
        public delegate BassStruct CreateData(Dictionary<string, object> dic);

        /// <summary>
        /// Keyed by the id from each row's first column; a repeated id keeps the last row's record.
        /// </summary>
        public Dictionary<int, BassStruct> dataDic = new Dictionary<int, BassStruct>();
        private CreateData m_createData;

        public csvReader(CreateData createData)
        {
            m_createData = createData;
        }

        /// <summary>
        /// 读入一张表，替换原有数据
        /// </summary>
        public void LoadCsv(string text)
        {
            dataDic.Clear();
            string idName;
            List<Dictionary<string, object>> rows = ReadRows(text, out idName);
            foreach (Dictionary<string, object> row in rows)
            {
                int id;
                // Every cell is a string from ReadRows; surrounding spaces are trimmed, so " 12"
                // parses as 12, while a row whose id is not an integer is skipped with a warning.
                if (!int.TryParse(((string)row[idName]).Trim(), out id))
                {
                    Debug.LogWarning("csv row without id: " + row[idName]);
                    continue;
                }
                dataDic[id] = m_createData(row);
            }
        }

        /// <summary>
        /// 把csv文本拆成行，每行是 列名->文字 的字典
        /// </summary>
        public static List<Dictionary<string, object>> ReadRows(string text, out string idName)
        {
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            List<List<string>> lines = SplitCsv(text);
            idName = null;
            if (lines.Count == 0)
            {
                return rows;
            }
            List<string> head = lines[0];
            // The header's first column names the id; header names are trimmed but cell values are
            // not.
            idName = head[0].Trim();
            for (int i = 1; i < lines.Count; i++)
            {
                List<string> line = lines[i];
                if (line.Count == 0 || line[0].Trim().Length == 0)
                {
                    continue;
                }
                Dictionary<string, object> row = new Dictionary<string, object>();
                for (int col = 0; col < head.Count; col++)
                {
                    // Rows shorter than the header get empty strings, cells past the header are
                    // dropped, and a repeated header name keeps the later column.
                    row[head[col].Trim()] = col < line.Count ? line[col] : string.Empty;
                }
                rows.Add(row);
            }
            return rows;
        }

        static List<List<string>> SplitCsv(string text)
        {
            List<List<string>> lines = new List<List<string>>();
            List<string> line = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            bool any = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    // Inside quotes a doubled quote is one literal quote and the next single quote
                    // ends quoting; commas and line breaks are kept in the cell. Example:
                    // a,"b,""c""" gives a and b,"c".
                    if (c == '"')
                    {
                        if (i + 1 < text.Length && text[i + 1] == '"')
                        {
                            cell.Append('"');
                            i++;
                        }
                        else
                        {
                            quoted = false;
                        }
                    }
                    else
                    {
                        cell.Append(c);
                    }
                    continue;
                }
                // A quote opens quoting even in mid-cell, and sets any so that a line holding only
                // "" still counts.
                if (c == '"')
                {
                    quoted = true;
                    any = true;
                }
                else if (c == ',')
                {
                    line.Add(cell.ToString());
                    cell.Length = 0;
                    any = true;
                }
                else if (c == '\n' || c == '\r')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                    // CRLF counts as one break; a line with no characters is dropped, while a line
                    // of just "," gives two empty cells.
                    if (any || cell.Length > 0)
                    {
                        line.Add(cell.ToString());
                        lines.Add(line);
                    }
                    line = new List<string>();
                    cell.Length = 0;
                    any = false;
                }
                else
                {
                    cell.Append(c);
                    any = true;
                }
            }
            // The last line needs no trailing break; an unclosed quote runs to the end of the text
            // and lands here as one cell.
            if (any || cell.Length > 0)
            {
                line.Add(cell.ToString());
                lines.Add(line);
            }
            return lines;
        }
    }
}
