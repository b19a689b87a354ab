/*
 * Byte-sized provider codes for Photon custom authentication; None sits at byte.MaxValue (255),
 * away from the provider codes 0 to 5.
 */
#region Using Directives

#endregion

/// <summary>Known values for the customAuthenticationType-field of the AuthenticationValues-class, available in Photon's LoadBalancing layer.</summary>
public enum CustomAuthenticationType : byte {
    Custom = 0,

    Steam = 1,
    Facebook = 2,

    Oculus = 3,
    PlayStation = 4,
    Xbox = 5,

    None = byte.MaxValue
}
