/*
 * Checks that ProductLicense equality covers its component list: two separately built licenses
 * with the same values match through Equals, == and hash code, while a different fax quantity
 * makes them unequal.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace PELDEBEX.ServerCluster.Personal.Tests
{
    public class ProductLicenseTests
    {
        /// <summary>
        /// Every field and the Core component are fixed, so faxQuantity is the only value that
        /// differs between licenses.
        /// </summary>
        private static ProductLicense License(int faxQuantity)
        {
            return new ProductLicense
            {
                Product = ProductType.EnterprisePELDEBEX,
                SerialNumber = "SN-1",
                UserCount = 5,
                ExpiryDate = new DateTime(2030, 1, 1),
                LicenseComponents = new List<LicenseComponent>
                {
                    new LicenseComponent { Component = ComponentType.Core, Quantity = 5 },
                    new LicenseComponent { Component = ComponentType.Fax, Quantity = faxQuantity },
                },
            };
        }

        [Fact]
        public void LicensesWithEqualFieldsAndComponentsAreEqual()
        {
            ProductLicense first = License(2);
            // A second instance, so the checks cannot pass on reference identity alone.
            ProductLicense second = License(2);

            Assert.True(first.Equals(second));
            Assert.True(first == second);
            Assert.Equal(first.GetHashCode(), second.GetHashCode());

            // License(3) differs only in fax quantity (3 against 2).
            Assert.False(first.Equals(License(3)));
            Assert.True(first != License(3));
        }
    }
}
