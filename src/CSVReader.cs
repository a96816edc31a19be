using System.Collections.Generic;
using System.Text;

/// <summary>
/// Reads the tables' text: one row a line, cells separated by '|', the header row first.
/// </summary>
public static class CSVReader
{
    private const char CellSeparator = '|';

    /// <summary>
    /// grid[column, row]; blank lines are dropped and short rows padded with empty cells.
    /// </summary>
    public static string[,] SplitCsvGrid(string csvText)
    {
        List<string[]> rows = new List<string[]>();
        int width = 0;

        if (string.IsNullOrEmpty(csvText) == false)
        {
            string[] lines = csvText.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                {
                    continue;
                }
                string[] cells = lines[i].Split(CellSeparator);
                rows.Add(cells);
                if (cells.Length > width)
                {
                    width = cells.Length;
                }
            }
        }

        string[,] grid = new string[width, rows.Count];
        for (int y = 0; y < rows.Count; y++)
        {
            for (int x = 0; x < width; x++)
            {
                grid[x, y] = x < rows[y].Length ? rows[y][x] : string.Empty;
            }
        }
        return grid;
    }

    /// <summary>
    /// One string a row, its cells joined by '|'; row 0 is the header.
    /// </summary>
    public static List<string> GetStringArray(string[,] grid)
    {
        List<string> rows = new List<string>();
        int width = grid.GetLength(0);
        int height = grid.GetLength(1);
        StringBuilder sb = new StringBuilder();

        for (int y = 0; y < height; y++)
        {
            sb.Length = 0;
            for (int x = 0; x < width; x++)
            {
                if (x > 0)
                {
                    sb.Append(CellSeparator);
                }
                sb.Append(grid[x, y]);
            }
            rows.Add(sb.ToString());
        }
        return rows;
    }
}
