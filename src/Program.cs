using System;
using System.Net.NetworkInformation;

namespace SetPrivNet
{
    class Program
    {
        /// <summary>
        /// Created on each SetPrivate call and kept in this static field, so it outlives the
        /// method.
        /// </summary>
        private static NETWORKLIST.NetworkListManagerClass _networkListManager;
        internal class NetworkListItem
        {
            private string _name;
            private NETWORKLIST.INetwork _network;

            public string Item
            {
                get { return _name; }
                set { _name = value; }
            }

            public NETWORKLIST.INetwork Network
            {
                get { return _network; }
                set { _network = value; }
            }

            public NetworkListItem(string name, NETWORKLIST.INetwork network)
            {
                Item = name;
                Network = network;
            }
        }

        /// <summary>
        /// Returns 0 once at least one network reached through the matching adapter is set to
        /// private; returns 1 when no interface matches, no connection uses the adapter, or
        /// SetCategory throws.
        /// </summary>
        public static int SetPrivate()
        {
            string nicName = "";
            NetworkInterface[] ifaces = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface netIface in ifaces)
            {
                // Only the first interface whose description contains "Transmitter" is used.
                if (netIface.Description.Contains("Transmitter"))
                {
                    // The Id is upper-cased so it compares case-insensitively with the upper-cased
                    // connection GUID below.
                    nicName = netIface.Id;
                    nicName = nicName.ToUpper();
                    break;
                }
            }

            _networkListManager = new NETWORKLIST.NetworkListManagerClass();
            if (nicName.Length > 0)
            {

                bool bValidName = false;
                // NLM_ENUM_NETWORK_ALL lists every known network, connected or not.
                foreach (NETWORKLIST.INetwork network in _networkListManager.GetNetworks(NETWORKLIST.NLM_ENUM_NETWORK.NLM_ENUM_NETWORK_ALL))
                {
                    string networkName = network.GetName();
                    NETWORKLIST.IEnumNetworkConnections networkEnumerator = network.GetNetworkConnections();

                    foreach (NETWORKLIST.INetworkConnection connection in networkEnumerator)
                    {
                        string guid = connection.GetAdapterId().ToString();
                        guid = guid.ToUpper();

                        // The check runs both ways, so an Id wrapped in braces still matches the
                        // brace-free GUID that Guid.ToString() gives.
                        if (guid.Contains(nicName) || nicName.Contains(guid))
                        {
                            if (network != null)
                            {
                                try
                                {
                                    network.SetCategory(NETWORKLIST.NLM_NETWORK_CATEGORY.NLM_NETWORK_CATEGORY_PRIVATE);
                                    bValidName = true;
                                    // This only leaves the connection loop, so later networks are
                                    // still checked and may also be set.
                                    break;
                                }
                                catch
                                {
                                    Console.WriteLine("SetCategory Failed");
                                    // A failure returns 1 at once, even if an earlier network was
                                    // already set to private.
                                    return 1;
                                }
                            }
                        }
                    }
                }
                if (bValidName)
                    return 0;
                else
                    return 1;
            }
            return 1;
        }

        static int Main(string[] args)
        {
            // SetPrivate's 0 or 1 becomes the process exit code.
            return SetPrivate();
        }
    }
}
