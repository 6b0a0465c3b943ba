/*
 * Holds Utilization entries and finds the one with the largest Units. The internal constructor
 * means only code in this assembly creates a list.
 */
namespace Velrotor.PM.Model.Resources
{
    using Velrotor.Collections;
    
    public class UtilizationList : CollectionBase<Utilization>
    {
        #region Construction

        internal UtilizationList()
        {
        }

        #endregion

        /// <summary>
        /// Gets the maximum utilization.
        /// </summary>
        public Utilization GetMaximumUtilization()
        {
            Utilization max = null;

            foreach (Utilization i in this)
            {
                // The strict comparison keeps the earliest of tied entries; an empty list returns
                // null.
                if (max == null || max.Units < i.Units)
                    max = i;
            }

            return max;
        }
    }    
}
