/*
 * Lists the product lines with display labels held in DescriptionAttribute. The values are
 * explicit and run from 0 to 10, so reordering changes no numbers.
 */
using System.Net.Http.Formatting;

namespace PELDEBEX.ServerCluster.Personal
{
    /// <summary>
    /// Its values overlap with ComponentType in number only, and PostureDoc is 3 here but 45 there.
    /// The two enums must never be converted into each other by casting.
    /// </summary>
    public enum ProductType
    {
        [System.ComponentModel.Description("Personal PELDEBEX")]
        PersonalPELDEBEX = 0,

        [System.ComponentModel.Description("InfoFlo")]
        InfoFlo = 1,

        [System.ComponentModel.Description("InfoFlo Offline")]
        InfoFloOffline = 2,

        [System.ComponentModel.Description("Posture Doc")]
        PostureDoc = 3,

        [System.ComponentModel.Description("InfoFlo ScanPro")]
        ScanPro = 4,

        [System.ComponentModel.Description("Enterprise InfoFlo")]
        EnterprisePELDEBEX = 5,

        [System.ComponentModel.Description("InfoFlo PBX")]
        NanoPBX = 6,

        [System.ComponentModel.Description("Distributor Starter Kit")]
        DistributorStarterKit = 7,

        [System.ComponentModel.Description("Reseller Starter Kit")]
        ResellerStarterKit = 8,

        [System.ComponentModel.Description("U.S Shipping")]
        USShipping = 9,

        [System.ComponentModel.Description("Services")]
        Services = 10
    }
}
