// Replaces the maker's library of the namespace PELDEBEX.Utils.Common, which is not to be had:
// only the members that the activation library calls.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Microsoft.Extensions.Logging;

namespace PELDEBEX.Utils.Common
{
    /// <summary>
    /// Hands out loggers from one process-wide factory that writes to the console.
    /// </summary>
    public static class AppLogger
    {
        private static readonly ILoggerFactory _factory = LoggerFactory.Create(builder => builder.AddConsole());

        public static ILogger CreateLogger(Type type)
        {
            return _factory.CreateLogger(type);
        }
    }

    /// <summary>
    /// A monitor lock that gives up after a timeout instead of waiting for ever.
    /// </summary>
    public sealed class TimedLock : IDisposable
    {
        private static readonly TimeSpan _timeout = TimeSpan.FromSeconds(10);
        private readonly object _target;

        private TimedLock(object target)
        {
            _target = target;
        }

        public static TimedLock Lock(object target)
        {
            if (!Monitor.TryEnter(target, _timeout))
            {
                throw new TimeoutException("The lock was not taken within " + _timeout + ".");
            }

            return new TimedLock(target);
        }

        public void Dispose()
        {
            Monitor.Exit(_target);
        }
    }

    public static class StringExtensions
    {
        /// <summary>
        /// Compares case-insensitively under the invariant culture.
        /// </summary>
        public static bool EqualsInvariant(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.InvariantCultureIgnoreCase);
        }
    }

    public static class Encryption
    {
        /// <summary>
        /// Encrypts the text for the current user and returns it as Base64.
        /// </summary>
        public static string EncryptRegistry(string text)
        {
            byte[] encrypted = ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(encrypted);
        }
    }

    public static class EquatableUtils
    {
        /// <summary>
        /// Two lists are equal when both are null, or when they have the same count and equal
        /// elements in the same order.
        /// </summary>
        public static bool IsListEqual<T>(IList<T> list1, IList<T> list2)
        {
            if (ReferenceEquals(list1, list2))
            {
                return true;
            }

            if (list1 == null || list2 == null || list1.Count != list2.Count)
            {
                return false;
            }

            for (int i = 0; i < list1.Count; i++)
            {
                if (!Equals(list1[i], list2[i]))
                {
                    return false;
                }
            }

            return true;
        }

        public static int GetObjectHashCode(object obj)
        {
            return obj == null ? 0 : obj.GetHashCode();
        }

        public static int GetListHashCode<T>(IList<T> list)
        {
            int hashCode = 0;
            if (list != null)
            {
                foreach (T item in list)
                {
                    hashCode = unchecked(hashCode * 31 + GetObjectHashCode(item));
                }
            }

            return hashCode;
        }
    }

    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(string message, int percent)
        {
            Message = message;
            Percent = percent;
        }

        public string Message { get; }

        public int Percent { get; }
    }

    public class PELDEBEXFailedEventArgs : EventArgs
    {
        public PELDEBEXFailedEventArgs(string message)
        {
            Message = message;
        }

        public string Message { get; }
    }
}
