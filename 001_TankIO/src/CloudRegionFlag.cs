/*
 * Bit-flag counterpart of the region codes: each region gets its own power of two, so sets combine
 * with bitwise OR; for example, eu | jp is 9.
 */
#region Using Directives

using System;

#endregion

/// <summary>
/// NOT YET USED
/// Defines per Cloud Region, which are available. Used in a setup and as result by the OpResGetRegions
/// This is part of the OpResponse which gets sent before the client knows where it can actually connect.
/// Note: PUN clients need the master server to have a region.
/// </summary>
[Flags]
public enum CloudRegionFlag {
    eu = 1, // European Union
    us = 2, // US East
    asia = 4, // Asia

    jp = 8, // Japan
    au = 16, // Australia
    usw = 32, // US West
    sa = 64, // South America
    cae = 128, // Canada
    kr = 256, // Korea
    /// <summary>
    /// No member has the value 0, so an empty region set is simply the enum's zero value.
    /// </summary>
    @in = 512 // India
}
