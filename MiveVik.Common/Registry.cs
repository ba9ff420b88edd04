using System;

namespace MiveVik.Common
{
    /// <summary>
    /// Contains methods to work with registry entries. Deactivated.
    /// </summary>
    public class Registry
    {
        /// <summary>
        /// Show an error message dialog
        /// </summary>
        private bool _showError = false;

        /// <summary>
        /// A strong encyrption password
        /// </summary>
        private static string _strongEncryptionPassword = null;

        /// <summary>
        /// A quick encyrption password from registry
        /// </summary>
        private static string _quickEncryptionPassword = null;

        /// <summary>
        /// The registry subkey where the information is written
        /// </summary>
        private string _subKey = @"SOFTWARE\SolleZa";

        /// <summary>
        /// Gets a strong password
        /// </summary>
        /// <returns>A strong password.</returns>
        public static string GetStrongEncryptionPassword()
        {
            // Returns a fixed string and never reads the registry, so every caller gets the same
            // strong password.
            return "<strong-encryption-password>";
        }

        /// <summary>
        /// Gets a password quick from registry
        /// </summary>
        /// <returns>A quick password.</returns>
        public static string GetQuickEncryptionPassword()
        {
            // The value is cached in a static field after the first successful read. A null or
            // empty result is not cached, so the registry is read again on the next call.
            if (string.IsNullOrEmpty(_quickEncryptionPassword))
            {
                // Reads from LocalMachine under SOFTWARE\GalteVia, opened read-only, and not from
                // SubKey. Setting SubKey does not affect this lookup.
                var configuration = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\GalteVia\");
                if (configuration == null)
                {
                    // A missing key throws instead of returning null.
                    throw new InvalidOperationException("Registry entry cannot be null at this point.");
                }

                // A missing QuickPassword value gives null, which is returned to the caller and
                // not cached.
                _quickEncryptionPassword = configuration.GetValue("QuickPassword")?.ToString();
                configuration.Close();
            }

            return _quickEncryptionPassword;
        }

        public bool ShowError
        {
			get => _showError;
			set => _showError = value;
		}

		/// <summary>
		/// Sets the registry subkey where the information is written
		/// </summary>
		public string SubKey
        {
            set
            {
                _subKey = value;
            }
            get
            {
                return _subKey;
            }
        }

        /// <summary>
        /// Read data from registry
        /// </summary>
        /// <param name="keyName">The key name to be read</param>
        /// <returns>Always null</returns>
        public string Read(string keyName)
        {
            // These members do no registry access. Callers always get the fixed null, false or 0
            // results whatever SubKey or the arguments hold.
            return null;
        }

        /// <summary>
        /// Write a key to the registry
        /// </summary>
        /// <param name="keyName">The key name</param>
        /// <param name="value">The value</param>
        /// <returns>Always false</returns>
        public bool Write(string keyName, object value)
        {
            return false;
        }

        /// <summary>
        /// Delete a key from the registry
        /// </summary>
        /// <param name="keyName">The key name</param>
        /// <returns>Always false</returns>
        public bool DeleteKey(string keyName)
        {
            return false;
        }

        /// <summary>
        /// Delete the registry subkey
        /// </summary>
        /// <returns>Always false</returns>
        public bool DeleteSubKeyTree()
        {
            return false;
        }

        /// <summary>
        /// Count the number of subkeys under the registry subkey
        /// </summary>
        /// <returns>Always 0</returns>
        public int SubKeyCount()
        {
            return 0;
        }

        /// <summary>
        /// Count the number of keys under the registry subkey
        /// </summary>
        /// <returns>Always 0</returns>
        public int ValueCount()
        {
            return 0;
		}

		private static void ShowErrorMessage(Exception e, string title)
        {
        }
    }
}
