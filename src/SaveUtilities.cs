/*
 * Joins string lists with commas and splits them back, dropping empty items, so "a,,b" reads as
 * two items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public static class SaveUtilities
{
    public static List<string> StringToList(string value)
    {
        return value.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
    }

    public static string ListToString(List<string> list)
    {
        return string.Join(",", list);
    }
}
