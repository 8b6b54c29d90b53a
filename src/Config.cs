using System;

/// <summary>
/// The content server's ContentManagerConfig.txt (JSON), also kept locally as the offline copy.
/// </summary>
[Serializable]
public class Config
{
    public int version;
    /// <summary>
    /// Name of the asset-bundle manifest bundle.
    /// </summary>
    public string manifest;
    public BundleInfo[] bundles;
    /// <summary>
    /// Bundles loaded on every update.
    /// </summary>
    public string[] baseBundles;
}

[Serializable]
public class BundleInfo
{
    public string name;
    public string link;
}
