/*
 * Turns rows of a barcode query into entry documents: each row is deduplicated and validated, its
 * code record is queued for update, and its quantity either goes to a separate reception handler
 * or becomes a priced detail on a line of the current document. TraiterLigne keeps state in etat
 * across calls: the row and code sets already seen, one document per supplier, the current
 * document and its lines, and the previous row's model criterion. Each time that criterion
 * changes, the pending document is saved and a new line is started. DescriptionCode builds the
 * arguments for the warning messages.
 */
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;
using System;
using System.Linq;
using System.Text;
using TemplateObjet;
using TemplateObjet.API;
using LoadResources;
using RepCommon;

namespace norteRo.Metier.Mouvement
{
    public partial class MetierEntrer : RepMetier.CMetier, IOptionOArondi
    {
        /// <summary>
        /// Flag values that can be combined, so Cde | Reception gives 3 and Aucun (0) means neither
        /// bit is set.
        /// </summary>
        [Flags]
        private enum TypeEntrer
        {
            Aucun = 0,
            Cde = 1,
            Reception = 2
        }

        public enum CloneType
        {
            Annule,
            CollectionMagasin,
            Brouillon
        };

        private sealed partial class TraitementLigne
        {
            /// <summary>
            /// Returns the four arguments for the {0} to {3} placeholders of the warnings: the
            /// trimmed code, the model in upper case, the four level columns combined by
            /// FormatString.SansChaineVide, and the size column named by colonneTaille in upper
            /// case.
            /// </summary>
            private static object[] DescriptionCode(SQLReaderResult data, string colonneTaille)
            {
                var reader = data.DataReader;
                return new object[]
                {
                    reader.GetString(reader.GetOrdinal("c_code")).Trim(),
                    reader.GetString(reader.GetOrdinal("code_modele")).ToUpper(),
                    FormatString.SansChaineVide(new string[]
                    {
                        reader.GetString(reader.GetOrdinal("niv1")),
                        reader.GetString(reader.GetOrdinal("niv2")),
                        reader.GetString(reader.GetOrdinal("niv3")),
                        reader.GetString(reader.GetOrdinal("niv4"))
                    }),
                    reader.GetString(reader.GetOrdinal(colonneTaille)).ToUpper()
                };
            }

            /// <summary>
            /// Handles one reader row and returns early, after logging a warning, whenever a
            /// required value is missing. Later rows depend on the etat fields that this call
            /// updates.
            /// </summary>
            internal void TraiterLigne(SQLReaderResult data)
            {
                var reader = data.DataReader;

                // Column 0 identifies the row, and hcode makes a repeated row a no-op, so
                // quantities are never counted twice.
                long noLigne = reader.GetInt64(0);
                if (hcode.Contains(noLigne))
                    return;
                hcode.Add(noLigne);

                string codeBarre = reader.GetString(reader.GetOrdinal("t_code"));
                if (codeBarre == null)
                {
                    etat.journal.ulog.Warning(LoadPack.StringFormat("Impossible de définir le code barres"));
                    return;
                }

                long? noCritmod = null;
                if (!reader.IsDBNull(reader.GetOrdinal("cc_no_critmod")))
                    noCritmod = reader.GetInt64(reader.GetOrdinal("cc_no_critmod"));

                if (!noCritmod.HasValue)
                {
                    etat.journal.ulog.Warning(LoadPack.StringFormat("Le code barre : {0} est inconnu", codeBarre.Trim()));
                    return;
                }

                // A cpt above 1 means the code matches more than one entry, which is logged and
                // not processed.
                if (reader.GetInt32(reader.GetOrdinal("cpt")) > 1)
                {
                    etat.journal.ulog.Warning(LoadPack.StringFormat("Code {0} de type doublon du modèle {1} {2} {3} n'est pas supporté par le programme de mise à jour", DescriptionCode(data, "taille")));
                    return;
                }

                int qteD = reader.GetInt32(reader.GetOrdinal("t_qte_d"));
                // With ForceMaj, qte_m counts as 0, so the whole qteD is applied instead of only
                // the part not yet recorded.
                int qteM = etat.journal.parametres.ForceMaj ? 0 : reader.GetInt32(reader.GetOrdinal("t_qte_m"));
                long noCode = reader.GetInt64(reader.GetOrdinal("t_no_code"));

                // diccode makes the code update be queued only once per noCode, even when several
                // rows share it. For movement types, qte_m is set to qteD so the next run sees
                // this quantity as already applied.
                if (!etat.diccode.Contains(noCode))
                {
                    switch (etat.journal.parametres.Type)
                    {
                        case "reccde":
                        case "rec":
                        case "mvt":
                            etat.ins.Add(new InsUpdateMagic(etat.journal.parametres.fileblock + "code", new Field[] { new Field("maj", 2), new Field("qte_m", qteD) }, noCode));
                            break;
                        case "prix":
                            etat.ins.Add(new InsUpdateMagic(etat.journal.parametres.fileblock + "code", new Field[] { new Field("maj", 2) }, noCode));
                            break;
                    }
                    etat.diccode.Add(noCode);
                }

                // When a reception handler is attached, the raw difference qteD - qteM goes to it,
                // and no document, supplier or price work is done here.
                if (etat.journal.metierreccde != null)
                {
                    long noLibTaille = reader.GetInt64(reader.GetOrdinal("cc_no_libtaille"));
                    etat.journal.metierreccde.Add(noCritmod.Value, noLibTaille, qteD - qteM, null, null, null, null, null);
                    return;
                }

                // The document built so far is saved before a supplier switch can replace
                // etat.metierentrer, so the document that receives the save is the one the
                // previous criterion filled.
                if (noCritmod != etat.old_no_critmod && etat.old_no_critmod.HasValue)
                    etat.metierentrer.Sauvegarde((ContexteMetier)etat.journal.parametres.ContexteMetier, true);

                // Unless bEt is set, the supplier comes from the brand mapping in the parameters,
                // or else from the row's lfm_no_fournisseur. Each supplier gets one document,
                // created on first use and reused afterwards.
                if (!etat.bEt)
                {
                    long noFournisseur;
                    string marque = reader.GetString(reader.GetOrdinal("marq_no_marque"));
                    if (marque == null)
                    {
                        etat.journal.ulog.Warning(LoadPack.StringFormat("Impossible de définir la marque du code {0} du modèle {1} {2} {3}", DescriptionCode(data, "taille")));
                        return;
                    }

                    if (etat.journal.parametres.ListNo_Fournisseurs.ContainsKey(marque))
                    {
                        noFournisseur = Convert.ToInt64(etat.journal.parametres.ListNo_Fournisseurs[marque]);
                    }
                    else
                    {
                        int ordFournisseur = reader.GetOrdinal("lfm_no_fournisseur");
                        if (reader.IsDBNull(ordFournisseur))
                        {
                            etat.journal.ulog.Warning(LoadPack.StringFormat("Code {0} du modèle {1} {2} {3} impossible de déterminer un fournisseur", DescriptionCode(data, "taille")));
                            return;
                        }
                        noFournisseur = reader.GetInt64(ordFournisseur);
                    }

                    if (!etat.dicFournisseur.ContainsKey(noFournisseur))
                        etat.dicFournisseur.Add(noFournisseur, MetierEntrer.addenteteMAJBar(etat.journal.parametres.Type, etat.journal.parametres.ContexteMetier, etat.journal.parametres.NoEntBar, noFournisseur));
                    etat.metierentrer = etat.dicFournisseur[noFournisseur];
                }

                // A new set of lines is added only when the criterion differs from the previous
                // row's. Consecutive rows of the same criterion add their details to the same
                // lines.
                if (noCritmod != etat.old_no_critmod)
                {
                    etat.old_no_critmod = noCritmod;
                    etat.lines = etat.metierentrer.AddLigne((ContexteMetier)etat.journal.parametres.ContexteMetier, null, noCritmod, null);
                }

                foreach (MetierEntrer.Ligne ligne in etat.lines)
                {
                    long? noArticle = null;
                    if (!reader.IsDBNull(reader.GetOrdinal("a_no_article")))
                        noArticle = reader.GetInt64(reader.GetOrdinal("a_no_article"));

                    MetierEntrer.Detail detail = null;
                    // Without an article, prix rows are skipped. Reception rows are logged and
                    // given a detail keyed by size. For mvt the detail is added, but its prices
                    // and quantity are skipped.
                    if (noArticle.HasValue)
                    {
                        detail = ligne.AddDetail(etat.journal.parametres.ContexteMetier, noArticle, null, null, null, null, null);
                    }
                    else
                    {
                        switch (etat.journal.parametres.Type)
                        {
                            case "prix":
                                continue;
                            case "reccde":
                            case "rec":
                            case "mvt":
                                string magasin = ProcedureFormatage.PMagasin(((ContexteMetier)etat.journal.parametres.ContexteMetier).UserParams, (IDonneeTransform)null, new object[]
                                {
                                    reader.GetInt32(reader.GetOrdinal("mag_codemag")),
                                    reader.GetString(reader.GetOrdinal("magnom")),
                                    reader.GetString(reader.GetOrdinal("ville")),
                                    reader.GetString(reader.GetOrdinal("t_nomsociete"))
                                });
                                etat.journal.ulog.Warning(LoadPack.StringFormat("Aucun article existant dans le magasin {0} pour le code barres «{1}»", magasin, codeBarre));
                                long noLibTaille = reader.GetInt64(reader.GetOrdinal("cc_no_libtaille"));
                                detail = ligne.AddDetail(etat.journal.parametres.ContexteMetier, null, noLibTaille, null, null, null, null);
                                if (etat.journal.parametres.Type == "mvt")
                                    continue;
                                break;
                        }
                    }

                    decimal prixAchat = reader.GetDecimal(reader.GetOrdinal("t_pa"));
                    decimal prixVente = reader.GetDecimal(reader.GetOrdinal("t_pv"));
                    // A zero price on the row falls back to the article price for purchase, and to
                    // the pt_pv and pt_pvht pair for sale.
                    if (prixAchat == decimal.Zero)
                        prixAchat = reader.GetDecimal(reader.GetOrdinal("a_pa"));

                    if (prixVente == decimal.Zero)
                        detail.SetPV(reader.GetDecimal(reader.GetOrdinal("pt_pv")), reader.GetDecimal(reader.GetOrdinal("pt_pvht")));
                    else
                        detail.PV = prixVente;

                    // PCF keeps the catalogue price, and PA applies the document's combined
                    // coefficient. For example, 10 with a coefficient of 1.2 gives a PA of 12.
                    detail.PCF = prixAchat;
                    detail.PA = prixAchat * etat.metierentrer.GetAllCoefPa();

                    if (detail.PA == decimal.Zero)
                        etat.journal.ulog.Warning(LoadPack.StringFormat("Code {0} du modèle {1} {2} {3} le prix d'achat catalogue est à zéro", DescriptionCode(data, "taille")));
                    if (detail.PV == decimal.Zero)
                        etat.journal.ulog.Warning(LoadPack.StringFormat("Code {0} du modèle {1} {2} {3} le prix de vente est à zéro", DescriptionCode(data, "taille")));

                    // Only positive differences count. With qteD 5 and qteM 2, rec adds 3 and mvt
                    // removes 3. With qteD 1 and qteM 4, nothing changes. For prix the quantity is
                    // replaced by qteD, with negatives clamped to 0.
                    switch (etat.journal.parametres.Type)
                    {
                        case "reccde":
                        case "rec":
                            detail.Qte += Math.Max(qteD - qteM, 0);
                            break;
                        case "mvt":
                            detail.Qte -= Math.Max(qteD - qteM, 0);
                            break;
                        case "prix":
                            detail.Qte = Math.Max(qteD, 0);
                            break;
                    }

                    // This checks the projected stock. For example, a_stock 2 plus a detail
                    // quantity of -3 gives -1 and logs a warning, but the line is kept.
                    if (reader.GetInt32(reader.GetOrdinal("a_stock")) + detail.Qte < 0)
                        etat.journal.ulog.Warning(LoadPack.StringFormat("Code {0} du modèle {1} {2} {3} le stock est négatif", DescriptionCode(data, "taille")));
                }
            }
        }
    }
}
