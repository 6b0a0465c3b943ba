/*
 * Builds a resource key from the tier count, zoom level and tier position, and returns the
 * localized label format stored under it. For example, (3, 0, 1) gives
 * "Timescale_LabelFormat_3T_Z0_M".
 */
using Velrotor.PM.Properties;

namespace Velrotor.PM.Controls.Timeline
{
    internal partial class TimescaleZoomer
    {
        // Labelformat resourceString:  Timescale_LabelFormat_3T_Z0_M

        private class LabelFormatHelper
        {
            internal static string GetLabelFormat(int tiersCount, int zoomIndex, int tierIndex)
            {
                // Only one to three tiers and tier positions 0 to 2 are accepted, and anything
                // else throws. The zoom index is not checked, so a key with no resource returns
                // null.
                if (tiersCount < 1 || tiersCount > 3)
                    throw new System.ArgumentException();
                if (tierIndex < 0 || tierIndex > 2)
                    throw new System.ArgumentException();

                char ch;
                if (tierIndex == 0)
                    ch = 'B';
                else if (tierIndex == 1)
                    ch = 'M';
                else
                    ch = 'T';

                string r = "Timescale_LabelFormat_" + tiersCount + "T_Z" + zoomIndex + "_" + ch;
                return Resources.ResourceManager.GetString(r);
            }
        }
    }
}
