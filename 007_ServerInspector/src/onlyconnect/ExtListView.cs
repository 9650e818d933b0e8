/*
 * Mirrors the Windows token-elevation types: a nonzero TokenIsElevated means elevated, and
 * elevation-type values start at 1.
 */
using System.Windows.Forms;

namespace onlyconnect
{
    public struct TOKEN_ELEVATION
    {
        public uint TokenIsElevated;
    }

    public enum TOKEN_ELEVATION_TYPE : int
    {
        TokenElevationTypeDefault = 1,
        TokenElevationTypeFull,
        TokenElevationTypeLimited
    }
}
