/*
 * Holds a library version, a client license code and a client URL as read/write properties.
 */
using System;

namespace FeliCaProxyService.Status
{
    class AuthenticationStatus
    {
        /// <summary>
        /// The "" initializers are always overwritten by the only constructor, so each field holds
        /// whatever the caller passed, null included.
        /// </summary>
        private string libraryVersion = "";
        private string clientURL = "";
        private string clientLicenseCode;

        public string LibraryVersion
        {
            get { return libraryVersion; }
            set { libraryVersion = value; }
        }

        public string ClientURL
        {
            get { return clientURL; }
            set { clientURL = value; }
        }

        public string ClientLicenseCode
        {
            get { return clientLicenseCode; }
            set { clientLicenseCode = value; }
        }

        public AuthenticationStatus(String libraryVersion, String clientLicenseCode, String clientURL)
        {
            this.libraryVersion = libraryVersion;
            this.clientLicenseCode = clientLicenseCode;
            this.clientURL = clientURL;
        }
    }
}
