/*
 * Reads and writes key=value settings by loading every line, finding the key inside its section,
 * and, for writes, saving the whole file again. One static lock spans all instances, so reads and
 * read-modify-write updates made in this process never interleave. Section and key names match
 * without regard to case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SelsaTo
{
    /// <summary>
    /// Windows 형식의 INI 파일 ([section] 아래 key=value). 상대 경로는 실행 파일 폴더 기준.
    /// </summary>
    public class INIFile
    {
        private static readonly object m_lock = new object();
        private string m_strPath;

        public INIFile(string strFileName)
        {
            // Relative names resolve against the executable's folder, not the working directory.
            m_strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strFileName);
        }

        /// <summary>
        /// 값이 없으면 strDefault (null 이면 "")
        /// </summary>
        public string IniReadValue(string strSection, string strKey, string strDefault)
        {
            lock (m_lock)
            {
                int iEnd;
                List<string> lines = ReadLines();
                int iLine = FindKey(lines, strSection, strKey, out iEnd);
                if (iLine < 0)
                    return strDefault == null ? "" : strDefault;

                // Everything after the first '=' is the value, trimmed, so "a = b=c" reads as
                // "b=c".
                return lines[iLine].Substring(lines[iLine].IndexOf('=') + 1).Trim();
            }
        }

        public void IniWriteValue(string strSection, string strKey, string strValue)
        {
            lock (m_lock)
            {
                int iEnd;
                List<string> lines = ReadLines();
                int iLine = FindKey(lines, strSection, strKey, out iEnd);
                string strLine = strKey + "=" + strValue;

                // The key line is replaced if found. Otherwise the new line is inserted after the
                // section's last non-blank line, or a new section is appended at the end.
                if (iLine >= 0)
                    lines[iLine] = strLine;
                else if (iEnd >= 0)
                    lines.Insert(iEnd, strLine);
                else
                {
                    lines.Add("[" + strSection + "]");
                    lines.Add(strLine);
                }
                // The file is written in the system ANSI code page, with CRLF line ends and one
                // trailing line break.
                File.WriteAllBytes(m_strPath, Encoding.Default.GetBytes(string.Join("\r\n", lines.ToArray()) + "\r\n"));
            }
        }

        /// <summary>
        /// null 이 아니면 저장하고, 저장된 값을 돌려준다 (없으면 "").
        /// </summary>
        public string WriteRead(string strSection, string strKey, string strValue)
        {
            if (strValue != null)
                IniWriteValue(strSection, strKey, strValue);

            return IniReadValue(strSection, strKey, "");
        }

        private List<string> ReadLines()
        {
            List<string> lines = new List<string>();
            if (!File.Exists(m_strPath))
                return lines;

            foreach (string strLine in File.ReadAllText(m_strPath, Encoding.Default).Split('\n'))
                lines.Add(strLine.TrimEnd('\r'));
            // A final line break leaves an empty last piece, and dropping it stops each rewrite
            // from adding a blank line. An empty file ends up with no lines.
            if (lines[lines.Count - 1].Length == 0)
                lines.RemoveAt(lines.Count - 1);
            return lines;
        }

        /// <summary>
        /// 키가 있는 줄 번호 (없으면 -1). iEnd 는 섹션의 마지막 줄 다음 번호 (섹션이 없으면 -1).
        /// </summary>
        private int FindKey(List<string> lines, string strSection, string strKey, out int iEnd)
        {
            iEnd = -1;
            bool bSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string strLine = lines[i].Trim();
                if (strLine.StartsWith("["))
                {
                    // Reaching the next header while inside the wanted section ends the search
                    // there, with iEnd still set.
                    if (bSection)
                        return -1;
                    bSection = string.Equals(strLine.Trim('[', ']').Trim(), strSection, StringComparison.OrdinalIgnoreCase);
                    if (bSection)
                        iEnd = i + 1;
                    continue;
                }
                if (!bSection || strLine.Length == 0)
                    continue;

                // For "[A]", "x=1", "", "[B]", looking up y in A ends with iEnd 2, so y is written
                // before the blank line.
                iEnd = i + 1;
                int iEqual = strLine.IndexOf('=');
                if (iEqual > 0 && string.Equals(strLine.Substring(0, iEqual).Trim(), strKey, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }
    }
}
