/*
 * Wraps a JSON REST API over HttpWebRequest. The constructor turns the settings into a base URL
 * and a Basic-auth credential cache; each call then builds a request under that URL, attaches
 * those credentials, and maps JSON to and from the nested DataContract classes with
 * DataContractJsonSerializer. The Get methods for contacts, products, stores and orders return
 * null when the error body reports code 404 and let other failures through. The Set methods choose
 * PUT with a key or POST without one, send the serialized object as the body, and on an HTTP error
 * rethrow a WebException whose message is the server's response text.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace lansaVex
{
    class SplioUI
    {
        /// <summary>
        /// Only the constructor reads this reference, so later changes to the settings object do
        /// not alter the URL or credentials already built.
        /// </summary>
        readonly CronArgsSplio _CronArgsSplio;
        /// <summary>
        /// Base URL with exactly one trailing slash; endpoint paths are appended to it by plain
        /// string concatenation.
        /// </summary>
        readonly String _URL;
        /// <summary>
        /// Holds one Basic credential registered for _URL. CredentialCache matches requests by URI
        /// prefix, so every endpoint under the base URL uses it.
        /// </summary>
        readonly System.Net.CredentialCache _CredentialCache;

        public SplioUI(CronArgsSplio CronArgsSplio)
        {
            _CronArgsSplio = CronArgsSplio;

            // The scheme is fixed to https, and DSN supplies the host and path.
            _URL = "https://"  + _CronArgsSplio.DSN;
            _URL = _URL.TrimEnd(new[] { '\\', '/' }) + "/";
            _CredentialCache = new System.Net.CredentialCache();
            // Univers is the user name and CleAPI the password. PreAuthenticate is not set, so
            // HttpWebRequest sends them only after the server answers with a Basic challenge.
            _CredentialCache.Add(new System.Uri(_URL), "Basic", new System.Net.NetworkCredential(CronArgsSplio.Univers, CronArgsSplio.CleAPI));
        }

        /// <summary>
        /// Turns a failed request into an ErreurWeb by parsing the JSON error body. When there is
        /// no response (e.Response is null after a connection failure) or the body does not parse,
        /// the catch returns code "500", which callers treat like any non-404 error and rethrow.
        /// </summary>
        private ErreurWeb RetourErreur(System.Net.WebException e)
        {
            try
            {
                // The using block disposes the response, and with it the stream, on both the
                // success path and the parse-failure path.
                using (System.Net.WebResponse response = e.Response)
                    return (ErreurWeb)new DataContractJsonSerializer(typeof(ErreurWeb)).ReadObject(response.GetResponseStream());
            }
            catch 
            {
                return new ErreurWeb("500") ;
            }
        }

        #region Contact     

        // Obtenir la fiche
        public Contact GetContact(String ID)
        {
            var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(_URL + "contact/" + System.Web.HttpUtility.UrlEncode(ID));
            request.Credentials = _CredentialCache;
            request.Method = "GET";
            try
            {
                // GetResponse throws WebException on HTTP error statuses, which is how a missing
                // contact reaches the catch.
                using (System.Net.HttpWebResponse response = request.GetResponse() as System.Net.HttpWebResponse)
                    return new DataContractJsonSerializer(typeof(Contact)).ReadObject(response.GetResponseStream()) as Contact;
            }
            catch (System.Net.WebException e)
            {
                // A 404 becomes null, so callers can test whether a contact exists without
                // catching; any other code, including the "500" fallback, propagates.
                if (RetourErreur(e).code == "404")
                    return null;
                else throw e;
            }
        }

        // Supprimer la fiche
        public void DeleteContact(String ID)
        {
            // Deletes by the same URL-encoded key as GetContact; no body is sent.
            var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(_URL + "contact/" + System.Web.HttpUtility.UrlEncode(ID));
            request.Credentials = _CredentialCache;
            request.Method = "DELETE";

            // The empty block only disposes the response. Success is the absence of an exception,
            // and any error status, 404 included, throws WebException.
            using (System.Net.HttpWebResponse response = request.GetResponse() as System.Net.HttpWebResponse)
            { }
        }

        // Ecrire la fiche (creation / modification)
        public Contact SetContact(Contact Contact, String ID = null)
        {
            System.Net.HttpWebRequest request = null;
            // && binds tighter than ||, so the test reads (id is non-empty) || (ID given). Traces:
            // id null and ID null gives POST; id "42" and ID null gives PUT; ID "old@x" gives PUT
            // to that key.
            if (Contact.id != "" && Contact.id != null || ID != null)
            {
                // Without an explicit ID the path key is Contact.email, even when Contact.id was
                // what selected PUT.
                if (ID == null)
                    ID = Contact.email;
                // Passing the old email as ID while the body holds a new one lets a PUT change the
                // address, as TestGetClient does.
                request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(_URL + "/contact/" + System.Web.HttpUtility.UrlEncode(ID));
                request.Method = "PUT";
            }
            else
            {
                request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(_URL + "/contact");
                request.Method = "POST";
            }
            // Credentials must be set on each request; the cache built in the constructor supplies
            // them.
            request.Credentials = _CredentialCache;
            // Declares UTF-8 JSON. The StreamWriter below writes UTF-8 without a byte-order mark
            // by default, which matches this header.
            request.ContentType = "application/json; charset=utf-8";

            // Serialisation
            var json = new DataContractJsonSerializer(Contact.GetType());
            // Serialization uses the runtime type. Members marked EmitDefaultValue = false are
            // omitted when null, so a Contact with only email and lists set produces a body with
            // just those two keys.
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            json.WriteObject(memoryStream, Contact);
            // WriteObject emits UTF-8 bytes; they are decoded to a string here and encoded again
            // by the writer.
            String content = System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());

            var streamWriter = new System.IO.StreamWriter(request.GetRequestStream());
            streamWriter.Write(content);
            // Closing the writer closes the request stream, which HttpWebRequest requires before
            // GetResponse sends the request.
            streamWriter.Close();

            try
            {
                // A success body is parsed into a new Contact, so the caller receives what the
                // server returned, not the object passed in.
                using (System.Net.HttpWebResponse response = request.GetResponse() as System.Net.HttpWebResponse)
                    return new DataContractJsonSerializer(typeof(Contact)).ReadObject(response.GetResponseStream()) as Contact;
            }
            catch (System.Net.WebException e)
            {
                // If the server sent a response, its body text becomes the new exception's message
                // and the original is kept as the inner exception. If there is no response, such
                // as after a connection failure, the original is rethrown unchanged.
                System.Net.HttpWebResponse resp = e.Response as System.Net.HttpWebResponse;
                if (resp != null)
                    throw new System.Net.WebException(new System.IO.StreamReader(resp.GetResponseStream()).ReadToEnd(), e);
                else throw;
            }
        }

        /// <summary>
        /// Member names are the JSON keys. On writing, null members are left out; on reading,
        /// missing keys leave members null, because none is required.
        /// </summary>
        [DataContract]
        public class Contact
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string email; // Adresse email

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date; // MM/DD/YYYY

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string firstname; // Prenom

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string lastname; // Nom

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string lang; //Langue de l'adresse

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string cellphone; // Portable sous la forme +xxtttttttt

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id; // ID de l'abonné dans Splio

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public fields[] fields; // Champs externes en lecture

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public lists[] lists; // Liste de diffusion - Requis pour tenter d'envoyer un abonné en liste de diffusion !

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public loyalty[] loyalty; // Fidélité de l'abonné

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string program_id; // ID du programme fidélité (nécessaire uniquement si le champ loyalty est envoyé)

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string card_code; // Identifiant de l'abonné
        }

        /// <summary>
        /// Generic id/name/value triple shared by Contact, Product, Store, products and Order.
        /// value is a string, so numbers and dates travel as text.
        /// </summary>
        [DataContract]
        public class fields
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id;// Identifiant SPLIO de l'attribut externe

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string name; // Libellé de l'attribut

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string value; // Valeur de l'attribut
        }

        /// <summary>
        /// Shared by Contact and Order. Its program key is id_program, whereas Contact's own member
        /// is program_id; each serializes under its exact member name.
        /// </summary>
        [DataContract]
        public class loyalty
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string card_code; // Numero de la carte fidélité
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id_program; // Identifiant du programme fidélité
        }

        /// <summary>
        /// Writing new lists("0") yields {"id":"0"}, because the null name is omitted.
        /// </summary>
        [DataContract]
        public class lists
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id; // Id de la liste

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string name; // Le nom de la liste

            /// <summary>
            /// Declaring lists(string) removes the implicit parameterless constructor, so this one
            /// keeps new lists() available.
            /// </summary>
            public lists()
            {
                    
            }

            public lists(string id)
            {
                this.id = id;
            }
        }
        #endregion


        #region Liste

        // Obtenir la liste
        public lists[] GetLists()
        {
            // The response is a JSON object whose lists member holds the array. The wrapper listss
            // mirrors that shape, and the method returns its member, or null when the key is
            // absent.
            var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(_URL + "lists/");
            request.Credentials = _CredentialCache;
            request.Method = "GET";
            // Unlike GetContact, there is no 404 handling here: any error status throws
            // WebException.
            using (System.Net.HttpWebResponse response = request.GetResponse() as System.Net.HttpWebResponse)
                return (new DataContractJsonSerializer(typeof(listss)).ReadObject(response.GetResponseStream()) as listss)?.lists;
        }

        /// <summary>
        /// Private envelope used only to deserialize the object around the array.
        /// </summary>
        [DataContract]
        private class listss
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public lists[] lists; // Liste de diffusion - Requis pour tenter d'envoyer un abonné en liste de diffusion !
        }


        #endregion

        #region External field

        // Obtenir la liste
        public fields[] GetFields()
        {
            // Same envelope pattern as GetLists, unwrapped through fieldss.
            var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(_URL + "fields/");
            request.Credentials = _CredentialCache;
            request.Method = "GET";
            using (System.Net.HttpWebResponse response = request.GetResponse() as System.Net.HttpWebResponse)
                return (new DataContractJsonSerializer(typeof(fieldss)).ReadObject(response.GetResponseStream()) as fieldss)?.fields;
        }

        [DataContract]
        private class fieldss
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public fields[] fields; // Liste des champs externes
        }


        #endregion
        #region Blacklist

        // Obtenir la liste
        public bool GetBlackList(String ID)
        {
            // The address is URL-encoded into the path, in the same way as a contact key.
            var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(_URL + "blacklist/" + System.Web.HttpUtility.UrlEncode(ID));
            request.Credentials = _CredentialCache;
            request.Method = "GET";
            // Returns true only on 200 OK. Error statuses make GetResponse throw, so if the server
            // answers an unlisted address with an error code, that surfaces as WebException rather
            // than false.
            using (System.Net.HttpWebResponse response = request.GetResponse() as System.Net.HttpWebResponse)
                return response.StatusCode == System.Net.HttpStatusCode.OK;
        }

        public void SetBlackList(String ID)
        {
            // PUT with no body and no content type: the key in the path is the whole payload.
            var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(_URL + "blacklist/" + System.Web.HttpUtility.UrlEncode(ID));
            request.Credentials = _CredentialCache;
            request.Method = "PUT";
            // The empty block only disposes the response; any error status throws.
            using (System.Net.HttpWebResponse response = request.GetResponse() as System.Net.HttpWebResponse)
            { }
        }

        #endregion

        #region Product

        // Obtenir la fiche
        public Product GetProduct(String ID)
        {
            // Same rule as GetContact: a 404 error body yields null, and anything else propagates.
            var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(_URL + "product/" + System.Web.HttpUtility.UrlEncode(ID));
            request.Credentials = _CredentialCache;
            request.Method = "GET";
            try
            {
                using (System.Net.HttpWebResponse response = request.GetResponse() as System.Net.HttpWebResponse)
                    return new DataContractJsonSerializer(typeof(Product)).ReadObject(response.GetResponseStream()) as Product;
            }
            catch (System.Net.WebException e)
            {
                if (RetourErreur(e).code == "404")
                    return null;
                else throw e;
            }
        }

        // Ecrire la fiche (creation / modification)
        public Product SetProduct(Product Product, String ID = null)
        {
            System.Net.HttpWebRequest request = null;
            // Unlike SetContact, only ID selects PUT; a Product whose extid is set still goes out
            // as POST unless ID is passed.
            if (ID != null)
            {
                request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(_URL + "/product/" + System.Web.HttpUtility.UrlEncode(ID));
                request.Method = "PUT";
            }
            else
            {
                request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(_URL + "/product");
                request.Method = "POST";
            }
            request.Credentials = _CredentialCache;
            request.ContentType = "application/json; charset=utf-8";

            // Serialisation
            var json = new DataContractJsonSerializer(Product.GetType());
            // Same serialize-then-write sequence as SetContact. Null members are dropped, so an
            // unset price is absent from the JSON, while a price of 0 is sent as 0.
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            json.WriteObject(memoryStream, Product);
            String content = System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());

            var streamWriter = new System.IO.StreamWriter(request.GetRequestStream());
            streamWriter.Write(content);
            streamWriter.Close();

            try
            {
                using (System.Net.HttpWebResponse response = request.GetResponse() as System.Net.HttpWebResponse)
                    return new DataContractJsonSerializer(typeof(Product)).ReadObject(response.GetResponseStream()) as Product;
            }
            catch (System.Net.WebException e)
            {
                // Same error mapping as SetContact: the server body becomes the message and the
                // original is kept as the inner exception.
                System.Net.HttpWebResponse resp = e.Response as System.Net.HttpWebResponse;
                if (resp != null)
                    throw new System.Net.WebException(new System.IO.StreamReader(resp.GetResponseStream()).ReadToEnd(), e);
                else throw;
            }
        }

        /// <summary>
        /// price is decimal?, so an unset value stays null and is omitted; a plain decimal under
        /// EmitDefaultValue = false could not tell 0 from unset.
        /// </summary>
        [DataContract]
        public class Product
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string extid; // Identifiant du produit - Unique dans le système (Obligatoire)

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date_added; // Date de création du produit

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date_updated; // Date de dernière mise à jour du produit

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string name; // Nom du produit

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string brand; // Marque du produit

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string decription; // Description du produit

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? price; // Prix du produit

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string sku; // Sku de production

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string category; // Catégorie du produit (Doit correspondre au format IAB2.0)

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string img_url; // Url de l'image principale

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public fields[] fields; // Champs externe de stockage de données d'information
        }

        #endregion

        #region Store

        // Obtenir la fiche
        public Store GetStore(String ID)
        {
            // Same 404-to-null rule as GetContact.
            var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(_URL + "store/" + System.Web.HttpUtility.UrlEncode(ID));
            request.Credentials = _CredentialCache;
            request.Method = "GET";
            try
            {
                using (System.Net.HttpWebResponse response = request.GetResponse() as System.Net.HttpWebResponse)
                    return new DataContractJsonSerializer(typeof(Store)).ReadObject(response.GetResponseStream()) as Store;
            }
            catch (System.Net.WebException e)
            {
                if (RetourErreur(e).code == "404")
                    return null;
                else throw e;
            }
        }
        
        // Ecrire la fiche (creation / modification)
        public Store SetStore(Store Store, String ID = null)
        {
            System.Net.HttpWebRequest request = null;
            // PUT is used only when ID is given; Store.extid alone does not select it.
            if (ID != null)
            {
                request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(_URL + "/store/" + System.Web.HttpUtility.UrlEncode(ID));
                request.Method = "PUT";
            }
            else
            {
                request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(_URL + "/store");
                request.Method = "POST";
            }
            request.Credentials = _CredentialCache;
            request.ContentType = "application/json; charset=utf-8";

            // Serialisation
            var serdata = new DataContractJsonSerializer(Store.GetType());
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            serdata.WriteObject(memoryStream, Store);
            String content = System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());

            var streamWriter = new System.IO.StreamWriter(request.GetRequestStream());
            streamWriter.Write(content);
            streamWriter.Close();

            try
            {
                using (System.Net.HttpWebResponse response = request.GetResponse() as System.Net.HttpWebResponse)
                    return new DataContractJsonSerializer(typeof(Store)).ReadObject(response.GetResponseStream()) as Store;
            }
            catch (System.Net.WebException e)
            {
                System.Net.HttpWebResponse resp = e.Response as System.Net.HttpWebResponse;
                if (resp != null)
                    throw new System.Net.WebException(new System.IO.StreamReader(resp.GetResponseStream()).ReadToEnd(), e);
                else throw;
            }
        }

        /// <summary>
        /// channel and store_type are plain strings; the values listed beside them are not checked
        /// anywhere in this class.
        /// </summary>
        [DataContract]
        public class Store
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string extid; // Identifiant du magasin - Unique dans le système (Obligatoire)

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date_added; // Date de création du magasin

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date_updated; // Date de dernière mise à jour du magasin

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string name; // Nom du magasin

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string channel; // Magasin physique : 'offline' Magasin online : 'online'

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string store_type; // Valeurs possibles : shop / mobile_van / site_web /warehouse

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string manager; // Responsable du magasin

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public fields[] fields; // Champs externe de stockage de données d'information

        }


        #endregion

        #region Order


        /// <summary>
        /// One order line. The amounts are nullable so unset ones are omitted, and each is sent as
        /// set: total_line_amount is never computed here from unit_price and quantity.
        /// </summary>
        [DataContract]
        public class products
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string extid; // Identifiant du produit - Unique dans le système (Obligatoire)

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? unit_price; // Prix unitaire du produit

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public int? quantity; // Quantité du produit

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? discount_amount; // Montant de la remise

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? tax_amount; // Montant des taxes

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? total_line_amount; // Montant TTC total de la ligne

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public fields[] fields; // Champs externe de stockage de données d'information


            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string currency; // Devise (codes ISO): Valeurs possibles : USD,EUR,GBP

        }

        /// <summary>
        /// Refers to other records by string keys: customer holds an email and id_store a store
        /// key. The products, fields and loyalty arrays are serialized inline in the same body.
        /// </summary>
        [DataContract]
        public class Order
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string extid; // Identifiant de la commande - Unique dans le système (Obligatoire)

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date_added; // Date de création de la commande

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date_updated; // Date de dernière mise à jour de la commande

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string customer; // Email du client

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string id_store; // Identifiant du magasin dans lequel la commande a été réalisée

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? shipping_amount; // Montant des frais de ports

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? discount_amount; // Montant de la remise

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? total_price; //	Montant total de la commande
            
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string order_completed; // Commande validée : Valeurs possibles : en_cours / validee / payee / livree / annulee

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public decimal? tax_amount; // Montant des taxes

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string currency; // Devise (codes ISO): Valeurs possibles : USD,EUR,GBP

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string salesperson; // Vendeur

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public fields[] fields; // Champs externe de données d'information

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public products[] products; // Liste des produits de la commande

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public loyalty[] loyalty; // Fidélité liée à la commande

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string card_code; // Transfert de numéro de carte

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string date_order; // Permet de spécifier la date de la commande
        }

         
        // Obtenir la fiche
        public Order GetOrder(String ID)
        {
            // Same 404-to-null rule as GetContact.
            try
            {
                var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(_URL + "order/" + System.Web.HttpUtility.UrlEncode(ID));
                request.Credentials = _CredentialCache;
                request.Method = "GET";
                
                    using (System.Net.HttpWebResponse response = request.GetResponse() as System.Net.HttpWebResponse)
                        return new DataContractJsonSerializer(typeof(Order)).ReadObject(response.GetResponseStream()) as Order;
           
            }
            catch (System.Net.WebException e)
            {
                if (RetourErreur(e).code == "404")
                    return null;
                else throw e;
            }
            }

        // Ecrire la fiche (creation / modification)
        public Order SetOrder(Order Order, String ID = null)
        {
            System.Net.HttpWebRequest request = null;
            // As in SetProduct, only ID selects PUT.
            if (ID != null)
            {
                request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(_URL + "/order/" + System.Web.HttpUtility.UrlEncode(ID));
                request.Method = "PUT";
            }
            else
            {
                request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(_URL + "/order");
                request.Method = "POST";
            }
            request.Credentials = _CredentialCache;
            request.ContentType = "application/json; charset=utf-8";

            // Serialisation
            var json = new DataContractJsonSerializer(Order.GetType());
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            json.WriteObject(memoryStream, Order);
            String content = System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());

            var streamWriter = new System.IO.StreamWriter(request.GetRequestStream());
            streamWriter.Write(content);
            streamWriter.Close();

            try
            {
                using (System.Net.HttpWebResponse response = request.GetResponse() as System.Net.HttpWebResponse)
                    return new DataContractJsonSerializer(typeof(Order)).ReadObject(response.GetResponseStream()) as Order;
            }
            catch (System.Net.WebException e)
            {
                System.Net.HttpWebResponse resp = e.Response as System.Net.HttpWebResponse;
                if (resp != null)
                    throw new System.Net.WebException(new System.IO.StreamReader(resp.GetResponseStream()).ReadToEnd(), e);
                else throw;
            }
        }

        #endregion

        /// <summary>
        /// Shape of the JSON error body. code is a string, and the Get methods compare it to "404"
        /// as text.
        /// </summary>
        [DataContract]
        public class ErreurWeb
        {
            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string code;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string name;

            [DataMember(EmitDefaultValue = false, IsRequired = false)]
            public string description;

            public ErreurWeb()
            {
            }

            /// <summary>
            /// Used by RetourErreur for the "500" fallback; name and description stay null.
            /// </summary>
            public ErreurWeb(string code)
            {
                this.code = code;
            }
        }
    }
}
