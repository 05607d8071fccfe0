using System;

namespace BestHTTP.Statistics
{
    /// <summary>
    /// Flags to configure the returned values of the HTTPManager.GetRuntimeStatistics(StatisticsQueryFlags) function.
    /// </summary>
    [Flags]
    public enum StatisticsQueryFlags : byte
    {
        /// <summary>
        /// Returns connection information.
        /// </summary>
        Connections                 = 0x01,

        /// <summary>
        /// <para>Returns cache information.</para>
        /// </summary>
        Cache                       = 0x02,

        /// <summary>
        /// <para>Returns cookie information.</para>
        /// </summary>
        Cookies                     = 0x04,

        /// <summary>
        /// <para>Returns all information.</para>
        /// </summary>
        All                         = 0xFF
    }
}
