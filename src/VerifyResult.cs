using System;

namespace PELDEBEX.ServerCluster.Personal
{
    /// <summary>
    /// The portal's answer to an account check: whether it succeeded and why not.
    /// </summary>
    [Serializable]
    public class VerifyResult
    {
        private bool _successful;
        private string _message;

        public bool Successful
        {
            get => _successful;
            set => _successful = value;
        }

        public string Message
        {
            get => _message;
            set => _message = value;
        }
    }
}
