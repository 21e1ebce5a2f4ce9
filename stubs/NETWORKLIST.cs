// Stand-in for the Windows Network List Manager (NETWORKLIST type library), used where there is no COM.
// Networks live in the text file named by NETWORKLIST_FILE, one a line: "<category> <adapter GUID> <name>".
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace NETWORKLIST
{
    public enum NLM_ENUM_NETWORK
    {
        NLM_ENUM_NETWORK_ALL = 3
    }

    public enum NLM_NETWORK_CATEGORY
    {
        NLM_NETWORK_CATEGORY_PRIVATE = 1
    }

    public interface INetworkConnection
    {
        Guid GetAdapterId();
    }

    public interface IEnumNetworkConnections : IEnumerable
    {
    }

    public interface INetwork
    {
        string GetName();
        IEnumNetworkConnections GetNetworkConnections();
        void SetCategory(NLM_NETWORK_CATEGORY NewCategory);
    }

    public class NetworkListManagerClass
    {
        /// <summary>
        /// Flags is ignored and every line of the file becomes a network, while the Network List
        /// Manager filters by connection state.
        /// </summary>
        public IEnumerable GetNetworks(NLM_ENUM_NETWORK Flags)
        {
            string path = Environment.GetEnvironmentVariable("NETWORKLIST_FILE");
            List<INetwork> networks = new List<INetwork>();
            if (path == null || !File.Exists(path))
                return networks;

            string[] lines = File.ReadAllLines(path);
            for (int i = 0; i < lines.Length; i++)
                networks.Add(new Network(path, i, lines[i].Split(' ', 3)));
            return networks;
        }

        // One network with its one connection, read from line _index of the file.
        private class Network : INetwork, INetworkConnection, IEnumNetworkConnections
        {
            private readonly string _path;
            private readonly int _index;
            private readonly string[] _fields;

            public Network(string path, int index, string[] fields)
            {
                _path = path;
                _index = index;
                _fields = fields;
            }

            public string GetName()
            {
                return _fields[2];
            }

            public Guid GetAdapterId()
            {
                return Guid.Parse(_fields[1]);
            }

            public IEnumNetworkConnections GetNetworkConnections()
            {
                return this;
            }

            public IEnumerator GetEnumerator()
            {
                yield return this;
            }

            /// <summary>
            /// Only rewrites this network's line in the file; the category Windows keeps for the
            /// network is untouched.
            /// </summary>
            public void SetCategory(NLM_NETWORK_CATEGORY NewCategory)
            {
                string[] lines = File.ReadAllLines(_path);
                _fields[0] = NewCategory.ToString();
                lines[_index] = string.Join(" ", _fields);
                File.WriteAllLines(_path, lines);
            }
        }
    }
}
