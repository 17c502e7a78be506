/*
 * ScriptableObject asset holding one path string, read and written through Path.
 */
using UnityEngine;

public class BuildPath : ScriptableObject
{
    public const string ASSET_NAME = "Build Path";

    /// <summary>
    /// The attribute makes Unity save this private field with the asset.
    /// </summary>
    [SerializeField]
    private string m_Path;

    public string Path
    {
        get { return m_Path; }
        set { m_Path = value; }
    }
}
