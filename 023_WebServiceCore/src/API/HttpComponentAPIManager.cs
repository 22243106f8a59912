/*
 * Exposes the public methods of classes that implement IPHCAPI as HTTP resources on an embedded
 * server. For each call it builds the arguments from the query string or from per-type resolvers,
 * invokes the method and writes the result as plain text, XML or JSON. The constructor can scan
 * every loaded assembly: for each API class, __BuildResources gets one instance through
 * GetAPIInstance, and CreateResourceFromMethod wraps each attributed method in a dynamic resource
 * at path plus Class.Method. Adding ?doc to such a URL renders an HTML page through BuildDoc and
 * its helpers. Shared state is the list of collected methods that feeds the documentation index,
 * the resolver dictionary read at request time, and a cache of self-created API instances.
 */
using EmbeddedHttpServer;
using EmbeddedHttpServer.Core;
using EmbeddedHttpServer.Exceptions;
using LoadResources;
using logger;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Reflection;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using TemplateObjet;
using WebServiceCore.SecurityPolicy;

namespace WebServiceCore.API
{
    /// <summary>
    /// Classe de comportement de base à intégrer dans un serveur HTTP dont l'état du PGI doit être partager en tant que service
    /// </summary>
    /// <remarks>
    /// Cette classe intégre les fonctionalitées principales à mettre à disposition des services sur le coeur du PGI<br/>
    /// Elle recherche également les interfaces API dans les assembly chargées
    /// </remarks>
    /// <seealso cref="EmbeddedHttpServer.HttpServerComponent"/>
    public class HttpComponentAPIManager
    {
        /// <summary>
        /// Déclenche l'évènement fonction du type souhaité
        /// </summary>
        private void OnResolvePlugsInstance( ResolvePlugsInstanceEventArgs args)
        {
            if(args.AskingType == typeof(HttpServer) || args.AskingType.IsSubclassOf(typeof(HttpServer)))
            {
                args.InstanceResolved = this;
            }

            // Subscribers run after the built-in HttpServer check, so a handler can still
            // overwrite InstanceResolved. The value left after the last handler is what
            // GetAPIInstance reads, and a null result sends it on to its cache and then to
            // reflection.
            if( ResolvePlugsInstance != null )
                ResolvePlugsInstance(args);
        }

        /// <summary>
        /// Arguments de l'évènement ResolvePlugsInstanceEventArgs
        /// </summary>
        /// <seealso cref="ResolvePlugsInstance"/>
        public class ResolvePlugsInstanceEventArgs
        {
            /// <summary>
            /// Serveur HTTP
            /// </summary>
            public readonly HttpServer HttpServer;
            /// <summary>
            /// Type recherché
            /// </summary>
            public readonly Type AskingType;
            /// <summary>
            /// P.O.E appelante
            /// </summary>
            public readonly bool UserSpace;
            /// <summary>
            /// Instance résolue
            /// </summary>
            public object InstanceResolved;
            /// <summary>
            /// Constructeur de base
            /// </summary>
            /// <param name="httpServer">Serveur Http</param>
            /// <param name="askingType">Type recherché</param>
            internal ResolvePlugsInstanceEventArgs(HttpServer httpServer, Type askingType)
            {
                HttpServer = httpServer;
                AskingType = askingType;
            }
        }

        /// <summary>
        /// Evènement déclenché par le framework d'API de PayAsYouGo, permet de chercher une instance correspondant à un type
        /// </summary>
        public event ResolvePlugsInstanceEventHandler ResolvePlugsInstance;

        /// <summary>
        /// Handler de l'évènement ResolvePlugsInstance
        /// </summary>
        public delegate void ResolvePlugsInstanceEventHandler( ResolvePlugsInstanceEventArgs args );

        /// <summary>
        /// Evènement déclenché par PayAsYouGo lorsque des variables d'environnement doivent être nettoyées
        /// </summary>
        public event UserSessionEnvironmentDrainEventHandler UserSessionEnvironmentDrainEvent;

        /// <summary>
        /// Ses arguments
        /// </summary>
        public class UserSessionEnvironmentDrainEventArgs
        {
            /// <summary>
            /// Constructeur de base
            /// </summary>
            public UserSessionEnvironmentDrainEventArgs()
            {
            }
        }

        /// <summary>
        /// Déclenche l'évènement UserSessionEnvironmentDrainEvent
        /// </summary>
        public void UserSessionEnvironmentDrain( PHCAPISecurityEnvironment env )
        {
            // With no subscribers the call does nothing. The handler delegate receives the
            // security environment directly, not an UserSessionEnvironmentDrainEventArgs.
            if( UserSessionEnvironmentDrainEvent != null )
                UserSessionEnvironmentDrainEvent(env);
        }

        /// <summary>
        /// Handler de l'évènement UserSessionEnvironmentDrainEvent
        /// </summary>
        public delegate void UserSessionEnvironmentDrainEventHandler( PHCAPISecurityEnvironment env );

        // ----------------------------------------------------------------------------------------------------------------------
        // Champs 
        // ----------------------------------------------------------------------------------------------------------------------
        private readonly ULog APILogs;
        /// <summary>
        /// Every API call registers its own OwnedTraitment with this main traitment before doing
        /// anything and unregisters it in the call's finally block. A refused registration stops
        /// the call with an error page.
        /// </summary>
        private readonly ProgressTraitment _ServerMainTraitment;
        /// <summary>
        /// Cache of API instances created through reflection by GetAPIInstance, keyed by API type.
        /// This class only adds entries and never removes them, so one instance serves every later
        /// lookup for that type unless a ResolvePlugsInstance handler supplies another one first.
        /// </summary>
        private ConcurrentDictionary<Type, object> _SelfCreatedInstances = new ConcurrentDictionary<Type, object>();
        /// <summary>
        /// Daemon passed to the constructor and exposed as-is; no member of this class reads it.
        /// </summary>
        public readonly RepGestionBase.ReplicationDaemon Service;
        // ----------------------------------------------------------------------------------------------------------------------


        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="httpServer">Serveur HTTP</param>
        /// <param name="autoDiscoverAPI">Détection automatique de l'API ?</param>
        /// <remarks>
        /// Les méthodes non PHCAPIAttribute des PHCAPI ne seront jamais accessibles mais elle serviront toujours aux plugs
        /// Si le paramètre autoDiscoverAPI vaut false, la détection de l'API est à faire manuellement, par exemple via AddAPIFromType
        /// </remarks>
        /// <seealso cref="AddAPIFromType(HttpServer, string, Type)"/>
        public HttpComponentAPIManager( HttpServer httpServer, RepGestionBase.ReplicationDaemon daemon, ProgressTraitment serverTraitment, bool autoDiscoverAPI = true)
        {
            Service = daemon;

            // Création d'un journal dédié aux API
            APILogs = httpServer.Logs.CreateLogOperation("core-api");

            _ServerMainTraitment = serverTraitment;

            // Recherche de toute l'API visible dans les assembles chargées et rajout au serveur HTTP
            if(autoDiscoverAPI)
            {
                // Discovery runs while the constructor is still executing, so handlers attached to
                // ResolvePlugsInstance afterwards take no part in it, and the API instances come
                // from the cache or from reflection. The resolvers registered further down still
                // apply to these resources, because each resource looks them up in
                // _ResolvePlugsArgsCallbacks at request time, not when it is built.
                CollectAPI(httpServer);
            }

            // Permet d'accéder à la documentation à partir du préfixe de l'API /core/api/
            httpServer.AddResource(new HttpDynamicResource("/core/api/", (lnk) => {
                // The documentation root redirects to the first collected method. With a class
                // Orders whose first attributed method is List, a request for /core/api/ gets 307
                // with Location /core/api/Orders.List?doc. The list is copied to an array first,
                // and with no collected methods the answer is 404. This resource is registered
                // even when auto-discovery is off.
                MethodInfo[] allMethods = _CollectedPlugsMethod.ToArray();
                if( allMethods.Length == 0)
                {
                    lnk.DoHttpError(HttpStatusCode.NotFound);
                    return;
                }

                lnk.ResponseCode = HttpStatusCode.TemporaryRedirect;
                lnk.Location = "/core/api/" + allMethods[0].DeclaringType.Name + "." + allMethods[0].Name + "?doc";
            }));

            // Ressource CSS de la doocumentation
            httpServer.AddResource(new HttpResourceFromManifest("/core/resources/core-api-doc.css", "WebServiceCore.API.Resources.core-api-doc.css"));

            // Résolution du serveur HTTP
            SetPlugsArgsResolver(typeof(HttpServer), (args) => {
                // Each resolver registered here fills a method parameter of the given type from
                // the current call instead of from the query string, and that parameter is marked
                // internal and hidden in the generated documentation. SetPlugsArgsResolver keeps
                // one callback per type, so a later registration for the same type replaces an
                // earlier one.
                return args.HttpServer;
            });

            // Résolution de la classe
            SetPlugsArgsResolver(this.GetType(), (args) => {
                return args.HttpServer;
            });

            // Résolution de la classe HttpResponse
            SetPlugsArgsResolver(typeof(HttpResponse), (args) => {
                // Parameters typed HttpResponse receive the response of the current call, so an
                // API method can write to it or change its status itself.
                return args.HttpResponse;
            });

            // Résolution de la classe HttpRequest
            SetPlugsArgsResolver(typeof(HttpRequest), (args) => {
                // Parameters typed HttpRequest receive the request carried by that same response.
                return args.HttpResponse.Request;
            });

            // Résolution de la classe HttpComponentAPIManager
            SetPlugsArgsResolver(typeof(HttpComponentAPIManager), (args) => {
                // Parameters typed HttpComponentAPIManager receive this manager. When this
                // instance's runtime type is exactly that class, this registration replaces the
                // one made just above for GetType(), because both use the same dictionary key.
                return this;
            });
        }

        /// <summary>
        /// Ajoute une API à l'appel d'après le nom de type
        /// </summary>
        /// <param name="httpServer">Serveur HTTP</param>
        /// <param name="path">Chemin de la person ressource</param>
        /// <param name="type">Type (nom complet)</param>
        public void AddAPIFromType(HttpServer httpServer, string path, string type)
        {
            try
            {
                // Type.GetType with a name that is not assembly-qualified only searches the
                // calling assembly and mscorlib, so types from other assemblies need their
                // assembly-qualified name here. A null result is turned into an exception so that
                // it reaches the same warning log as any other failure.
                Type t = Type.GetType(type);
                if (t == null)
                    throw new Exception("Le type n'a pas été trouvé");
                AddAPIFromType(httpServer, path, t);
            }
            catch(Exception e)
            {
                // Failures are logged as warnings and swallowed, so the caller gets no signal that
                // the API was not added.
                APILogs.Log(LogLevel.Warning, "Impossible d'ajouter l'API de type {0}", e, type);
            }
        }

        /// <summary>
        /// Ajoute une API à l'appel d'après son type
        /// </summary>
        /// <param name="httpServer">Serveur HTTP</param>
        /// <param name="path">Chemin de la person ressource</param>
        /// <param name="type">Type</param>
        public void AddAPIFromType(HttpServer httpServer, string path, Type type)
        {
            try
            {
                // Non-class types such as interfaces or structs are ignored silently. A class that
                // does not implement IPHCAPI is rejected with a logged warning.
                if (type.IsClass)
                {
                    bool isAPI = false;
                    // GetInterfaces also returns interfaces inherited through base classes or
                    // through other interfaces, so a class that implements IPHCAPI indirectly is
                    // accepted as well.
                    foreach (Type itfce in type.GetInterfaces())
                        isAPI |= (itfce == typeof(IPHCAPI));
                    if (!isAPI)
                        throw new LException("Le type {0} n'est pas une API", type.Name);

                    // Unlike auto-discovery, the caller chooses the URL prefix here. The methods
                    // found are still appended to _CollectedPlugsMethod, so they appear in the
                    // documentation index. Calling this twice for the same type passes the
                    // resources to AddResource again and lists the methods twice in the index.
                    var resources = __BuildResources(httpServer, path, _CollectedPlugsMethod, type);
                    if (resources != null )
                        foreach (var resource in resources)
                            httpServer.AddResource(resource);
                }
            }
            catch (Exception e)
            {
                APILogs.Log(LogLevel.Warning, "Impossible d'ajouter l'API de type {0}", e, type.Name);
            }
        }

        /// <summary>
        /// Permet de récupérrer l'instance d'API à appeler pour une requête
        /// </summary>
        /// <param name="httpServer">Serveur HTTP</param>
        /// <param name="apiType">Classe de l'API appelée</param>
        /// <remarks>
        /// Cette méthode recherche l'instance d'API correspondant au type souhaité. Pour ce faire, le traitement appelle d'abord l'évènement ResolvePlugsInstance pour que les classes dérivées
        /// recherchent d'abord toutes seules dans d'autre conteneurs d'objets (par exemple HttpServer ou l'osature de l'application) pour trouver d'autres instances. Si aucune instance n'est
        /// résolue durant l'exécution de l'évènemnt, PayAsYouGo essaye d'instancier directement l'API via la méthode Assembly.CreateInstance <br/><br/>
        /// APILayer: Note, le contenu des instances est conservées pour tout une P.O.E sinon appel impossible entre plugs de contextes différentes (par ex: plug qui gerent un formulaire de creation d'API-Layer et un qui gere la liste)
        /// </remarks>
        public object GetAPIInstance(HttpServer httpServer, Type apiType)
        {
            // 1ere chance : Recherche d'une instance dans le contexte appelant le plug !
            ResolvePlugsInstanceEventArgs args = new ResolvePlugsInstanceEventArgs(httpServer, apiType);
            // First chance: handlers of ResolvePlugsInstance may supply an instance from their own
            // containers. A non-null result is returned without being cached, so a handler can
            // give a different instance on each lookup.
            OnResolvePlugsInstance(args);
            object apiInstanceResolved = args.InstanceResolved;
            if (apiInstanceResolved != null)
                return apiInstanceResolved;

            // 2eme chance : Recherche d'une instance crée pour tout PayAsYouGo (particulièrement API-Layer)
            _SelfCreatedInstances.TryGetValue(apiType, out apiInstanceResolved);
            // Second chance: an instance this method created earlier for the same type.
            if (apiInstanceResolved != null)
                return apiInstanceResolved;

            // 3eme chance : Essai recherche d'instance directement dans Assembly
            apiInstanceResolved = apiType.Assembly.CreateInstance(apiType.FullName);
            // Third chance: Assembly.CreateInstance runs the public parameterless constructor. It
            // returns null when the name is not found in that assembly and throws when no such
            // constructor exists. Every caller of this method in this class catches and logs these
            // exceptions.
            if (apiInstanceResolved == null)
                throw new Exception(String.Format("Impossible de créer une instance du type demandé ({0})", apiType.FullName));

            // TryAdd keeps whichever instance was stored first. If two callers create an instance
            // for the same type at the same time, the caller whose add fails still returns its own
            // instance, and that instance is not cached.
            _SelfCreatedInstances.TryAdd(apiType, apiInstanceResolved);
            return apiInstanceResolved;
        }

        /// <summary>
        /// Ajoute une API à l'appel d'après le nom de type et le nom de méthode
        /// </summary>
        /// <param name="httpServer">Serveur HTTP</param>
        /// <param name="path">Chemin de la person ressource</param>
        /// <param name="methodType">Type de la classe qui contient la méthode</param>
        /// <param name="methodName">nom de la méthode</param>
        /// <remarks>
        /// Ajoute à l'appel HTTP une seule méthode, la méthode doit être déclarée une classe qui implémente l'interface IPHCAPI <b>et</b> doit avoir l'attribut PHCAPIAttribute. Les méthodes génériques
        /// ne peuvent pas être ajoutées à l'appel API avec cette méthode
        /// </remarks>
        public void AddAPIFromMethod( HttpServer httpServer, string path, Type methodType, string methodName)
        {
            try
            {
                // GetMethod by name alone only finds public methods, and it throws
                // AmbiguousMatchException when the name is overloaded. That exception, like a
                // missing method, ends in the warning log below.
                var mi = methodType.GetMethod(methodName);
                if (mi == null)
                    throw new Exception("Méthode introuvable");

                // The method is served under path plus Class.Method, and it does not need
                // PHCAPIAttribute, because CreateResourceFromMethod substitutes a default
                // attribute when none is found. It is not added to _CollectedPlugsMethod, so it
                // does not appear in the documentation index or in the /core/api/ redirect.
                httpServer.AddResource(CreateResourceFromMethod(httpServer, path, methodType.GetMethod(methodName), GetAPIInstance(httpServer, methodType)));
            }
            catch (Exception e)
            {
                APILogs.Log(LogLevel.Warning, "Impossible d'ajouter l'API {0}.{1}", e, methodType.Name, methodName);
            }
        }

        /// <summary>
        /// Retourne tous les fichiers de résolution de paramètres au plugs de classes personnalisées
        /// </summary>
        public class ResolvePlugsArgsArgs
        {
            /// <summary>
            /// Serveur Http
            /// </summary>
            public readonly HttpServer HttpServer;

            /// <summary>
            /// Ressource qui a appelé le méthode
            /// </summary>
            public readonly HttpResponse HttpResponse;

            /// <summary>
            /// Traitement en cours
            /// </summary>
            public readonly ProgressTraitment Traitment;

            /// <summary>
            /// Informations sur le paramètre à résoudre
            /// </summary>
            public readonly ParameterInfo ParameterInfo;

            /// <summary>
            /// Une fonction de call back à appeler une foi que le paramètre n'est plus utilisé par la méthode (fin de l'appel API)
            /// </summary>
            public CleanUpArgHandler CleanUpCallback;

            /// <summary>
            /// Call back de nettoyage
            /// </summary>
            public delegate void CleanUpArgHandler();

            /// <summary>
            /// Ocnstructeur interne
            /// </summary>
            /// <param name="response">Réponse à l'appel</param>
            /// <param name="tt">Traitement en cours</param>
            /// <param name="parameterInfo">Informations sur le paramètres</param>
            internal ResolvePlugsArgsArgs(HttpResponse response, ProgressTraitment tt, ParameterInfo parameterInfo)
            {
                // The server is taken from the request behind the response, so a null response or
                // a response without a Request fails here. CleanUpCallback stays null until a
                // resolver sets it.
                HttpResponse = response;
                HttpServer = response.Request.HttpServer;
                ParameterInfo = parameterInfo;
                this.Traitment = tt;
            }

            /// <summary>
            /// Rajoute une fonction de call back après l'usage de l'objet, pour dispose par exemple
            /// </summary>
            public void DisposeAfterUse(IDisposable disposeObject)
            {
                // Only one cleanup callback is kept, and calling this again replaces the previous
                // one, so a resolver that needs several disposals must combine them in one
                // callback. The callback runs in the call's finally block, after the API method
                // has returned or failed.
                CleanUpCallback = new CleanUpArgHandler(disposeObject.Dispose);
            }
        }

        /// <summary>
        /// Handler de résolution des arguments APIs
        /// </summary>
        /// <param name="args">Arguments de l'évènement</param>
        /// <remarks>
        /// Cet hander est utilisé pour la méthode SetPlugsArgsResolver
        /// </remarks>
        public delegate object ResolvePlugsArgsCallback( ResolvePlugsArgsArgs args);

        /// <summary>
        /// Affecte la fonction le resolver d'arguments d'API comme étant le resolver majeur
        /// </summary>
        /// <param name="typeToResolve">Type de paramètre que l'on souhaite résoudre</param>
        /// <param name="newCallback">Fonction de callback de résolution</param>
        /// <returns>Resolver précédent éventuel</returns>
        public ResolvePlugsArgsCallback SetPlugsArgsResolver( Type typeToResolve, ResolvePlugsArgsCallback newCallback)
        {
            // oldCallback is only assigned inside the update delegate, so the first registration
            // for a type returns null. AddOrUpdate may run the update delegate more than once
            // under contention, and the last run sets the value returned.
            ResolvePlugsArgsCallback oldCallback = null;
            _ResolvePlugsArgsCallbacks.AddOrUpdate(typeToResolve, newCallback, (t, o) => {
                oldCallback = o;
                return newCallback;
            });
            return oldCallback;
        }

        // --------------------------------------------------------------------------------------------------------
        // Méthodes internes
        // --------------------------------------------------------------------------------------------------------
        private void CollectAPI(HttpServer httpServer)
        {
            // Recherche de toutes les classes des assemblies chargées qui implémentent IPHCAPI
            foreach (Assembly refAssembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    // GetTypes can throw for an assembly whose types cannot all be loaded. The
                    // outer catch then logs and skips that whole assembly, while a failure on a
                    // single type is caught inside and only skips that type.
                    foreach (Type type in refAssembly.GetTypes())
                    {
                        try
                        {
                            if (type.IsClass)
                            {
                                bool isAPI = false;
                                // This is the same interface test as in AddAPIFromType: IPHCAPI
                                // reached through a base class or another interface also counts.
                                foreach (Type itfce in type.GetInterfaces())
                                    isAPI |= (itfce == typeof(IPHCAPI));
                                if (isAPI)
                                {
                                    var resources = __BuildResources(httpServer, "/core/api/", _CollectedPlugsMethod, type);
                                    if (resources != null)
                                        foreach (var resource in resources)
                                            httpServer.AddResource(resource);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            APILogs.Log(LogLevel.Warning, "Impossible d'ajouter le type {0}", e, type.Name);
                        }
                    }
                }
                catch(Exception e)
                {
                    // GetName itself can fail for some assemblies, so a second log call without
                    // the name is the fallback.
                    try
                    {
                        APILogs.Log(LogLevel.Warning, "Impossible de charger un assembly {0}", e, refAssembly.GetName().Name);
                    }
                    catch
                    {
                        APILogs.Log(LogLevel.Warning, "Impossible de charger un assembly !", e);
                    }
                }
            }
        }

        #region Gestion de la documentation des API

        void BuildDocIndex(HttpResponse response, string path )
        {
            // Builds a drop-down with one entry per collected method. Changing the selection
            // navigates to path plus the option value plus ?doc, which is the URL of that method's
            // documentation page.
            response.Write("<form name=\"method_choice\" action=\"#\">");
            response.Write("Méthode à consulter : ");
            response.Write("<select name=\"methods\" size=\"1\" onchange=\"window.location='" + path + "' + this.options[this.selectedIndex].value + '?doc'\">");
            foreach (MethodInfo metodInfo in _CollectedPlugsMethod)
            {
                string href = path + metodInfo.DeclaringType.Name + "." + metodInfo.Name + "?doc";
                response.Write("<option value='");
                response.Write(metodInfo.DeclaringType.Name + "." + metodInfo.Name);
                response.Write("'");
                // The current entry is preselected by prefix match, so a request for
                // /core/api/Orders.List?doc&docType=X still selects Orders.List. Because the href
                // includes ?doc, a page for Orders.ListAll does not also select Orders.List.
                if (response.Request.URI.PathAndQuery.StartsWith(href))
                    response.Write(" selected");
                response.Write(">");
                    response.Write(metodInfo.DeclaringType.Name + "." + metodInfo.Name);
                response.Write("</option>");
            }
            response.Write("</select>");
            response.Write("</form>");
        }

        void BuildDocTypeLink(HttpResponse response, MethodInfo methodInfo, string path, Type type, bool nullable = false)
        {
            // Writes a type name for the documentation and unwraps arrays, Nullable and generic
            // enumerables recursively. For example, int[] is written as the Int32 entry followed
            // by [], and int? as Int32 followed by (Optionnel).
            if (type.IsArray)
            {
                BuildDocTypeLink(response, methodInfo, path, type.GetElementType());
                response.Write("[]");
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                // type Nullable<>
                var nullableType = type.GetGenericArguments();
                // Nullable has exactly one generic argument, so the loop writes one entry that
                // carries the optional marker.
                foreach (Type t in nullableType)
                {
                    BuildDocTypeLink(response, methodInfo, path, t, true);
                }
            }
            else
            {
                MethodInfo mi = null;
                // A generic type that implements IEnumerable is shown through the first generic
                // argument of its GetEnumerator return type. For example, List<Order> returns
                // List<Order>.Enumerator, whose argument is Order, so it is shown as Order
                // followed by []. A string implements IEnumerable but is not generic, so it falls
                // through to the converter branch.
                if (type.GetInterface("IEnumerable") != null && type.IsGenericType)
                    mi = type.GetMethod("GetEnumerator");

                if (mi != null)
                {
                    var arg = mi.ReturnType.GetGenericArguments();
                    if (arg != null && arg.Length > 0)
                    {
                        BuildDocTypeLink(response, methodInfo, path, arg[0]);
                        response.Write("[]");
                    }
                }
                else
                {
                    // Enums, and types that a TypeConverter cannot build from a string, get an
                    // internal link to the same method's documentation with docType set to the
                    // URL-encoded full name. BuildDoc then renders that type through
                    // BuildDocComplexType. Enums are tested explicitly because their converter
                    // does accept strings.
                    var converter = TypeDescriptor.GetConverter(type);
                    if (type.IsEnum || converter == null || !converter.CanConvertFrom(typeof(string)))
                    {
                        response.Write("<a href='");
                        response.Write(path);
                        response.Write(methodInfo.DeclaringType.Name + "." + methodInfo.Name + "?doc&docType=");
                        response.Write(System.Web.HttpUtility.UrlEncode(type.FullName));
                        response.Write("'>");
                        response.Write(type.Name);
                        if (nullable)
                            response.Write(" (Optionnel)");
                        response.Write("</a>");
                    }
                    else
                    {
                        // Types that can be built from a string are linked to an external search
                        // page for their full name instead of to a local page.
                        response.Write("<a href='http://social.msdn.microsoft.com/Search/fr-FR?query={0}'>", System.Web.HttpUtility.UrlEncode(type.FullName));
                        response.Write(type.Name);
                        if (nullable)
                            response.Write(" (Optionnel)");
                        response.Write("</a>");
                    }
                }
            }
        }

        void BuildDocComplexType(HttpResponse response, MethodInfo methodInfo, string path, Type complexType)
        {
                response.Write("<p>");
                // All Description attributes on the type, inherited ones included, are written one
                // after the other. With none, the paragraph falls back to the undocumented text.
                var descAttr1 = complexType.GetCustomAttributes(typeof(DescriptionAttribute), true) as DescriptionAttribute[];
                if( descAttr1 != null && descAttr1.Length > 0 )
                {
                    foreach (DescriptionAttribute doc in descAttr1)
                        response.Write(doc.Description);
                }
                else
                    response.Write("Non documenté");
                response.Write("</p>");

                // Enums get a table of name, description and numeric value. Other types get a
                // table of their public fields and read-write properties.
                if (complexType.IsEnum)
                {

                    response.Write("<table class='t-args'>");
                    response.Write("<thead>");
                    response.Write("<tr>");
                    response.Write("<th>");
                    response.Write("Nom");
                    response.Write("</th>");
                    response.Write("<th>");
                    response.Write("Description");
                    response.Write("</th>");
                    response.Write("<th>");
                    response.Write("Valeur");
                    response.Write("</th>");
                    response.Write("</tr>");
                    response.Write("</thead>");
                    foreach(object val in Enum.GetValues(complexType))
                    {
                        string name = Enum.GetName(complexType, val);
                        response.Write("<tr>");
                            response.Write("<th class='parameter-name'>");
                            response.Write(name);
                            response.Write("</th>");
                            response.Write("<td class='parameter-txt'>");
                            string documentation = "Non documenté";
                            try
                            {
                                // The description is looked up on the enum field that has the same
                                // name and passed through LoadPack.Translate. Any failure during
                                // the lookup leaves the fallback text in place.
                                var attrs = complexType.GetField(name).GetCustomAttributes(typeof(DescriptionAttribute), false);
                                if (attrs.Length > 0)
                                    documentation = LoadPack.Translate(((DescriptionAttribute)attrs[0]).Description);
                            }
                            catch { }
                            response.Write(documentation);
                            response.Write("</td>");
                            response.Write("<td class='parameter-txt'>");
                            if (val != null)
                                response.Write(((int)val).ToString());
                            response.Write("</td>");
                        response.Write("</tr>");
                    }
                    response.Write("</table>");
                }
                else
                {
                    response.Write("<table class='t-args'>");
                    response.Write("<thead>");
                    response.Write("<tr>");
                    response.Write("<th>");
                    response.Write("Nom");
                    response.Write("</th>");
                    response.Write("<th>");
                    response.Write("Type");
                    response.Write("</th>");
                    response.Write("<th>");
                    response.Write("Description");
                    response.Write("</th>");
                    response.Write("</tr>");
                    response.Write("</thead>");
                    // GetMembers without flags returns public members only. Methods, events and
                    // constructors leave memberType null and are skipped.
                    foreach (MemberInfo prp in complexType.GetMembers())
                    {
                        Type memberType = null;
                        if( prp.MemberType == MemberTypes.Property)
                        {
                            PropertyInfo propInfo = prp as PropertyInfo;
                            // A property is listed only when it can be both read and written, so a
                            // get-only property is left out. Every public field is listed,
                            // readonly fields included.
                            if(propInfo != null && propInfo.CanRead && propInfo.CanWrite)
                            {
                                memberType = propInfo.PropertyType;
                            }
                        }
                        else if (prp.MemberType == MemberTypes.Field)
                        {
                            FieldInfo fieldInfo = prp as FieldInfo;
                            if( fieldInfo != null )
                            {
                                memberType = fieldInfo.FieldType;
                            }
                        }

                        if( memberType != null)
                        {
                            response.Write("<tr>");
                                response.Write("<td class='parameter-name'>");
                                    response.Write(prp.Name);
                                response.Write("</td>");
                                response.Write("<td class='parameter-type'>");
                                    // Member types go through BuildDocTypeLink, so a nested
                                    // complex type becomes another docType link and can be browsed
                                    // page by page.
                                    BuildDocTypeLink(response, methodInfo, path, memberType);
                                response.Write("</td>");
                                response.Write("<td class='parameter-txt'>");
                                    var attrs = prp.GetCustomAttributes(typeof(DescriptionAttribute), true) as DescriptionAttribute[];
                                    if (attrs != null && attrs.Length > 0)
                                    {
                                        foreach (DescriptionAttribute doc in attrs)
                                            response.Write(doc.Description);
                                    }
                                    else
                                        response.Write("Non documenté");
                                response.Write("</td>");
                            response.Write("</tr>");
                        }
                    }
                    response.Write("</table>");
                }
        }

        void BuildDoc(HttpResponse response, string path, Type typeToDoc, MethodInfo methodToDoc, PHCAPIAttribute attrMethod, ParameterInfo[] argsInfo, bool[] argsInternal)
        {
            // Writes a complete HTML page. When the query has a docType value, the body documents
            // that type. Otherwise it documents the method: class help, call URL, signature,
            // argument table, return value and security policy.
            response.ContentType = "text/html; charset=utf8";
            response.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\"\r\n \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n");
            response.Write("<html xmlns=\"http://www.w3.org/1999/xhtml\" xml:lang=\"fr\" lang=\"fr\">\r\n");
            response.Write("<head>");
            response.Write("<title>Rensaren API - {0}</title>", methodToDoc.DeclaringType.Name + "." + methodToDoc.Name);
            response.Write("<style type='text/css' media='all'>@import url(/core/resources/core-api-doc.css);</style>");
            response.Write("</head>");
            response.Write("<body>");

            response.Write("<div id='bandeau'>");
            response.Write("<h1>{0} WebService API</h1>", LoadPack.ProductName);
            response.Write("<p class='version'>Version {0}</p>", LoadPack.ProductVersion.ToString());
            response.Write("</div>");

            response.Write("<div id='api-index'>");
            BuildDocIndex(response, path);
            response.Write("</div>");

            response.Write("<div id='api-body'>");
            // The docType name is first tried with Type.GetType, which covers only the calling
            // assembly and mscorlib for a plain full name. It is then tried on each loaded
            // assembly in turn, and the first match wins.
            if( response.Request.QueryData["docType"] != null)
            {
                // Recherche d'un type en C#
                Type type = Type.GetType(response.Request.QueryData["docType"]);
                if(type == null)
                {
                    Assembly[] allAssemblies = AppDomain.CurrentDomain.GetAssemblies();
                    foreach( Assembly ass in allAssemblies)
                    {
                        type = ass.GetType(response.Request.QueryData["docType"], false);
                        if (type != null)
                            break;
                    }
                }

                if( type == null)
                {
                    response.Write("Type inconnu ?!");
                }
                else
                {
                    response.Write("<div class='args'>");
                    response.Write("<h2>Type {0}</h2>", type.FullName);
                    BuildDocComplexType(response, methodToDoc, path, type);
                    response.Write("</div>");
                }
            }
            else
            {
                // ------------------------------------------------------------
                // ================== TRADUCTION ==============================
                bool returnNeed2Translate = false;
                // returnNeed2Translate is true when the return value will be serialized rather
                // than written as converted text, which is exactly the case where the
                // output=xml|json option matters. The invocation path makes a similar converter
                // test on the returned object.
                if (methodToDoc.ReturnType != typeof(void))
                {
                    var converter = TypeDescriptor.GetConverter(methodToDoc.ReturnType);
                    if (converter == null || !converter.CanConvertFrom(typeof(string)))
                        returnNeed2Translate = true;
                }
                // ------------------------------------------------------------
                // ------------------------------------------------------------

                // Documentation des classes
                var attrs2 = typeToDoc.GetCustomAttributes(typeof(PHCAPIDocAttribute), true) as PHCAPIDocAttribute[];
                // GetCustomAttributes with a type argument returns an array of that attribute
                // type, so the cast succeeds, and an empty array writes nothing for the class.
                if (attrs2 != null)
                {
                    foreach (PHCAPIDocAttribute doc in attrs2)
                    {
                        response.Write("<p class='prp'>");
                            response.Write(doc.HelpTxt);
                        response.Write("</p>");

                        if (doc.Remarks != null && doc.Remarks != "")
                        {
                            response.Write("<p class='remarks'><span class='lbl'>Remarques</span>&nbsp;: ");
                                response.Write(doc.Remarks);
                            response.Write("</p>");
                        }
                    }
                }

                response.Write("<h2>Methode {0}.{1}</h2>", methodToDoc.DeclaringType.Name, methodToDoc.Name);
                // The displayed call URL takes the scheme and host from the request, without the
                // port, followed by path and Class.Method.
                response.Write("<p class='appel'><span class='lbl'>Appel Web&nbsp;:</span> <span class='vlr'>{0}{1}</span></p>", response.Request.URI.Scheme + "://" + response.Request.URI.Host, path + methodToDoc.DeclaringType.Name + "." + methodToDoc.Name);

                response.Write("<p class='signature'>");
                response.Write("<span class='return-type'>");
                if (methodToDoc.ReturnType == typeof(void))
                    response.Write("void");
                else
                {
                    BuildDocTypeLink(response, methodToDoc, path, methodToDoc.ReturnType);
                }
                response.Write("</span>");

                response.Write(" ");

                response.Write("<span class='method-name'>");
                response.Write(methodToDoc.DeclaringType.Name);
                response.Write(".");
                response.Write(methodToDoc.Name);
                response.Write("</span>");

                response.Write("<span class='parameters'>");
                response.Write("&nbsp;(");
                // Colle des arguments
                bool first = true;
                // Only parameters the caller supplies are shown; parameters flagged in
                // argsInternal are filled by resolvers and stay hidden. argsInternal and argsInfo
                // are parallel arrays of the same length.
                for (int i = 0; i < argsInternal.Length; i++)
                {
                    if (!argsInternal[i])
                    {
                        var arg = argsInfo[i];
                        if (first)
                            first = false;
                        else
                            response.Write(", ");

                        // A parameter counts as optional when its DefaultValue is null or has
                        // exactly the parameter's type. A parameter without a default has
                        // DBNull.Value, whose type differs, so it is shown as required. For
                        // example, int count = 5 gives [Int32 count = 5], while int count gives
                        // Int32 count.
                        if (arg.DefaultValue == null || arg.DefaultValue.GetType() == arg.ParameterType)
                        {
                            response.Write("<span class='opt'>");
                                response.Write("[");
                                response.Write("<span class='parameter-type'>");
                                BuildDocTypeLink(response, methodToDoc, path, arg.ParameterType);
                                response.Write("</span> ");
                                response.Write("<span class='parameter-name'>");
                                response.Write(arg.Name);
                                response.Write("</span>");
                                response.Write(" = ");
                                if (arg.DefaultValue == null)
                                    response.Write("null");
                                else
                                    response.Write(arg.DefaultValue.ToString());
                                response.Write("]");
                            response.Write("</span>");
                        }
                        else
                        {
                            response.Write("<span class='parameter-type'>");
                            BuildDocTypeLink(response, methodToDoc, path, arg.ParameterType);
                            response.Write("</span> ");
                            response.Write("<span class='parameter-name'>");
                                response.Write(arg.Name);
                            response.Write("</span>");
                        }
                    }
                }
                // When the return value is serialized, a pseudo-parameter named output is added to
                // the signature. At call time it is read from the query string and is never passed
                // to the method.
                if (returnNeed2Translate)
                {
                    if (first)
                        first = false;
                    else
                        response.Write(", ");
                    response.Write("<span class='opt'>");
                        response.Write("[");
                        response.Write("<span class='parameter-type'>xml|json</span> ");
                        response.Write("<span class='parameter-name'>output</span> = xml ");
                        response.Write("]");
                    response.Write("</span>");
                }
                response.Write(")");
                response.Write("</span>");

                response.Write("</p>");

                // The method-level help and remarks come from PHCAPIMethodDocAttribute, and the
                // same array is reused below for the return value text.
                var attrs = methodToDoc.GetCustomAttributes(typeof(PHCAPIMethodDocAttribute), true) as PHCAPIMethodDocAttribute[];
                if (attrs != null && attrs.Length > 0)
                {
                    foreach (PHCAPIMethodDocAttribute doc in attrs)
                    {
                        response.Write("<p class='mrp'>");
                            response.Write(doc.HelpTxt);
                        response.Write("</p>");

                        if (doc.Remarks != null && doc.Remarks != "")
                        {
                            response.Write("<p class='remarks'><span class='lbl'>Remarques</span>&nbsp;: ");
                                response.Write(doc.Remarks);
                            response.Write("</p>");
                        }
                    }
                }
                else
                    response.Write("Non documentée");

                response.Write("<div class='args'>");

                // usrArg is true when at least one parameter is visible to the caller. The table
                // is written when there is such a parameter or a return value; otherwise a single
                // sentence replaces it.
                bool usrArg = false;
                foreach (bool b in argsInternal)
                    usrArg |= !b;

                response.Write("<p><span class='lbl'>Arguments&nbsp;:</span></p>");
                if (usrArg || (methodToDoc.ReturnType != typeof(void)))
                {
                    response.Write("<table class='t-args'>");
                    response.Write("<tr>");
                        response.Write("<thead>");
                            response.Write("<th>Nom</th><th>Type</th><th>Description</th>");
                        response.Write("</thead>");
                    response.Write("</tr>");
                    for (int i = 0; i < argsInternal.Length; i++)
                    {
                        if (!argsInternal[i])
                        {
                            var arg = argsInfo[i];
                            // A visible parameter of type ReturnDataCoding named output is
                            // described with the fixed xml|json text instead of its attribute
                            // help.
                            if (arg.ParameterType == typeof(ReturnDataCoding) && arg.Name == "output")
                            {
                                // Paramètre output, malheureusement pas de documentation pour ce paramètre
                                response.Write("<tr>");
                                    response.Write("<th class='parameter-name'>output</th>");
                                    response.Write("<td class='parameter-type'>xml|json</td>");
                                    response.Write("<td class='parameter-txt'>");
                                        response.Write(" <span class='optionel'>(optionnel, par défaut: xml)<br/></span>");
                                        response.Write("<span class='param-doc'>Format de la réponse</span>");
                                    response.Write("</td>");
                                response.Write("</tr>");
                            }
                            else    
                            {
                                response.Write("<tr>");
                                    response.Write("<th class='parameter-name'>{0}", arg.Name);
                                    response.Write("</th>");
                                    response.Write("<td class='parameter-type'>");
                                    BuildDocTypeLink(response, methodToDoc, path, arg.ParameterType);
                                    response.Write("</td>");
                                    response.Write("<td class='parameter-txt'>");

                                    // This uses the same optional rule as the signature. A null
                                    // default shows as null, a default of the parameter's own type
                                    // shows its value, and DBNull, meaning no default, adds no
                                    // optional marker.
                                    if (arg.DefaultValue == null)
                                        response.Write(" <span class='optionel'>(optionnel, par défaut: null)<br/></span>");
                                    else if (arg.DefaultValue.GetType() == arg.ParameterType)
                                        response.Write(" <span class='optionel'>(optionnel, par défaut: {0})<br/></span>", arg.DefaultValue.ToString());

                                    var attrs3 = (arg.GetCustomAttributes(typeof(PHCAPIParamDocAttribute), true) as PHCAPIParamDocAttribute[]);
                                    if (attrs3 != null && attrs3.Length > 0)
                                    {
                                        foreach(PHCAPIParamDocAttribute doc in attrs3)
                                        {
                                            response.Write("<span class='param-doc'>");
                                            response.Write(doc.HelpTxt);
                                            response.Write("</span>");
                                        }
                                    }
                                    else
                                        response.Write("Non documenté");
                                    response.Write("</td>");
                                response.Write("</tr>");
                            }
                        }
                    }

                    // Paramètre Output si le type n'est pas en texte
                    if (methodToDoc.ReturnType != typeof(void))
                    {
                        // The output row is repeated here for serialized return values. The return
                        // row follows, filled with the ReturnValue text of each method doc
                        // attribute.
                        if (returnNeed2Translate)
                        {
                            response.Write("<tr>");
                            response.Write("<th class='parameter-name'>output</th>");
                            response.Write("<td class='parameter-type'>xml|json</td>");
                            response.Write("<td class='parameter-txt'>");
                            response.Write(" <span class='optionel'>(optionnel, par défaut: xml)<br/></span>");
                            response.Write("<span class='param-doc'>Format de la réponse</span>");
                            response.Write("</td>");
                            response.Write("</tr>");
                        }

                        response.Write("<tr class='t-return'>");
                        response.Write("<th>Retour</th>");
                        response.Write("<td class='return-type'>");
                        BuildDocTypeLink(response, methodToDoc, path, methodToDoc.ReturnType);
                        response.Write("</td>");
                        response.Write("<td class='return-doc'>");
                        if (attrs != null && attrs.Length > 0)
                        {
                            foreach (PHCAPIMethodDocAttribute doc in attrs)
                            {
                                if (doc.ReturnValue != null)
                                    response.Write(doc.ReturnValue);
                                else
                                    response.Write("Non documenté");
                            }
                        }
                        else
                            response.Write("Non documenté");
                        response.Write("</td>");
                        response.Write("</tr>");

                    }

                    response.Write("</table>");
                }
                else
                    response.Write("<p style='padding-left:1em;'>Cette méthode ne prend ni ne retourne aucun paramètre.</p>");

                response.Write("<p><span class='lbl'>Politique de sécurité et règles d'accès à l'API&nbsp;:</span></p>");
                // The attribute writes its own description of the access rules into the response.
                attrMethod.BuildDocumentation(response);

                response.Write("</div>");
            }

            response.Write("</div>");
            response.Write("</body>");
            response.Write("</html>");
        }

        #endregion

        /// <summary>
        /// Methods registered through __BuildResources, in the order they were found. The
        /// documentation index and the /core/api/ redirect read this list. It is a plain List, and
        /// entries are only ever appended.
        /// </summary>
        List<MethodInfo> _CollectedPlugsMethod = new List<MethodInfo>();

        /// <summary>
        /// One argument resolver per parameter type, set through SetPlugsArgsResolver. It is read
        /// when a call runs and when documentation is built.
        /// </summary>
        ConcurrentDictionary<Type, ResolvePlugsArgsCallback> _ResolvePlugsArgsCallbacks = new ConcurrentDictionary<Type, ResolvePlugsArgsCallback>();

        HttpResource CreateResourceFromMethod(HttpServer httpServer, string path, MethodInfo method, object apiInstance, PHCAPIAttribute attr = null)
        {
            // Builds one dynamic resource for one method bound to one shared instance. Work that
            // does not depend on the request, namely the attribute and the per-parameter
            // converters, is done once here and captured by the handler closure.
            Type typeToReflect = method.DeclaringType;

            // On récupère l'attribut indiquant que la fonction est une API
            if (attr == null)
            {
                // A method without PHCAPIAttribute, which can arrive through AddAPIFromMethod,
                // gets a newly built default attribute, so the handler below never sees a null
                // attr.
                attr = GetPHCAPIAttributeFromMethod(method);
                if ( attr == null )
                    attr = new PHCAPIAttribute(null, false, true);
            }

            // on récupère les arguments
            ParameterInfo[] methodArgsInfo = method.GetParameters();
            // methodArgsConverters runs parallel to methodArgsInfo. A null entry means the query
            // value is either a string passed as-is or text to deserialize from XML or JSON. For
            // example, an int parameter gets Int32Converter, while a plain class gets the base
            // converter, which cannot convert from string, so its entry is null.
            TypeConverter[] methodArgsConverters = new TypeConverter[methodArgsInfo.Length];
            for (int i = 0; i < methodArgsInfo.Length; i++)
            {
                // Optimisation sur les strings
                TypeConverter converter = null;
                if (methodArgsInfo[i].ParameterType != typeof(string))
                {
                    converter = TypeDescriptor.GetConverter(methodArgsInfo[i].ParameterType);
                    if (!converter.CanConvertFrom(typeof(string)))
                        converter = null; // Les objets dérivés de Enum peuvent avoir un convertisseur en String mais pas l'inverse !
                }
                methodArgsConverters[i] = converter;
            }

            // The resource path is path plus DeclaringType.Name, a dot and the method name. With
            // path /core/api/, class Orders and method List, the URL is /core/api/Orders.List.
            return new HttpDynamicResource( path + method.DeclaringType.Name + "." + method.Name, (lnk) =>
            {
                using (lnk.Request.Logs.Do("API {0}", method.DeclaringType.Name + "." + method.Name))
                {
                    using (OwnedTraitment usrTraitment = new OwnedTraitment(lnk.Request, null))
                    {
                        // When the main traitment refuses the registration, an error page is built
                        // and the method is not invoked. This return happens before the try block,
                        // so the finally that unregisters is not reached, and nothing was
                        // registered anyway.
                        if (!_ServerMainTraitment.Register(usrTraitment))
                        {
                            lnk.Request.Logs.Log(LogLevel.Error, "Erreur à l'exécution de l'API {0} : traitement {1} déjà existant !", lnk.Request.URI.AbsolutePath, usrTraitment.ToString());
                            lnk.BuildExceptionPage(new Exception(LoadPack.StringFormat("Traitement {0} déjà existant !", usrTraitment.ToString())));
                            return;
                        }

                        // Paramètres facultatifs pour le code de réponse XML ou JSON
                        ReturnDataCoding coding = ReturnDataCoding.XML;
                        // The format is chosen from the Accept header first and then overridden by
                        // the output query value. For example, Accept application/json with
                        // ?output=xml gives XML, and any other output value keeps the header's
                        // choice. Accept must equal application/json exactly, so a list such as
                        // application/json, text/plain keeps XML.
                        if (lnk.Request.Accept == "application/json")
                            coding = ReturnDataCoding.JSON;
                                
                        switch (lnk.Request.QueryData["output"])
                        {
                            case "xml":
                                coding = ReturnDataCoding.XML;
                                break;
                            case "json":
                                coding = ReturnDataCoding.JSON;
                                break;
                        }

                        // on prépare les arguments à appeler
                        bool[] argumentsNeedToBeDisposed = new bool[methodArgsInfo.Length];
                        // argumentsNeedToBeDisposed, argsCallBack and methodArgs run parallel to
                        // methodArgsInfo and are read by the finally block, which is why they are
                        // allocated before the try.
                        HttpComponentAPIManager.ResolvePlugsArgsArgs.CleanUpArgHandler[] argsCallBack = new HttpComponentAPIManager.ResolvePlugsArgsArgs.CleanUpArgHandler[methodArgsInfo.Length];
                        object[] methodArgs = new object[methodArgsInfo.Length];

                        try
                        {

                            // on met les CORS en dur pour le moment, difficile de charger quoi que ce soit d'autre...
                            // seule l'origine du service lui-même reçoit les identifiants, les autres sites ont l'accès anonyme (*)
                            if (lnk.Request.Origin != null && lnk.Request.Origin != "" && lnk.Request.Origin == lnk.Request.URI.GetLeftPart(UriPartial.Authority))
                            {
                                // A page served from the service's own scheme, host and port sends
                                // an Origin equal to GetLeftPart(UriPartial.Authority), so that
                                // origin is echoed back with credentials allowed. Any other
                                // Origin, or none, gets the wildcard.
                                lnk.AddMiscHeader("Access-Control-Allow-Origin: " + lnk.Request.Origin);
                                lnk.AddMiscHeader("Access-Control-Allow-Credentials: true");
                            }
                            else
                                lnk.AddMiscHeader("Access-Control-Allow-Origin: *");

                            // Premier argument 
                            int argIndex = 0;

                            // Si l'utilisateur demande la documentation
                            if (lnk.Request.QueryData["doc"] != null)
                            {
                                // In documentation mode, a parameter is marked internal when a
                                // resolver exists for its exact type. The method is not invoked,
                                // and the security policy is not checked to show the page.
                                bool[] argumentsInternal = new bool[methodArgsInfo.Length];
                                foreach (ParameterInfo parameter in methodArgsInfo)
                                {
                                    ResolvePlugsArgsCallback callBack;
                                    if (_ResolvePlugsArgsCallbacks.TryGetValue(parameter.ParameterType, out callBack))
                                        argumentsInternal[argIndex] = true;
                                    else
                                        argumentsInternal[argIndex] = false;

                                    ++argIndex;
                                }
                                BuildDoc(lnk, path, typeToReflect, method, attr, methodArgsInfo, argumentsInternal);
                            }
                            else
                            {
                                // SecurityPolicy
                                if ((attr._SecurityPolicy != null) && (!attr._SecurityPolicy.Check(new PHCAPISecurityEnvironment(usrTraitment, this, lnk))))
                                {
                                    // When the security policy refuses the call and there is no
                                    // session, a plain HTTP request that is not a loopback link is
                                    // redirected to SSL, and anything else gets 401 thrown. With a
                                    // session, 403 is thrown. The HttpErrorException reaches the
                                    // catch below, which sets the status code from it.
                                    if (lnk.Request.Session == null)
                                    {
                                        if ((!lnk.Request.IsSSL) && (lnk.Request.LinkType != LinkType.Loop) && (lnk.Request.LinkType != LinkType.LoopSSL))
                                            lnk.DoSSLRedirect();
                                        else
                                            throw new HttpErrorException(HttpStatusCode.Unauthorized);
                                    }
                                    else
                                        throw new HttpErrorException(HttpStatusCode.Forbidden);
                                }
                                else
                                {
                                    // on charge chaque paramètre de la fonction
                                    foreach (ParameterInfo parameter in methodArgsInfo)
                                    {
                                        // Recherche d'un résolver
                                        ResolvePlugsArgsCallback callBack = null;
                                        // Primitive parameters such as int or bool are read from
                                        // the query string even when a resolver is registered for
                                        // their type. Resolver-filled values are marked as not to
                                        // be disposed, so their cleanup is left to the callback
                                        // the resolver may set through DisposeAfterUse.
                                        if (!parameter.ParameterType.IsPrimitive && _ResolvePlugsArgsCallbacks.TryGetValue(parameter.ParameterType, out callBack))
                                        {
                                            // The resolver receives the response, this call's
                                            // traitment and the parameter info. Whatever it
                                            // returns, null included, is passed to the method
                                            // as-is.
                                            ResolvePlugsArgsArgs args = new ResolvePlugsArgsArgs(lnk, usrTraitment, parameter);
                                            methodArgs[argIndex] = callBack(args);
                                            argumentsNeedToBeDisposed[argIndex] = false;
                                            argsCallBack[argIndex] = args.CleanUpCallback;
                                        }
                                        else
                                        {
                                            // Values built from the query string belong to this
                                            // call, so the finally block disposes them if they
                                            // implement IDisposable.
                                            argumentsNeedToBeDisposed[argIndex] = true;
                                            // Query values are matched by the C# parameter name,
                                            // and a string parameter takes the raw value.
                                            string argValue = lnk.Request.QueryData[parameter.Name];
                                            if (argValue != null)
                                            {
                                                if (parameter.ParameterType == typeof(string))
                                                    methodArgs[argIndex] = argValue;
                                                else
                                                {
                                                    try
                                                    {
                                                        // The converter was chosen once when the resource
                                                        // was built. For example, an int parameter with
                                                        // ?count=12 converts through Int32Converter to 12,
                                                        // while ?count=abc fails and is reported through the
                                                        // rewrap below.
                                                        TypeConverter converter = methodArgsConverters[argIndex];
                                                        if (converter != null)   // Si le type est string on ne prend pas la peine d'utiliser le désérialiseur XML
                                                            methodArgs[argIndex] = converter.ConvertFromString(argValue);
                                                        else
                                                        {
                                                            // Complex values are read as XML when the text
                                                            // starts with the XML declaration, and otherwise as
                                                            // JSON with JavaScriptSerializer into the
                                                            // parameter's declared type.
                                                            if( argValue.StartsWith("<?xml"))
                                                                using (StringReader stringReader = new StringReader(argValue))
                                                                    methodArgs[argIndex] = new XmlSerializer(parameter.ParameterType).Deserialize(stringReader);
                                                            else
                                                                methodArgs[argIndex] = new JavaScriptSerializer().Deserialize(argValue, parameter.ParameterType);
                                                        }
                                                    }
                                                    catch(Exception e)
                                                    {
                                                        // Any conversion failure is rewrapped with the
                                                        // value, the parameter name and the expected type,
                                                        // and the catch block below sends it to the client.
                                                        throw new LException(e, "{0} n'est pas une valeur correcte pour le paramètre {1}, le type attendu est {2}", argValue, parameter.Name, parameter.ParameterType.Name);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // When the query has no value, the default is used
                                                // if it is null or if its type matches the parameter
                                                // type, looking through Nullable. For int? n = 3,
                                                // the default is a boxed Int32 and the underlying
                                                // type is Int32, so 3 is used. For a parameter with
                                                // no default, DefaultValue is DBNull.Value and the
                                                // call fails with a missing-parameter message.
                                                if (parameter.DefaultValue == null || parameter.DefaultValue.GetType() == (Nullable.GetUnderlyingType(parameter.ParameterType) ?? parameter.ParameterType))
                                                    methodArgs[argIndex] = parameter.DefaultValue;
                                                else
                                                    throw new LException( "paramètre '{0}' manquant", parameter.Name);
                                            }
                                        }
                                        ++argIndex;
                                    }

                                    // Buffering is turned on only when the attribute asks for it.
                                    // On error, the catch block discards the buffer before
                                    // writing.
                                    if (attr._Buffered)
                                        lnk.BufferedResponse(1);

                                    // on exécute la fonction, la réponse doit désormais être favorablement envoyée au client !
                                    if (method.ReturnType != typeof(void))
                                    {
                                        object response = null;
                                        // Exceptions thrown inside the API method arrive wrapped
                                        // in TargetInvocationException, which the catch block
                                        // unwraps.
                                        response = method.Invoke(apiInstance, methodArgs);

                                        if (response != null)
                                        {
                                            // The converter is taken from the returned object.
                                            // Values whose converter can parse strings, such as
                                            // strings, numbers, booleans or enums, are written as
                                            // ConvertToString text, and no content type is set
                                            // here. Other objects are serialized as XML or JSON
                                            // according to coding.
                                            TypeConverter converter = TypeDescriptor.GetConverter(response);
                                            if (converter == null || !converter.CanConvertFrom(typeof(string)))
                                            {
                                                if (coding == ReturnDataCoding.XML)
                                                {
                                                    lnk.ContentType = "text/xml; charset=utf8";
                                                    new XmlSerializer(response.GetType()).Serialize(lnk, response);
                                                }
                                                else if(coding == ReturnDataCoding.JSON)
                                                {
                                                    lnk.ContentType = "application/json; charset=utf8";

                                                    // Config MS JS
                                                    if (attr._UseMSJSONCompat)
                                                    {
                                                        JavaScriptSerializer serializer = new JavaScriptSerializer();
                                                        // 104857600 is 100 × 1024 × 1024. Output longer than
                                                        // this makes Serialize throw, and the catch block
                                                        // reports that error.
                                                        serializer.MaxJsonLength = 104857600; // 100 MO
                                                        lnk.Write(serializer.Serialize(response));
                                                    }
                                                    else
                                                    {
                                                        JsonSerializer serializer = new JsonSerializer();

                                                        // The serializer writes straight to the response's
                                                        // text writer, with ISO 8601 dates and with
                                                        // properties that hold default values included.
                                                        serializer.DateFormatHandling = Newtonsoft.Json.DateFormatHandling.IsoDateFormat;
                                                        serializer.DefaultValueHandling = Newtonsoft.Json.DefaultValueHandling.Include;
                                                        serializer.Serialize(lnk.TextWriter, response);
                                                    }
                                                }
                                            }
                                            else
                                                lnk.Write(converter.ConvertToString(response));
                                        }
                                        else
                                        {
                                            // A null return becomes the JSON literal null in JSON
                                            // mode. In XML mode it becomes an empty body, and no
                                            // content type is set.
                                            if (coding == ReturnDataCoding.JSON)
                                            {
                                                lnk.ContentType = "application/json; charset=utf8";
                                                lnk.Write("null");
                                            }
                                            else
                                                lnk.Write("");
                                        }
                                    }
                                    else
                                    {
                                        // A void method gets no body written here; any output has
                                        // to come from the method itself, for example through a
                                        // resolved HttpResponse parameter.
                                        method.Invoke(apiInstance, methodArgs);
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Only the outer TargetInvocationException is removed, so the error
                            // body is built from the API's own exception.
                            if (e is TargetInvocationException && e.InnerException != null)
                                e = e.InnerException;

                            // Anything already buffered for the success path is dropped, so the
                            // error document is not appended to partial output.
                            lnk.DiscardBuffer();

                            // The innermost exception decides logging and status. An
                            // HttpErrorException there gives its ErrorCode, a
                            // FileNotFoundException gives 404, and anything else gives 500. An
                            // HttpErrorException flagged APIError is an expected API answer and is
                            // not logged as an error.
                            Exception lastEx = e;
                            while (lastEx.InnerException != null)
                                lastEx = lastEx.InnerException;

                            HttpErrorException httpEx = lastEx as HttpErrorException;
                            if (!(httpEx != null && httpEx.APIError)) // si c'est une erreurm API, on s'en fout ce n'est pas une exception
                                lnk.Request.Logs.Log(logger.LogLevel.Error, "Erreur à l'exécution de l'API {0}", e, lnk.Request.URI.AbsolutePath);

                            // The status can only change while headers are unsent, but the error
                            // body is written in either case.
                            if (!lnk.HeaderSent)
                            {
                                if (httpEx != null)
                                    lnk.ResponseCode = httpEx.ErrorCode;
                                else if (lastEx is FileNotFoundException)
                                    lnk.ResponseCode = HttpStatusCode.NotFound;
                                else
                                    lnk.ResponseCode = HttpStatusCode.InternalServerError;
                            }
                            // The error body uses the format the call would have used on success:
                            // a PHCAPIError built from the unwrapped exception, as XML or as JSON.
                            if (coding == ReturnDataCoding.XML)
                            {
                                if (!lnk.HeaderSent)
                                    lnk.ContentType = "text/xml; charset=utf8";
                                new XmlSerializer(typeof(PHCAPIError)).Serialize(lnk, new PHCAPIError(e));
                            }
                            else if (coding == ReturnDataCoding.JSON)
                            {
                                if (!lnk.HeaderSent)
                                    lnk.ContentType = "application/json; charset=utf8";

                                lnk.Write(new JavaScriptSerializer().Serialize(new PHCAPIError(e)));
                            }
                        }
                        finally
                        {
                            // Cleanup runs in documentation mode, on success and on failure.
                            // Query-built arguments that implement IDisposable are disposed, then
                            // any resolver cleanup callback is called. Slots left empty by an
                            // early failure have a false flag and a null callback, so they are
                            // skipped.
                            int parameterCount = 0;
                            foreach (object arg in methodArgs)
                            {
                                if (argumentsNeedToBeDisposed[parameterCount])
                                {
                                    IDisposable mustBeCleaned = (arg as IDisposable);
                                    if (mustBeCleaned != null)
                                        mustBeCleaned.Dispose();
                                }
                                if (argsCallBack[parameterCount] != null)
                                    argsCallBack[parameterCount]();

                                ++parameterCount;
                            }

                            // The traitment registered at the start of the call is released last,
                            // after every argument has been cleaned up.
                            _ServerMainTraitment.Unregister(usrTraitment);
                        }
                    }
                }
            } );
        }

        /// <summary>
        /// Recherche l'attribut PHC sur une fonction d'une classe
        /// </summary>
        private PHCAPIAttribute GetPHCAPIAttributeFromMethod(MethodInfo method)
        {
            // Inherited attributes are ignored because inherit is false, so an override must carry
            // PHCAPIAttribute itself. When several attributes are present, the first one in the
            // returned array is used.
            object[] phcAttrs = method.GetCustomAttributes(typeof(PHCAPIAttribute), false);
            if (phcAttrs != null && phcAttrs.Length > 0)
            {
                foreach (PHCAPIAttribute attribute in phcAttrs)
                    return attribute;                  // Le premier attribut trouvé est retourné
            }

            return null;
        }

        /// <summary>
        /// Construit toutes les ressources pour un type et les retourne
        /// </summary>
        private HttpResource[] __BuildResources(HttpServer httpServer, string path, List<MethodInfo> methodsHandled, Type typeToReflect)
        {
            // One instance is resolved per API class at registration time and bound to every
            // resource built from that class, so all its methods and all requests share it.
            var apiClassInstance = GetAPIInstance(httpServer, typeToReflect);

            List<HttpResource> addedResource = new List<HttpResource>();
            // GetMethods returns public instance and static methods, inherited ones included. Only
            // methods that carry PHCAPIAttribute themselves become resources, and each one is
            // recorded in methodsHandled for the documentation index.
            foreach (MethodInfo method in typeToReflect.GetMethods())
            {
                PHCAPIAttribute attrMethod = GetPHCAPIAttributeFromMethod(method);
                if (attrMethod != null)
                {
                    addedResource.Add(CreateResourceFromMethod(httpServer, path, method, apiClassInstance, attrMethod));
                    methodsHandled.Add(method);
                }
            }

            // The resources are returned instead of added here, and both callers pass each one to
            // AddResource.
            return addedResource.ToArray();
        }
    }
}
