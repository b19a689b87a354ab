#region Using Directives


#endregion

/// <summary>
/// Encryption mode for <see cref="PhotonPeer.CreateEncryptor"/> method.
/// Also affects support for <see cref="PhotonPeer.DatagramEncryptionTimeout"/> property.
/// With PayloadEncryption you only need to use the <see cref="PhotonPeer.SetEncryptorSecrets"/> method to update secrets.
/// With DatagramEncryption you should use data returned from the Service method to make sure secrets are properly set on both sides.
/// </summary>
public enum EncryptionMode {
    /// <summary>Encryption is applied to encrypt message payload data.</summary>
    PayloadEncryption = 0,

    /// <summary>Encryption is applied to encrypt entire datagrams (including headers). Low-level (non evelope) datagrams are not encrypted.</summary>
    DatagramEncryption = 10
}

/// <summary>Values for key in exchange encryption parameter dictionary.</summary>
public static class EncryptionDataParameters {
    /// <summary><see cref="EncryptionMode">Encryption mode</see> (value type byte).</summary>
    public const byte Mode = 0;

    /// <summary>Secret 1 (value type byte[]).</summary>
    public const byte Secret1 = 1;

    /// <summary>Secret 2 (value type byte[]).</summary>
    public const byte Secret2 = 2;
}
