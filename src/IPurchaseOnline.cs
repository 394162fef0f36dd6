/*
 * Declares a single parameterless Purchase operation for buying a license online.
 */
namespace PELDEBEX.ServerCluster.Personal
{
    public interface IPurchaseOnline
    {
        void Purchase();
    }
}
