using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Text;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using logger;
using LoadResources;

namespace NetworkLayer.Comm
{
    // -----------------------------------------------------------------------
    // EndPoint - Version 3.9 (24/12/4)
    //     Les méthodes de formatage des adresses IP et de gestion des sous réseaux des petites méthodes indépendantes pratiques pour connaitre les réseaux locaux pour savoir si un crypatage des communications est nécessaire
    // -----------------------------------------------------------------------
    public class VNWNetworks
    {
        #region Déclaration des attributs de la classe

        private readonly byte[] _NetworkBytes;
        private readonly byte[] _MaskBytes;
        private readonly IPAddress _Addr;
        private readonly IPAddress _Mask;
        public readonly IPAddress Broadcast;

        #endregion

        #region Propriétés

        public AddressFamily Family
        {
            get {
                return _Addr.AddressFamily;
            }
        }

        #endregion

        #region Méthodes utilitaires
        public static String FormatIP(IPAddress IP, int Port) {
            // A port of -1 means "no port": only the address is printed.
            if (Port == -1)
            {
                return IP.ToString();
            }
            else
            {
                // IPv6 addresses are bracketed so the port's colon cannot be read as part of the
                // address, e.g. "[::1]:8080".
                if (IP.AddressFamily == AddressFamily.InterNetworkV6) {
                    return string.Format("[{0}]:{1}", IP.ToString(), Port);
                } else {
                    return string.Format("{0}:{1}", IP.ToString(), Port);
                }   
            }
        }

        public static String FormatIP(IPAddress IP) {
            return IP.ToString();
        }

        /// <summary>
        /// Récupère le texte pour l'affichage d'un "EndPoint" distant
        /// </summary>
        public static String FormatIP(Socket Sock)
        {
            if (Sock == null) {
                return "(null)";
            } else {
                // The socket must have an IPEndPoint as its remote end point; a socket with no
                // remote end point fails here.
                return FormatIP(((IPEndPoint)Sock.RemoteEndPoint).Address, ((IPEndPoint)Sock.RemoteEndPoint).Port);
            }
        }

        public static String FullFormatIP(IPAddress IP)
        {
            return FullFormatIP(IP, -1);
        }
    

        public static String FullFormatIP(IPAddress IP, int Port)
        {
            string family;
            switch (IP.AddressFamily)
            {
                case AddressFamily.InterNetwork:
                    family = "{IPv4}";
                    break;
                case AddressFamily.InterNetworkV6:
                    family = "{IPv6}";
                    break;
                default:
                    family = "{" + IP.AddressFamily.ToString() + "}";
                    break;
            }
            if (Port == -1)
            {
                return family + " " + IP.ToString();
            }
            else
            {
                if (IP.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    return string.Format("{0} [{1}]:{2}", family, IP.ToString(), Port);
                }
                else
                {
                    return string.Format("{0} {1}:{2}", family, IP.ToString(), Port);
                }
            }
        }
        #endregion

        #region Déclaration des méthodes
        public override string ToString()
        {
            // Traitement méthode ToString() de la classe object

            if (_Addr.AddressFamily == AddressFamily.InterNetwork)
            {
                // The mask is shown for IPv4 only; for IPv6 it can be null.
                return FormatIP(_Addr) + "/" + FormatIP(_Mask);
            }
            else
            {
                return FormatIP(_Addr);
            }
        }

        /// <summary>
        /// Precomputes the network bytes (and the broadcast address for IPv4) so
        /// AccessibleWithoutGateway only needs a byte-wise AND and compare.
        /// </summary>
        private VNWNetworks(IPAddress addr, IPAddress mask)
        {
            // Constructeur à partir d'un IPAddress de type IPv4 ou IPv6

            _Addr = addr;
            _Mask = mask;

            if (_Addr.AddressFamily == AddressFamily.InterNetworkV6)
            {
                // IPv6 always uses a fixed /64 prefix and ignores the mask argument, which
                // GetNetworks passes as null.
                _MaskBytes = new byte[] { 255, 255, 255, 255, 255, 255, 255, 255, 0, 0, 0, 0, 0, 0, 0, 0 };
            }
            else
            {
                _MaskBytes = _Mask.GetAddressBytes();
            }

            var bytes = _Addr.GetAddressBytes();
            _NetworkBytes = new byte[_MaskBytes.Length];
            for (var c = 0; c < _NetworkBytes.Length; c++)
            {
                _NetworkBytes[c] = (byte)(bytes[c] & _MaskBytes[c]);
            }

            if (_Addr.AddressFamily == AddressFamily.InterNetwork)
            {
                var broadcast = new byte[_MaskBytes.Length];
                for (var c = 0; c < _NetworkBytes.Length; c++)
                {
                    broadcast[c] = (byte)(_NetworkBytes[c] | ~_MaskBytes[c]);
                }
                Broadcast = new IPAddress(broadcast);
            }
        }

        private static Byte[] ConvertStringToBytes(String Str)
        {
            String[] splIP = Str.Split('.');
            Byte[] bOut = new Byte[splIP.Length];
            int c = 0;
            foreach (String _splIP in splIP) {
                bOut[c++] = Convert.ToByte(_splIP);
            }
            return bOut;
        }

        private VNWNetworks(String adr, String mask)
            : this(IPAddress.Parse(adr), IPAddress.Parse(mask))
        {
            // Constructeur à partir d'une chaine de caractère contenant une adresse IP et un masque sous réseau
            // (ancienne version)
        }

        /// <summary>
        /// Gets a value indicating whether an IP address is within a subnet.
        /// </summary>
        public bool AccessibleWithoutGateway(IPAddress adr)
        {
            // The family check also guarantees that both byte arrays have the same length (4 or
            // 16), so indexing _MaskBytes stays in range.
            if (adr.AddressFamily != _Addr.AddressFamily)
            {
                return false;
            }

            byte[] bytes = adr.GetAddressBytes();
            for (int c = 0; c < bytes.Length; c++)
            {
                if ((byte)(bytes[c] & _MaskBytes[c]) != _NetworkBytes[c])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns one entry per local unicast address. Any failure, including a missing ifconfig,
        /// is rethrown wrapped with the original as inner exception.
        /// </summary>
        public static VNWNetworks[] GetNetworks()
        {
            // Lister toutes les interfaces réseaux locales actives

            try
            {
                List<VNWNetworks> Networks = new List<VNWNetworks>();

                if (Environment.OSVersion.Platform != PlatformID.Unix)
                {
                    // Process pour Windows
                    foreach (NetworkInterface Itf in NetworkInterface.GetAllNetworkInterfaces())
                    {
                        foreach (UnicastIPAddressInformation Addr in Itf.GetIPProperties().UnicastAddresses)
                        {
                            if (Addr.Address.AddressFamily == AddressFamily.InterNetwork)
                            {
                                // IPv4
                                if (Addr.IPv4Mask != null)
                                {
                                    // IPv4 addresses that report no mask are skipped.
                                    Networks.Add(new VNWNetworks(Addr.Address, Addr.IPv4Mask));
                                }
                            }
                            else if (Addr.Address.AddressFamily == AddressFamily.InterNetworkV6)
                            {
                                // IPv6

                                // NOTE : Il n'y a pas de subnet par défaut en v6 :)
                                Networks.Add(new VNWNetworks(Addr.Address, null));
                            }
                        }
                    }
                }
                else
                {
                    // Process pour Linux

                    // Icis les choses ont changé avec les nouvelles version de linux compatible ipv6 :
                    // ifconfig écrit "inet adr:IP ... Masque:M" (ancien) ou "inet IP  netmask M" (actuel)

                    Regex r = new Regex(@"inet (addr:|adr:)?(?<ip>[0-9.]+)(.*) (Masque:|Mask:|netmask )(?<mask>[0-9.]+)", RegexOptions.IgnoreCase);
                    // The regex only matches "inet " lines, so on Unix only IPv4 networks are
                    // collected.
                    var s = new ProcessStartInfo("/sbin/ifconfig") { CreateNoWindow = true, UseShellExecute = false, RedirectStandardOutput = true };
                    var p = System.Diagnostics.Process.Start(s);
                    // Standard output is read to the end before WaitForExit, so a full pipe buffer
                    // cannot block the child process.
                    while (!p.StandardOutput.EndOfStream)
                    {
                        var line = p.StandardOutput.ReadLine();
                        MatchCollection m = r.Matches(line);
                        foreach (Match ma in m)
                        {
                            Networks.Add(new VNWNetworks(ma.Groups["ip"].Value, ma.Groups["mask"].Value));
                        }
                    }
                    p.WaitForExit();
                }

                // An empty array is returned, not null; only a warning is logged.
                if (Networks.Count == 0)
                {
                    // Erreur, aucun sous réseau trouvé !
                    ULog.ThreadLog.Warning("Aucun sous réseau local trouvé, toutes les communications seront chiffrées !");
                }

                return Networks.ToArray();
            }
            catch (Exception e)
            {
                // Erreur à la découverte des interfaces
                throw new Exception(LoadResources.LoadPack.Translate("Erreur à la découverte du réseau local !"), e);
            }
        }

        public static bool IsLocalHost(string Host)
        {
            // Retourne 'vrai' si le serveur à l'adresse de retour locale : "Host" ne fait qui référence à la machine locale !

            // Test cas simple :
            if (Host == "127.0.0.1" || Host.ToLower() == "localhost" || Host == "::1")
            {
                // Cas simple
                return true;
            }
            else
            {
                // on resout le host via DNS ou equivalent et on test chaque IP resolue.
                IPAddress[] IPs;
                try
                {
                    // Any resolution failure counts as "not local".
                    IPs = Dns.GetHostAddresses(Host);
                }
                catch
                {
                    // Erreur résolution DNS, on peut pas savoir... on retourne la valeur par défaut (pas de localhost!)
                    return false;
                }

                foreach (IPAddress IP in IPs)
                {
                    // One loopback address among the resolved ones is enough.
                    if (IPAddress.IsLoopback(IP))
                    {
                        return true;
                    }
                }

                // Pas de loopBack trouvés, on retourne la valeur par défaut (pas de localhost!)
                return false;
            }
        }

        public static bool IsLocalMachine(string Host)
        {
            // Retourne 'vrai' si le serveur à l'adresse de retour locale : "Host" ne fait qui référence à la machine locale !

            // Test cas simple :
            if (Host == "127.0.0.1" || Host.ToLower() == "localhost" || Host == "::1")
            {
                // Cas simple
                return true;
            }
            else
            {
                try
                {
                    // Beyond loopback, returns true when a resolved address is bound to any local
                    // interface. Any exception ends in false.
                    NetworkInterface[] Interfaces = NetworkInterface.GetAllNetworkInterfaces();

                    // on résout le host via DNS ou équivalent et on test chaque IP résolue.
                    IPAddress[] IPs = Dns.GetHostAddresses(Host);

                    foreach (IPAddress IP in IPs)
                    {
                        if (IPAddress.IsLoopback(IP))
                        {
                            return true;
                        }
                        else
                        {
                            foreach (NetworkInterface Interface in Interfaces)
                            {
                                foreach (UnicastIPAddressInformation Addr in Interface.GetIPProperties().UnicastAddresses)
                                {
                                    if (Addr.Address.Equals(IP))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // Erreur résolution DNS ou interfaces, on peut pas savoir... on retourne la valeur par défaut (pas de localhost!)
                }

                // Pas de loopback trouvés, on retourne la valeur par défaut (pas de localhost!)
                return false;
            }
        }

        /// <summary>
        /// Class must be the network address with its host bits zero and in the same family as IP;
        /// otherwise the compare never matches. Class values that fail to parse throw, and a CIDR
        /// above the bit length throws from Set.
        /// </summary>
        public static bool TestIPBlock(IPAddress IP, String Class, int CIDR)
        {
            // Test si l'adresse IP fait bien partie du block... (Notation CIDR)
            var IPBits = new BitArray(IP.GetAddressBytes());
            var IPBits2 = new BitArray(IPAddress.Parse(Class).GetAddressBytes());
            var subnetMask = new BitArray(IPBits.Length, false);

            for (var i = 0; i < CIDR; i++)
            {
                // BitArray range les bits de poids faible en premier dans chaque octet
                subnetMask.Set((i / 8) * 8 + 7 - (i % 8), true);
            }
            if (CompareBA(IPBits.And(subnetMask), IPBits2))
                return true;
            else
                return false;
        }

        private static bool CompareBA(BitArray A1, BitArray A2)
        {
            if (A1.Length != A2.Length)
            {
                return false;
            }

            // The byte count is rounded up because CopyTo needs an array large enough for every
            // bit.
            var A1Bytes = Convert.ToInt32(Math.Ceiling(((double)A1.Length / 8)));
            var t1 = new Byte[A1Bytes];
            var t2 = new Byte[A1Bytes];

            A1.CopyTo(t1, 0);
            A2.CopyTo(t2, 0);

            for (var i = 0; i < A1Bytes; i++)
            {
                if (t1[i] != t2[i])
                {
                    return false;
                }
            }
            return true;
        }

        public static string BitArrayToIpString(BitArray BitArray)
        {
            // Dotted decimal is produced for any length, including 16-byte IPv6 arrays; trailing
            // bits beyond a multiple of 8 are dropped.
            var bytes = new byte[BitArray.Length / 8];
            BitArray.CopyTo(bytes, 0);
            var builder = new StringBuilder();
            foreach (var b in bytes)
            {
                builder.Append('.');
                builder.Append(b);
            }
            if (builder.Length > 0)
            {
                // Removes the leading dot added before the first byte.
                builder.Remove(0, 1);
            }
            return builder.ToString();
        }

        public static bool IsLocalNetwork(string Host)
        {
            // Retourne 'vrai' si le serveur à les caractéristiques d'un réseau local (10.0.* , 172.16.*-172.32.*, 192.168.*)

            // Test cas simple :
            if (Host == "127.0.0.1" || Host.ToLower() == "localhost" || Host == "::1")
            {
                // Cas simple
                return true;
            }
            else
            {
                // On résout le host via DNS ou équivalent et on test chaque IP résolue.
                IPAddress[] IPs;
                try
                {
                    IPs = Dns.GetHostAddresses(Host);
                }
                catch
                {
                    // Erreur résolution DNS, on peut pas savoir... on retourne la valeur par défaut (pas de localhost!)
                    return false;
                }

                foreach (IPAddress IP in IPs)
                {
                    if (IPAddress.IsLoopback(IP))
                    {
                        return true;
                    }
                    else if (IP.AddressFamily == AddressFamily.InterNetwork)
                    {
                        // The blocks are 169.254/16, 192.168/16, 172.16/12 (172.16.x.x to
                        // 172.31.x.x) and 10/8.
                        if (TestIPBlock(IP, "169.254.0.0", 16) || TestIPBlock(IP, "192.168.0.0", 16) || TestIPBlock(IP, "172.16.0.0", 12) || TestIPBlock(IP, "10.0.0.0", 8))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        // calcul des adresses IPV6 sur le réseau local

                        if (IP.IsIPv6LinkLocal || IP.IsIPv6SiteLocal)
                        {
                            // IP sur un réseau local, pas de cryptage pour améliorer les performances
                            return true;
                        }
                    }
                }

                // Pas de loopback trouvés, on retourne la valeur par défaut (pas de localhost!)
                return false;
            }
        }
        #endregion
    }
}
