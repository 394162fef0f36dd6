/*
 * Reports an outcome as one of three states.
 */
using System;
using System.Net.Http.Formatting;

namespace PELDEBEX.ServerCluster.Personal
{
    public enum Status
    {
        /// <summary>
        /// No values are given, so Successful is 0, Exception 1 and Failed 2. Reordering the
        /// members would change these numbers.
        /// </summary>
        Successful,
        Exception,
        Failed
    }
}
