using System;

/// <summary>
/// Decryption of the downloaded data files. This build ships its data plain and loads it with
/// decode false, so encrypted data is refused.
/// </summary>
public static class DataPackage
{
    public static string DeCryptData(string data)
    {
        throw new NotSupportedException("Encrypted data is not supported in this build: load the data with decode false.");
    }
}
