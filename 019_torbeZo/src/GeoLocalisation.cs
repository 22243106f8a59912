/*
 * Turns a postal code, town and country into latitude and longitude by sending an HTTP geocoding
 * query and reading the XML reply. LocaliseVille builds the query URL, LocateQuery fetches the
 * reply with retries, and ExtractLoc parses it into a Localisation. An OVER_QUERY_LIMIT reply
 * stores a static timestamp, and every instance then skips its lookups until that marker clears.
 * An all-zero Localisation stands for "no result".
 */
using RepGestionBase;
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace torbeZo
{
    public class GeoLocalisation
    {
        /// <summary>
        /// Counts consecutive failed requests for this instance; a successful read resets it to 0.
        /// </summary>
        private int retries = 0;
        /// <summary>
        /// Static and boxed, so null means no query limit has been hit; it is shared by all
        /// instances.
        /// </summary>
        private static object overQueryLimitTime;
        private Exception _LastException = null;


        /// <summary>
        /// Empty strings mean the value is missing; if both cp and ville are empty, no lookup is
        /// made.
        /// </summary>
        public string cp = "";
        public string ville = "";
        public string nomPays = "";
        public string nomPaysCourt = "";


        public GeoLocalisation(string cp, string ville, string nomPays, string nomPaysCourt)
        {
            this.cp = cp;
            this.ville = ville;
            this.nomPays = nomPays;
            this.nomPaysCourt = nomPaysCourt;

        }

        public Localisation LocaliseVille(ContexteMetier ContexteMetier)
        {
            if (cp == "" && ville == "") return new Localisation();
            if (!ContexteMetier.UserParams.LocalComportement.AutoLocalisation) return new Localisation();


            // http://maps.google.com/maps/api/geocode/xml?address=1600+Amphitheatre+Parkway,+Mountain+View,+CA&sensor=false
            if (overQueryLimitTime != null)
            {
                // Elapsed ticks become a DateTime counted from year one, so Day is 1 during the
                // first 24 hours; for example, 30 hours elapsed gives Day 2, which clears the
                // marker.
                var diff = new DateTime(DateTime.Now.Ticks - ((DateTime)overQueryLimitTime).Ticks);
                if (diff.Day > 1)
                    overQueryLimitTime = null;
                else
                    return new Localisation();
            }

            // Values are appended unencoded; for example, cp "75001", ville "Paris", nomPays
            // "France" and "FR" give
            // address=75001+,Paris+France&region=FR&sensor=false&langage=FR.
            var sb = new StringBuilder("http://maps.google.com/maps/api/geocode/xml?address=");
            bool putComma = false;

            if (cp != "")
            {
                putComma = true;
                sb.Append(cp + "+");
            }

            if (ville != "")
            {
                if (putComma) sb.Append(",");
                sb.Append(ville + "+");
            }

            sb.Append(nomPays + "&region=" + nomPaysCourt + "&sensor=false&langage=" + nomPaysCourt);

            string result = LocateQuery(sb.ToString());

            if (result == "") return new Localisation();

            return ExtractLoc(result);
        }


        private string LocateQuery(string query)
        {
            // Each failure raises retries and recurses, so four failed requests are made before
            // the fifth call resets the counter and rethrows the last exception.
            if (retries > 3)
            {
                retries = 0;
                throw _LastException;
            }

            HttpWebResponse response = null;
            StreamReader strm = null;

            try
            {
                var noCachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(query);

                request.Method = "GET";
                request.CachePolicy = noCachePolicy;
                request.Timeout = 2500;
                // Pauses 100 ms before every attempt, retries included.
                System.Threading.Thread.Sleep(100);
                response = (HttpWebResponse)request.GetResponse();
                var stream = Stream.Null;
                stream = response.GetResponseStream();
                strm = StreamReader.Null;
                strm = new StreamReader(stream, System.Text.Encoding.UTF8);
                string line = strm.ReadToEnd();
                // Resets the counter so that earlier failures do not shorten the next lookup's
                // retries.
                retries = 0;
                return line;
            }
            catch (Exception ex)
            {
                _LastException = ex;
                retries += 1;
                return LocateQuery(query);
            }
            finally
            {
                if (strm != null) strm.Close();
                if (response != null) response.Close();
            }
        }
        /// <summary>
        /// Returns false on any exception, including a timeout after 3 seconds or an error status
        /// that GetResponse raises as a WebException.
        /// </summary>
        public static bool CheckConnexionMaps()
        {
            bool returnvalue = true;
            HttpWebResponse response = null;

            try
            {
                var noCachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://maps.google.fr/");

                request.Method = "GET";
                request.CachePolicy = noCachePolicy;
                request.Timeout = 3000;
                response = (HttpWebResponse)request.GetResponse();
            }
            catch
            {
                returnvalue = false;
            }
            finally
            {
                if (response != null) response.Close();

            }
            return returnvalue;
        }


        private Localisation ExtractLoc(string webResponse)
        {
            Localisation loc = new Localisation();
            XmlDocument xdoc = new XmlDocument();
            xdoc.LoadXml(webResponse);

            XmlNodeList nodeList = xdoc.GetElementsByTagName("status");
            string status = "";

            // If several status elements exist, the last one wins.
            foreach (var node in nodeList)
            {
                status = ((System.Xml.XmlNode)node).InnerText;
            }

            if (status == "OK")
            {
                XmlNodeList resultNodeList = xdoc.GetElementsByTagName("location");
                if (resultNodeList.Count > 0)
                {
                    var node = resultNodeList[0];
                    try
                    {
                        // Assumes lat and lng are the first and second children of the first
                        // location element; InvariantCulture makes the dot the decimal separator.
                        loc.lat = decimal.Parse(node.ChildNodes[0].InnerText, CultureInfo.InvariantCulture);
                        loc.lng = decimal.Parse(node.ChildNodes[1].InnerText, CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                        // A parse failure or missing child yields 0,0, the same value as no
                        // result.
                        loc.lat = 0;
                        loc.lng = 0;
                    }
                }
            }
            else
            {
                if (status == "OVER_QUERY_LIMIT")
                {
                    // Setting retries to 3 means a single failure in this instance's next request
                    // makes LocateQuery rethrow.
                    retries = 3;
                    overQueryLimitTime = DateTime.Now;
                }
            }

            return loc;
        }
    }

    /// <summary>
    /// Holds the coordinates; a new instance is 0,0, which callers get when no location is found.
    /// </summary>
    public class Localisation
    {
        public decimal lat;
        public decimal lng;

    }
}
