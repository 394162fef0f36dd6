/*
 * Serializable pairing of a component type and a quantity with value equality. Two instances are
 * equal when both fields match. The overloaded == and != operators, including the mixed object
 * overloads, check for the same reference and for null first, then defer to Equals.
 */
using System;

namespace PELDEBEX.ServerCluster.Personal
{
    [Serializable]
    public class LicenseComponent
    {
        private ComponentType _component;
        private int _quantity;

        public ComponentType Component
        {
            get => _component;
            set => _component = value;
        }

        public int Quantity
        {
            get => _quantity;
            set => _quantity = value;
        }

        #region Equals and GetHashCode implementation

        /// <summary>
        /// A null argument gives false; otherwise both fields are compared.
        /// </summary>
        public bool Equals(LicenseComponent other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            //Check for same reference
            if (ReferenceEquals(other, this))
            {
                return true;
            }

            //Check for equal component and quantity
            return Component == other.Component && Quantity == other.Quantity;
        }

        /// <summary>
        /// The GetType check means an instance of a derived type never equals a base instance, even
        /// when the fields match.
        /// </summary>
        public override bool Equals(object obj)
        {
            //Check for same reference, null and run-time types.
            if (ReferenceEquals(obj, this))
            {
                return true;
            }

            if (ReferenceEquals(obj, null))
            {
                return false;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            var item = (LicenseComponent)obj;
            return Equals(item);
        }

        public override int GetHashCode()
        {
            // Equal objects give equal hashes, but the fields are mutable, so changing them after
            // insertion into a hash-based collection changes the hash.
            return Component.GetHashCode() ^ Quantity.GetHashCode();
        }

        /// <summary>
        /// The reference check comes first, so two null operands compare equal; exactly one null
        /// gives false.
        /// </summary>
        public static bool operator ==(LicenseComponent obj1, LicenseComponent obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }

            // Ensure that "obj" isn't null
            if (obj1 is null || obj2 is null)
            {
                return false;
            }

            return obj1.Equals(obj2);
        }

        public static bool operator !=(LicenseComponent obj1, LicenseComponent obj2)
        {
            return !(obj1 == obj2);
        }

        /// <summary>
        /// The right operand is passed to Equals(object), so any value of another runtime type
        /// compares unequal.
        /// </summary>
        public static bool operator ==(LicenseComponent obj1, object obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }

            if (obj1 is null || obj2 is null)
            {
                return false;
            }

            return obj1.Equals(obj2);
        }

        public static bool operator !=(LicenseComponent obj1, object obj2)
        {
            return !(obj1 == obj2);
        }

        public static bool operator ==(object obj1, LicenseComponent obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }

            if (obj1 is null || obj2 is null)
            {
                return false;
            }

            // Mirrors the overload above by calling Equals on the LicenseComponent operand.
            return obj2.Equals(obj1);
        }

        public static bool operator !=(object obj1, LicenseComponent obj2)
        {
            return !(obj1 == obj2);
        }

        #endregion
    }
}
