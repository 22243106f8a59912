using WebServiceCore.SecurityPolicy.Model;
using IOLicence;
using System;
using System.IO;
using System.Linq;
using System.Text;
using RepGestionBase.Member;
using EmbeddedHttpServer;

namespace WebServiceCore.SecurityPolicy.Parser
{
    /// <summary>
    /// Turns a text such as "id &amp; (admin | droit:X)" into a tree of PolicyAND and PolicyOR
    /// nodes around Grant leaves.
    /// </summary>
    public class Parser
    {
        public Parser()
        {
        }

        /// <summary>
        /// Résoud un seul mot clé
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        private PolicySecurity ResolveKeyWord(StringBuilder keyword)
        {
            string kw = keyword.ToString();
            string klw = kw.ToLower();
            // Clearing the shared buffer here lets the caller start the next keyword without doing
            // it itself.
            keyword.Clear();

            switch (klw)
            {
                case "id": //interdit d'etre déconnecté
                    return new GrantOnInterfaceDialogue();

                case "repservice": //interdit de ne pas passer par un service
                    return new GrantOnRepService();

                case "admin": //interdit de ne pas pas être admin
                    return new GrantOnAdmin();

                default:
                    // The part after the colon keeps its original case for Enum.Parse, which is
                    // case sensitive; an unknown name throws.
                    if (klw.StartsWith("droit:") || klw.StartsWith("right:")) //interdit de ne pas avoir un droit
                        return new GrantOnRight((CSTRights)System.Enum.Parse(typeof(CSTRights), kw.Substring(kw.IndexOf(':') + 1)));

                    if (klw.StartsWith("licence:") || klw.StartsWith("option:")) //interdit de ne pas pas avoir une option de licence
                        return new GrantOnLicenceOption((IOLicenceOptions)Enum.Parse(typeof(IOLicenceOptions), kw.Substring(kw.IndexOf(':') + 1)));

                    if (klw.StartsWith("specifique:")) //interdit de ne pas pas avoir un spécifique de licence
                        return new GrantOnLicenceSpecific(kw.Substring(kw.IndexOf(':') + 1));

                    if (klw.StartsWith("lien:")) //interdit de ne pas passer par un lien particulier
                        return new GrantOnLinkType((LinkType)Enum.Parse(typeof(LinkType), kw.Substring(kw.IndexOf(':') + 1)));
                    break;
            }

            throw new Exception(string.Format("mot clé {0} non reconnu", kw));
        }

        /// <summary>
        /// Aggrege deux policies selon une opération
        ///  0 - new remplace current
        ///  1 - new est ajouté à la stack 
        ///  2 - new est ajouté à la stack suivant une logique OR 
        /// </summary>
        /// <param name="currentSecurity"></param>
        /// <param name="newSecurity"></param>
        /// <param name="operation"></param>
        /// <returns></returns>
        private PolicySecurity AggrSecurity(PolicySecurity currentSecurity, PolicySecurity newSecurity, int operation)
        {
            // A missing operand leaves the current policy unchanged, and an empty current policy
            // takes the new one as it is.
            if (newSecurity == null)
                return currentSecurity;

            if (currentSecurity == null)
                return newSecurity;

            if (operation == 1) //and
            {
                PolicyAND and = currentSecurity as PolicyAND;
                // Consecutive operands with the same operator flatten into one node: "a&b&c" gives
                // one PolicyAND with three children.
                if (and != null) and.Add(newSecurity);
                else return new PolicyAND(currentSecurity, newSecurity);
            }

            if (operation == 2) //or
            {
                PolicyOR or = currentSecurity as PolicyOR;
                if (or != null) or.Add(newSecurity);
                else return new PolicyOR(currentSecurity, newSecurity);
            }

            // Operation 0 (no pending operator) keeps the current policy and discards the new one.
            return currentSecurity;
        }

        /// <summary>
        /// Parse un bloc de spécification de policy, le bloc est délimité par un couple de parenthèses
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private PolicySecurity Parse(StringReader reader)
        {
            PolicySecurity security = null;
            int lastOperation = 0; //0:null, 1:and, 2:or
            StringBuilder keyword = new StringBuilder();
            char[] c = new char[1];
            bool closebracket_found = false;

            // Reads one character at a time until the matching ')' or the end of the text; a
            // nested '(' recurses and consumes up to its own ')'.
            while (!closebracket_found && reader.Read(c, 0, 1) > 0)
            {
                switch (c[0])
                {
                    case '(':
                        if (keyword.Length > 0 || (security != null && lastOperation == 0))
                            throw new Exception("il manque l'opérateur avant le bloc (");
                        // A block right after another operand with no operator in between is
                        // rejected, since operation 0 would keep the current policy.
                        security = AggrSecurity(security, Parse(reader), lastOperation);
                        lastOperation = 0;
                        break;
                    case ')':
                        closebracket_found = true;
                        break;
                    case '&':
                    case '|':
                        if (security == null && keyword.Length == 0)
                            throw new Exception("il manque une opérande pour l'opération");
                        // The keyword buffered before the operator is joined with the previous
                        // operator, not this one; operators have no precedence, so "a|b&c" groups
                        // left to right as (a|b)&c.
                        if (lastOperation > 0)
                            security = AggrSecurity(security, ResolveKeyWord(keyword), lastOperation);
                        else if (keyword.Length > 0 && security == null)
                            security = ResolveKeyWord(keyword);
                        else if (keyword.Length > 0)
                            throw new Exception("il manque l'opération");
                        lastOperation = c[0] == '&' ? 1 : 2;
                        break;
                    default:
                        keyword.Append(c[0]);
                        break;
                }
            }

            //on a un mot clé qui traîne
            if (keyword.Length > 0)
            {
                if (lastOperation > 0)
                    security = AggrSecurity(security, ResolveKeyWord(keyword), lastOperation);
                else if (keyword.Length > 0 && security == null)
                    security = ResolveKeyWord(keyword);
                else
                    throw new Exception("il manque l'opération");
            }

            return security;
        }

        /// <summary>
        /// Parse la totalité du contenu d'un textereader
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public PolicySecurity Parse(string txtToParse)
        {
            // An empty or null text yields no policy at all, rather than one that denies.
            if (txtToParse == null || txtToParse == "")
                return null;
            // Only lower- or upper-case "and"/"or" surrounded by single spaces become operators;
            // all remaining spaces are then removed, so keywords cannot contain spaces.
            txtToParse = txtToParse.Replace(" or ", "|").Replace(" OR ", "|")
                                .Replace(" and ", "&").Replace(" AND ", "&")
                                .Replace(" ", "");

            StringReader reader = new StringReader(txtToParse);
            return Parse(reader);
        }
    }
}
