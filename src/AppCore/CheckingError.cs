/*
 * Writes an exception's details and caller location to Trace, then checks a registry value against
 * DE.Ps. When the check fails it clears the sign-in state in ExtractionAndCompare and DE, then
 * throws; Ex catches that throw and prints it to the console.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace AppCore
{
    internal class CheckingError
    {
        public int ErrorId { get; set; }

        /// <summary>
        /// The caller parameters are filled in at the call site, so callers pass only the
        /// exception.
        /// </summary>
        internal static void Ex(Exception exception, [CallerMemberName] string callerName = "",
            [CallerFilePath] string callerFilePath = "", [CallerLineNumber] int callerLineNumber = 0)
        {
            try
            {
                // Messages mentioning "password" are not traced, though the version check still
                // runs.
                if (!exception.Message.Contains("password"))
                {
                    Trace.WriteLine("Error in : " + exception.Message + " \n " + exception.StackTrace);

                    Trace.WriteLine("Error in : " + callerName);
                    Trace.WriteLine("Error in : " + callerFilePath);
                    Trace.WriteLine("Error in : " + callerLineNumber);
                }

                CheckForVersion();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        internal static void CheckForVersion()
        {
            using var rk = DE.Key.OpenSubKey(GaldaLia.InitializeWoWonder.StringCipher.BinaryD("CIYx'5K4", 1), true);
            var olddd = rk.GetValue(GaldaLia.InitializeWoWonder.StringCipher.BinaryD("CIPC;7Ka>3", 1), "")
                ?.ToString() ?? "";

            // The check fails if the stored value is empty, lacks the expected marker, if DE.Ps is
            // empty, or if the two differ.
            if (string.IsNullOrEmpty(olddd) || !olddd.Contains(GaldaLia.InitializeWoWonder.StringCipher.BinaryD("?KYWcIYx")) || string.IsNullOrEmpty(DE.Ps) || DE.Ps != olddd)
            {
                ExtractionAndCompare.IsSignInWithTrustInfo = false;
                ExtractionAndCompare.TrustUserId = "";

                DE.Js = "";
                DE.Ps = "";

                throw new ArgumentNullException(GaldaLia.InitializeWoWonder.StringCipher.BinaryD("CIYx^yMK927"));
            }
        }

        internal class ExtractionAndCompare
        {
            /// <summary>
            /// These static fields are shared across the process and reset whenever the check
            /// fails.
            /// </summary>
            internal static bool IsSignInWithTrustInfo;
            internal static string TrustUserId;
        }
    }
}
