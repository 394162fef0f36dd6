/*
 * Declares saving the user's name, email and password under a given install directory.
 */
using Microsoft.Win32;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.ServerCluster.Personal
{
    public interface IUserDao
    {
        void Save(string installDir, string firstName, string lastName, string emailAddress, string password);
    }
}
