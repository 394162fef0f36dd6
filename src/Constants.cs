/*
 * Shared constants; ProductName is a writable static that stays null until assigned, and is used
 * in progress messages.
 */
namespace PELDEBEX.ServerCluster.Personal
{
    public class Constants
    {
        public const string LocalUserFile = "LocalUser.dat";

        public static string ProductName;
    }
}
