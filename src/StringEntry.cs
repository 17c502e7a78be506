/*
 * A serializable key/value pair of strings held in public fields.
 */
using System;

[Serializable]
public class StringEntry
{
    public string Key;
    public string Value;
}
