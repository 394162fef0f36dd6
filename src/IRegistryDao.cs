/*
 * Declares storage of an email address together with an already encrypted password.
 */
using Microsoft.Win32;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.ServerCluster.Personal
{
    public interface IRegistryDao
    {
        void Create(string emailAddress, string encryptPassword);
    }
}
