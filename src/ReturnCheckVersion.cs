using System.Collections.Generic;

namespace Hilbert
{
        /// <summary>
        /// The server's answer to a version comparison: its current data, picture and bundle
        /// versions, and what it decided about this client.
        /// </summary>
        public class ReturnCheckVersion
        {
                public int m_dataVersion;
                public int m_picVersion;
                // Null when the server has no bundle versions to give.
                public Dictionary<BundleType, int> m_bundleVersions;

                // The client is older than the oldest the server accepts.
                public bool m_mustUpdate;
                // A newer client exists.
                public bool m_canUpdate;
                // The server does not accept this client at all.
                public bool m_illegal;
                // The server is under maintenance.
                public bool m_rest;
        }
}
