/*
 * Numeric codes for Photon Cloud regions. Value 4 belongs to none, so the region codes run 0 to 3
 * and then 5 to 10.
 */
#region Using Directives


#endregion

/// <summary>
/// Defines the Photon Cloud Regions and offers access to the "Best Region" feature.
/// Note: PUN clients need the master server to have a region.
/// </summary>
public enum CloudRegionCode {
    eu = 0, // European Union
    us = 1, // US East
    asia = 2, // Asia

    jp = 3, // Japan
    au = 5, // Australia
    usw = 6, // US West
    sa = 7, // South America
    cae = 8, // Canada 
    kr = 9, // Korea
    /// <summary>
    /// The @ escapes the C# keyword, so the member is named in.
    /// </summary>
    @in = 10, // India

    none = 4 // for internal use only
}
