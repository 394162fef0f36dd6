using System;

namespace PELDEBEX.ServerCluster.Personal
{
    /// <summary>
    /// The portal's answer to a serial number and activation code check; it carries the same
    /// Successful and Message as VerifyResult.
    /// </summary>
    [Serializable]
    public class VerifySerialNumberResult : VerifyResult
    {
    }
}
