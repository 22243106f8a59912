/*
 * Validates a client before saving and returns numeric error codes; an empty list means no check
 * failed. Besides checking, it can rewrite phone fields: numbers in the wrong field are moved
 * between tel1 and tel2 according to the country's patterns. When ForceInsertionPhone is set,
 * invalid numbers are marked with a "?!" prefix and logged instead of reported. NewClass builds
 * the familleclient table tree the rest of the class works on and binds the _FamilleClient and
 * _Membre fields.
 */
namespace torbeZo
{
    using System;
    using System.Collections.Generic;
    using LoadResources;
    using RepCommon;
    using RepGestionBase;
    using RepMetier;

    public partial class MetierClient : CMetier
    {
        [ErreurAttribut(@"1 : Le nom n'est pas définie
                         2 : Date 1 incohérente
                         3 : Date 2 incohérente
                         4 : Date 3 incohérente
                         5 : l'email n'est pas correct
                         6 : le type de carte n'est pas défini
                         7 : [impossible] La famille client n'est pas définie
                         8 : La date de compte n'est pas renseigné
                         10 : le pays n'est pas défini
                         11 : Le magasin n'est pas défini
                         12 : le code barre n'est pas correct
                         13 : Le téléphone portable n'est pas correct
                         14 : Le téléphone fixe n'est pas correct
                         15 : Le téléphone sur l'adresse n'est pas correct
                         16 : Le fax n'est pas correct
                         17 : Le code NAF est obligatoire pour les personnes morales (obsolète)
                         18 : Le SIRET est obligatoire pour les personnes morales (obsolète)
                         19 : Le Numéro TVA Intracommunautaire est obligatoire pour les personnes morales
                         20 : La raison socicale n'est pas saisie
                         21 : l'adresse est obligatoire pour les personnes morales
                         22 : Le code postal ou la ville sont obligatoires pour les personnes morales")]
        public override List<int> ListCheckData(ContexteMetier ContexteMetier)
        {
            // Every check runs, so the list may hold several codes, in the order of the tests
            // below rather than sorted.
            List<int> ret = new List<int>();

            if (_Membre["nom"] == null || ((string)_Membre["nom"]) == "")
            {
                ret.Add(1);
            }

            // Each date part is checked only when nonzero: a year below MinYear (1850), a month
            // above 12 or a day above 31 gives the code. So 0/13/1990 fails on the month while
            // 0/0/0 passes, and day and month are not checked against each other.
            if ((GetMembreAA1() < MinYear && GetMembreAA1() != 0) || (GetMembreMM1() > MaxMonth && GetMembreMM1() != 0) || (GetMembreJJ1() > MaxDay && GetMembreJJ1() != 0))
            {
                ret.Add(2);
            }

            if ((GetMembreAA2() < MinYear && GetMembreAA2() != 0) || (GetMembreMM2() > MaxMonth && GetMembreMM2() != 0) || (GetMembreJJ2() > MaxDay && GetMembreJJ2() != 0))
            {
                ret.Add(3);
            }

            if ((GetMembreAA3() < MinYear && GetMembreAA3() != 0) || (GetMembreMM3() > MaxMonth && GetMembreMM3() != 0) || (GetMembreJJ3() > MaxDay && GetMembreJJ3() != 0))
            {
                ret.Add(4);
            }

            // An empty mail is accepted; only a non-empty one is checked by FormatString.IsMail.
            if (GetMembreMail() != "" && !TemplateObjet.API.FormatString.IsMail(GetMembreMail()))
            {
                ret.Add(5);
            }

            // Contrôle format téléphone selon RG du pays sélectionné
            if (_FamilleClient.GetTable("adresses")["no_pays"] == null)
            {
                // Without a country, the phone checks and the card-type test for code 6 are
                // skipped, since both sit in the else branch.
                ret.Add(10);
            }
            else
            {
                // Loads the country whose regular expressions define valid mobile, fixed, address
                // phone and fax numbers.
                ralrifen_Systeme.MetierPays metierPays = ralrifen_Systeme.MetierPays.LoadFromPays(ContexteMetier, ((long)_FamilleClient.GetTable("adresses")["no_pays"]).ToString());

                // Un numéro saisi dans le mauvais champ (portable / fixe)
                // est déplacé dans le champ correspondant à son format.
                string Tel_ = GetMembreTel1();
                string Tel2_ = GetMembreTel2();

                // A tel1 value that matches only the tel2 pattern is moved to tel2, unless tel2
                // already holds a valid tel2 number; tel2's value goes to tel1. The next test does
                // the reverse for tel1.
                if (Tel_ != "" && TemplateObjet.API.FormatString.IsPhone(Tel_, metierPays.GetPaysRegexTel2()) && !TemplateObjet.API.FormatString.IsPhone(Tel_, metierPays.GetPaysRegexTel1()) && (Tel2_ == "" || !TemplateObjet.API.FormatString.IsPhone(Tel2_, metierPays.GetPaysRegexTel2())))
                {
                    // Tel_ and Tel2_ keep the values read before any change, so the second test
                    // below still looks at the original tel2.
                    SetMembreTel2(Tel_);
                    SetMembreTel1(Tel2_);
                }

                // Here tel2 is copied into tel1 and also keeps its own value.
                if (Tel2_ != "" && TemplateObjet.API.FormatString.IsPhone(Tel2_, metierPays.GetPaysRegexTel1()) && !TemplateObjet.API.FormatString.IsPhone(Tel2_, metierPays.GetPaysRegexTel2()))
                {
                    SetMembreTel1(Tel2_);
                }

                // ForceInsertionPhone is true by default. Invalid numbers are then logged and
                // prefixed with "?!", so "12" becomes "?!12", and no code 13 to 16 is returned for
                // them.
                if (ForceInsertionPhone)
                {
                    int InsertionPhone = 0;
                    if (!TemplateObjet.API.FormatString.IsPhone(GetMembreTel1(), metierPays.GetPaysRegexTel1()))
                    {
#pragma warning disable 618                        
                        ContexteMetier.Logs.Warning(LoadPack.StringFormat(@"Le téléphone portable n'est pas correct {0}"), GetMembreTel1());
#pragma warning restore 618
                        SetMembreTel1("?!" + GetMembreTel1());
                        InsertionPhone++;
                    }

                    if (!TemplateObjet.API.FormatString.IsPhone(GetMembreTel2(), metierPays.GetPaysRegexTel2()))
                    {
#pragma warning disable 618                        
                        ContexteMetier.Logs.Warning(LoadPack.StringFormat(@"Le téléphone fixe n'est pas correct {0}"), GetMembreTel2());
#pragma warning restore 618
                        SetMembreTel2("?!" + GetMembreTel2());
                        InsertionPhone++;
                    }

                    if (!TemplateObjet.API.FormatString.IsPhone(GetAdressesTel1(), metierPays.GetPaysRegexATel1()))
                    {
#pragma warning disable 618
                        ContexteMetier.Logs.Warning(LoadPack.StringFormat(@"Le téléphone de l'adresse n'est pas correct {0}"), GetAdressesTel1());
#pragma warning restore 618
                        SetAdressesTel1("?!" + GetAdressesTel1());
                        InsertionPhone++;
                    }

                    if (!TemplateObjet.API.FormatString.IsPhone(GetAdressesFax(), metierPays.GetPaysRegexAFax()))
                    {
#pragma warning disable 618
                        ContexteMetier.Logs.Warning(LoadPack.StringFormat(@"Le Fax l'adresse n'est pas correct {0}"), GetAdressesFax());
#pragma warning restore 618 
                        SetAdressesFax("?!" + GetAdressesFax());
                        InsertionPhone++;
                    }

                    if (InsertionPhone > 0)
                    {
                        // When anything was marked, the whole client is logged once as its
                        // ToString line.
                        ContexteMetier.Logs.Warning(this.ToString());
                    }
                }
                else
                {
                    // Codes 13 to 16 each test one field against its own country pattern; an empty
                    // field is passed to IsPhone like any other value.
                    if (!TemplateObjet.API.FormatString.IsPhone(GetMembreTel1(), metierPays.GetPaysRegexTel1()))
                    {
                        ret.Add(13);
                    }

                    if (!TemplateObjet.API.FormatString.IsPhone(GetMembreTel2(), metierPays.GetPaysRegexTel2()))
                    {
                        ret.Add(14);
                    }

                    if (!TemplateObjet.API.FormatString.IsPhone(GetAdressesTel1(), metierPays.GetPaysRegexATel1()))
                    {
                        ret.Add(15);
                    }

                    if (!TemplateObjet.API.FormatString.IsPhone(GetAdressesFax(), metierPays.GetPaysRegexAFax()))
                    {
                        ret.Add(16);
                    }
                }


                // Code 6 applies only while _Membre.IsPrimaryKey is false and neither a card type
                // nor a loaded card exists. This is the case where the save handler needs
                // no_type_carte to create a card.
                if (_Membre.IsPrimaryKey == false && _Membre["no_type_carte"] == null && _ListMetierCarteClient.Count == 0)
                {
                    ret.Add(6);
                }
            }

            if (_FamilleClient["no_magasin"] == null)
            {
                ret.Add(11);
            }

            if (_Membre.IsPrimaryKey == false)
            {
                // A non-empty code_barre must be all digits and pass the EAN-13 check-digit test;
                // both failures give code 12.
                string CodeBarre = (string)_FamilleClient["code_barre"];
                if (CodeBarre != "" && CodeBarre != null)
                {
                    if (TemplateObjet.API.Ean13.Numeric(CodeBarre))
                    {
                        if (TemplateObjet.API.Ean13.VerificationKey(CodeBarre) == false)
                        {
                            ret.Add(12);
                        }
                    }
                    else
                    {
                        ret.Add(12);
                    }

                }
            }

            // pour les societés
            if (GetFamilleClientTypeClient() == TypeClient.Entreprise || (GetMembreRaisonSocial() != null && GetMembreRaisonSocial().Trim() != ""))
            {
                if (GetAdressesAdresse1() == "")
                {
                    ret.Add(21);
                }

                if (GetAdressesCodePostal() == "" || GetAdressesVille() == "")
                {
                    ret.Add(22);
                }

                if (GetMembreTVAIntra() == "")
                {
                    ret.Add(19);
                }

                if ((GetMembreRaisonSocial() == "" || GetMembreRaisonSocial() == null))
                {
                    ret.Add(20);
                }
            }

            // le compte départ est en decimal(10,2)
            if ((_Membre["comptedepart"] != null) && ((decimal)_Membre["comptedepart"] != 0m) && _Membre["datecomptedepart"] == null)
            {
                ret.Add(8);
            }

            return ret;
        }

        protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
        {
            // The tree is created in write mode; UI insert mode is chosen when the numbered
            // constructor set IsTypeInsWriteUI, and AddLecture otherwise.
            _FamilleClient = new TClassTable(Parent, new Ref_FamilleCLient(TypeRW.Ecriture, IsTypeInsWriteUI ? TypeInsWrite.UI : (TypeInsWrite.AddLecture)), ContexteCMetier);
            // The membre child row is created by Ref_FamilleCLient's construction handler. Both
            // fields must be set here before any accessor runs, since every getter and setter goes
            // through them.
            _Membre = _FamilleClient.GetTable("membre");

            return new TClassTable[] { _FamilleClient };
        }
    }
}
