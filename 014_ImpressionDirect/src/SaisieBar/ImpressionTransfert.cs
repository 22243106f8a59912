/*
 * Prints transfer tickets on a receipt printer for a set of selected movement headers, one block
 * per header. `_Print` first looks up the transfer headers linked to the selected preparation
 * headers. It then runs one detail query over both sets, sorted by header, and streams the rows
 * into printer commands. Whenever the header number changes it closes the previous block with its
 * total and a cut, and prints a new header. `editeEnteteModele` prints model and criteria lines
 * only when they differ from the last ones printed, using fields the loop resets at each block.
 * `Tri_Choisi` supplies the ORDER BY clause that this grouping depends on.
 */
#region Using

using System;
using System.Data;
using System.Collections.Generic;
using RepGestionSQL;
using RepGestionBase;
using RepCommon;
using TemplateObjet;
using Port;
using System.Text;
using LoadResources;
using norteRo.Metier.Mouvement;

#endregion

namespace ImpressionDirect.SaisieBar
{
    /// <summary>
    /// Printer-side implementation of `IEditPort` for transfer documents, built on the `CodePos`
    /// command and write primitives (`Command`, `WriteLn`, `CutTicket`, `Open`/`Close`). Instances
    /// carry per-print state in fields, so a call to `_Print` should not overlap with another on
    /// the same object.
    /// </summary>
    public class ImpressionTransfert : CodePos, IEditPort
    {
        #region Méthode interne

        ///<remarks>
        /// Classe InfoModele
        ///</remarks>
        private class InfoModele
        {
            /// <summary>
            /// Holds the text columns of one detail row: result columns 0 to 9, plus column 26 (the
            /// subquery's `MAX(code)`) in `_Code`. `editeEnteteModele` reads these values and
            /// `_Print` reads `_Code` and `_libtaille` to format the item line.
            /// </summary>
            public string _libmodele;
            public string _libniv1;
            public string _libniv2;
            public string _libniv3;
            public string _libniv4;
            public string _libtaille;
            public string _code_modele;
            public string _libcrit;
            public string _marque;
            public string _code_rfs;
            public string _Code;
        }

        #endregion
        
        #region Propriété

        /// <summary>
        /// Options of the current print, set at the start of `_Print` and read later by
        /// `editeEnteteModele` for the display flags and criteria mode.
        /// </summary>
        private Params.OptionSaisieBarre _Params;
        /// <summary>
        /// Header number of the block being printed; a row with a different `no_mvtmagasin` opens a
        /// new block.
        /// </summary>
        private long _last_noMvtMagasin;
        /// <summary>
        /// Width in characters of the right-aligned total quantity; the label takes the rest of the
        /// font A line minus one separating space.
        /// </summary>
        private int TailleMontant = 8;
        /// <summary>
        /// Model code last printed; reset to empty at each new block so the first model of a block
        /// is always printed.
        /// </summary>
        private string _last_codeModele = "";
        /// <summary>
        /// Two criteria lines last printed (criterion label slot, level labels slot); a new pair is
        /// printed only when either entry differs.
        /// </summary>
        private string[] _last_libcrit = new string[] { "", "" };

        #endregion
        
        #region Implémentation de IEditPort

        /// <summary>
        /// réalise l'impression
        /// </summary>
        ///<remarks>
        /// Classe ImpressionTransfert
        ///</remarks>
        public void Print(RepGestionBase.ContexteMetier ContexteMetier, params object[] donnees)
        {
            // The first element of `donnees` must be the `OptionSaisieBarre`; any further elements
            // are ignored.
            _Print(ContexteMetier, (Port.Params.OptionSaisieBarre)donnees[0]);
        }

        /// <summary>
        /// Validates the port, opens it, runs both queries and prints. The port is closed in
        /// `finally` even if a query or the printing fails. If the port check fails, the exception
        /// is thrown before `Open`, so nothing is closed.
        /// </summary>
        public void _Print(RepGestionBase.ContexteMetier ContexteMetier, Port.Params.OptionSaisieBarre param)
        {
            _Params = param;
            // Zero stands for "no block printed yet", so the first printable row always starts a
            // header.
            _last_noMvtMagasin = 0;

            if (!IsPort())
                throw new logger.UEG_Exception(150994989, LoadPack.Translate(": Erreur de paramétrage sur le port ou le port n'est pas disponible"));

            this.Open();
            try
            {
                // Transfer headers found through the selected preparation headers. They are added
                // to the detail query's second IN list so their lines print alongside the selected
                // ones.
                List<long> listmvt = new List<long>();
                StringBuilder querie = new StringBuilder();
                // Self-join on `code_ent` and `no_collection`: for each selected header of type
                // `Preparation`, returns the `Transfert` headers sharing the same entity and
                // collection.
                querie.AppendFormat("SELECT mm2.no_mvtmagasin FROM mvtmagasin AS mm1 LEFT JOIN mvtmagasin AS mm2 ON(mm1.code_ent = mm2.code_ent AND mm1.no_collection = mm2.no_collection and mm2.typeent = {2}) WHERE mm1.no_mvtmagasin IN({0}) AND mm1.typeent = {1}",
                    RepCommon.StringSQL.GenerationIN(param.No_Entetes),
                    (int)MetierMvt.TypeRealMvt.Preparation,
                    (int)MetierMvt.TypeRealMvt.Transfert,
                    (int)MetierMvt.TypeRealMvt.ReliquatTransfert);

                ContexteMetier.SQLReader(querie.ToString(), new Action<SQLReaderResult>(delegate(SQLReaderResult data)
                {
                    listmvt.Add(data.DataReader.GetInt64(0));
                }));
                // Keeps the second IN list of the detail query non-empty when no linked transfer
                // exists, using the value 0 as filler.
                if (listmvt.Count == 0)
                {
                    listmvt.Add(0L);
                }

                querie = new StringBuilder();
                // Column positions matter: they are read by index below. 0-9 are model texts,
                // 10/11 store codes, 12/13 `qt_cde`/`qt_mvt`, 14 `typeent`, 15 `no_mvtmagasin`, 16
                // `code_ent`, 17 collection, 18 value date, 19-21 and 22-24 the two stores'
                // name/city/company, 25 `em.libelle`, 26 the code subquery, 27 `qt_a`.
                querie.Append("SELECT mo.libelle,n1.libelle,n2.libelle,n3.libelle,n4.libelle,lt.libelle,mo.code_modele,c.libelle,ma.nom,sf.code_rfs,m.code_magasin,ml.code_magasin,d.qt_cde,d.qt_mvt,mm.typeent,mm.no_mvtmagasin,mm.code_ent,co.libelle,mm.datevaleur,m.nom,m.ville,m.t_nomsociete,ml.nom,ml.ville,ml.t_nomsociete,em.libelle,");
                // Correlated subquery giving the largest `code` of type 0 attached to the row's
                // criterion and size, printed as the item code.
                querie.Append("(SELECT MAX(code) FROM code AS cd LEFT JOIN critcode AS cc  ON (cd.no_code=cc.no_code) ");
                querie.Append("WHERE  cd.type=0 AND cc.no_critmod=a.no_critmod AND cc.no_libtaille=a.no_libtaille), d.qt_a ");
                querie.Append("FROM mvtdet AS d ");
                querie.Append("LEFT JOIN mvtlig AS l ON (l.no_mvtlig=d.no_mvtlig) ");
                querie.Append("LEFT JOIN mvtmagasin AS mm ON (mm.no_mvtmagasin=l.no_mvtmagasin) ");
                querie.Append("LEFT JOIN mvtent AS em ON (em.no_mvtent=mm.no_mvtent) ");
                querie.Append("LEFT JOIN critmod AS c ON (c.no_critmod=l.no_critmod) ");
                querie.Append("LEFT JOIN niveau1 AS n1 ON (c.no_niveau1=n1.no_niveau1) ");
                querie.Append("LEFT JOIN niveau2 AS n2 ON (c.no_niveau2=n2.no_niveau2) ");
                querie.Append("LEFT JOIN niveau3 AS n3 ON (c.no_niveau3=n3.no_niveau3) ");
                querie.Append("LEFT JOIN niveau4 AS n4 ON (c.no_niveau4=n4.no_niveau4) ");
                querie.Append("LEFT JOIN modele AS mo ON (mo.no_modele=c.no_modele) ");
                querie.Append("LEFT JOIN marque AS ma ON (ma.no_marque=mo.no_marque) ");
                querie.Append("LEFT JOIN sous_famille AS sf ON (sf.no_sous_famille=mo.no_sous_famille) ");
                querie.Append("LEFT JOIN article AS a ON (a.no_article=d.no_article) ");
                querie.Append("LEFT JOIN libtaille AS lt ON(lt.no_libtaille=a.no_libtaille) ");
                querie.Append("LEFT JOIN magasin AS m ON (m.no_magasin=mm.no_magasin) ");
                querie.Append("LEFT JOIN magasin AS ml ON (ml.no_magasin=mm.no_magasinlien) ");
                querie.Append("LEFT JOIN collection AS co ON (co.no_collection=mm.no_collection) ");
                // Keeps rows of selected or linked headers of type `Preparation` or `Transfert`.
                // Rows of type `ReliquatTransfert` are kept only when none of the selected headers
                // is itself a `Transfert`.
                querie.AppendFormat("WHERE ((mm.no_mvtmagasin IN({0}) OR mm.no_mvtmagasin IN({4})) AND (mm.typeent = {1} OR mm.typeent = {2} OR (mm.typeent = {3} and (SELECT COUNT(*) FROM mvtmagasin WHERE no_mvtmagasin IN({0}) AND typeent = {2}) = 0)))",
                    RepCommon.StringSQL.GenerationIN(param.No_Entetes),
                    (int)MetierMvt.TypeRealMvt.Preparation,
                    (int)MetierMvt.TypeRealMvt.Transfert,
                    (int)MetierMvt.TypeRealMvt.ReliquatTransfert,
                    RepCommon.StringSQL.GenerationIN(listmvt));

                // The ORDER BY starts with `mm.no_mvtmagasin`, so all rows of one header arrive
                // together. The block break on header change relies on this.
                querie.Append(Tri_Choisi(_Params));
                // Running total of printed quantities for the current block. It is non-zero
                // exactly when at least one line of the block has been printed, since only
                // positive quantities are added.
                int totalqte = 0;
                // Runs the detail query on a raw pooled connection. The pool's optimisation
                // settings are applied before execution and restored afterwards.
                ContexteMetier.SQLReader(new SQLDirectReader.RawTraitementEventHandler(delegate(SQLDirectReader raw)
                {
                    ((TemplateObjet.ISqlConnectionsPoolPrimaire)ContexteMetier.Pool).SetOptimisation(raw.SQLConnection, 17, 10, 10);
                    var DirectReader = new SQLDirectReader(raw.SQLConnection, querie.ToString());
                    DirectReader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
                    {
                        // Printer setup sent once per result set, before any row, so every block
                        // starts from the same font and page settings.
                        Command(CodePos.InitPrint);
                        CommandCodePage();


                        Command(CodePos.SelectTicket);
                        Command(CodePos.FontBNormal);
                        Command(CodePos.SautLigne);
                        while (SqlDataResult.DataReader.Read())
                        {
                            // Checked on every row so a cancelled print stops between rows.
                            Reader.CancelCheck();
                            var InfoModele = new InfoModele()
                            {
                                _libmodele = SqlDataResult.DataReader.GetString(0)
                                ,
                                _libniv1 = SqlDataResult.DataReader.GetString(1)
                                ,
                                _libniv2 = SqlDataResult.DataReader.GetString(2)
                                ,
                                _libniv3 = SqlDataResult.DataReader.GetString(3)
                                ,
                                _libniv4 = SqlDataResult.DataReader.GetString(4)
                                ,
                                _libtaille = SqlDataResult.DataReader.GetString(5).ToUpper()
                                ,
                                _code_modele = SqlDataResult.DataReader.GetString(6)
                                ,
                                _libcrit = SqlDataResult.DataReader.GetString(7)
                                ,
                                _marque = SqlDataResult.DataReader.GetString(8)
                                ,
                                _code_rfs = SqlDataResult.DataReader.GetString(9)
                                ,
                                _Code = SqlDataResult.DataReader.GetString(11 + 15).Trim()
                            };
                            // Source (`iMagasin`) and linked (`iMagasinLien`) store numbers. Their
                            // order in the "De ... vers ..." line depends on the movement type.
                            int iMagasin = SqlDataResult.DataReader.GetInt32(10);
                            int iMagasinLien = SqlDataResult.DataReader.GetInt32(11);
                            MetierMvt.TypeRealMvt TypeEntMvt = (MetierMvt.TypeRealMvt)SqlDataResult.DataReader.GetInt32(14);
                            int iQt_Cde = SqlDataResult.DataReader.GetInt32(12);
                            int iQt_Mvt = SqlDataResult.DataReader.GetInt32(13);
                            int iQt_A = SqlDataResult.DataReader.GetInt32(12 + 15);
                            int qte = 0;
                            // Quantity per type. `Transfert`: with `qt_cde` 10 and `qt_a` 3, qte
                            // is 7; if `qt_mvt` is 9 the larger movement wins and qte becomes 9.
                            // `ReliquatTransfert`: 10-3 is 7, minus `qt_mvt` 4 gives 3, but with
                            // `qt_mvt` 8 the result is 0. `Preparation` takes `qt_cde` as is. Any
                            // other type leaves 0.
                            switch (TypeEntMvt)
                            {
                                case MetierMvt.TypeRealMvt.Transfert:
                                    // When `|qt_a|` exceeds `|qt_cde|`, qte stays 0 here, so for a
                                    // transfer the line falls back to `qt_mvt` if that is
                                    // non-zero.
                                    if (Math.Abs(iQt_Cde) >= Math.Abs(iQt_A)) qte = iQt_Cde - iQt_A;
                                    if (Math.Abs(qte) < Math.Abs(iQt_Mvt)) qte = iQt_Mvt;
                                    break;
                                case MetierMvt.TypeRealMvt.ReliquatTransfert:
                                    if (Math.Abs(iQt_Cde) >= Math.Abs(iQt_A)) qte = iQt_Cde - iQt_A;
                                    if (Math.Abs(qte) >= Math.Abs(iQt_Mvt)) qte -= iQt_Mvt;
                                    else
                                    {
                                        qte = 0;
                                    }

                                    break;
                                case MetierMvt.TypeRealMvt.Preparation:
                                    qte = iQt_Cde;
                                    break;
                            }
                            // Negative results are clamped to zero, and zero-quantity rows print
                            // nothing. This also means a header whose rows all come to zero gets
                            // no block at all.
                            if (qte < 0) qte = 0;
                            if (qte != 0)
                            {

                                long l_noMvtMagasin = SqlDataResult.DataReader.GetInt64(11 + 4);
                                #region Entête Mvt
                                // _last_noMvtMagasin is a field reset to 0 at the start of
                                // _Print, so each call prints every section header.
                                if (l_noMvtMagasin != _last_noMvtMagasin)
                                {
                                    // A non-zero total means a previous block was printed. It is
                                    // closed with a dashed rule, its total line and a cut before
                                    // the new header starts.
                                    if (totalqte != 0)
                                    {
                                        Command(CodePos.SautLigne);
                                        Command(CodePos.FontANormal);
                                        WriteLn("".PadLeft(ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceA, '-'));
                                        // Example with a font A width of 42: the label is padded
                                        // to 33 characters, then a space, then the total
                                        // right-aligned in 8, filling 42 characters.
                                        WriteLn(string.Format("{0} {1}", TemplateObjet.API.FormatString.PadRight(LoadPack.Translate("Quantité totale"), ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceA - TailleMontant - 1), TemplateObjet.API.FormatString.PadLeft(totalqte.ToString(), TailleMontant)));
                                        Command(CodePos.FontBNormal);
                                        Command(CodePos.SautLigne);
                                        CutTicket();
                                        Command(CodePos.SautLigne);
                                    }
                                    // Resets the per-block state so that the first model and
                                    // criteria of the new header are printed even if they match
                                    // the end of the previous block.
                                    totalqte = 0;
                                    _last_codeModele = "";
                                    _last_libcrit = _last_libcrit = new string[] { "", "" };
                                    _last_noMvtMagasin = l_noMvtMagasin;

                                    // Columns 16, 17 and 18: `code_ent`, collection label and
                                    // value date of the header.
                                    long setNoMvt = SqlDataResult.DataReader.GetInt64(1 + 11 + 4);
                                    string oCollection = SqlDataResult.DataReader.GetString(2 + 11 + 4);
                                    DateTime odate = SqlDataResult.DataReader.GetDateTime(3 + 11 + 4);
                                    Command(CodePos.FontAGras);
                                    Command(CodePos.Centrer);
                                    // Title of the block chosen from the row's movement type. This
                                    // is the type of the header's first printed row.
                                    switch (TypeEntMvt)
                                    {
                                        case MetierMvt.TypeRealMvt.Transfert:
                                            WriteLn(LoadPack.Translate("Transferts de marchandises").ToUpper());
                                            break;
                                        case MetierMvt.TypeRealMvt.ReliquatTransfert:
                                            WriteLn(LoadPack.Translate("Reliquat de transferts").ToUpper());
                                            break;
                                        case MetierMvt.TypeRealMvt.Preparation:
                                            WriteLn(LoadPack.Translate("Préparations de transferts").ToUpper());
                                            break;
                                    };

                                    // The printer is re-initialised and switched to font A after
                                    // the bold centred title, so the header lines that follow
                                    // start from these settings.
                                    Command(CodePos.InitPrint);
                                    Command(CodePos.FontANormal);
                                    _WriteLigneA(string.Format("Code : {0} {1}", RepCommon.ProcedureFormatage.PCode(null, null, setNoMvt), oCollection));
                                    _WriteLigneA(string.Format("Date : {0:d}", odate));



                                    string libmagasin = "";
                                    // For a remainder transfer the direction is reversed: the
                                    // linked store (columns 22-24) is printed as origin and the
                                    // movement's store (19-21) as destination.
                                    if (TypeEntMvt == MetierMvt.TypeRealMvt.ReliquatTransfert)
                                    {
                                        libmagasin = string.Format("De {0} vers {1}", ProcedureFormatage.PMagasin(Parametre.CurrentUser.Params, null, iMagasinLien
                                            , SqlDataResult.DataReader.GetString(11 + 11), SqlDataResult.DataReader.GetString(11 + 12), SqlDataResult.DataReader.GetString(11 + 13))
                                            , ProcedureFormatage.PMagasin(Parametre.CurrentUser.Params, null, iMagasin, SqlDataResult.DataReader.GetString(11 + 8)
                                            , SqlDataResult.DataReader.GetString(11 + 9), SqlDataResult.DataReader.GetString(11 + 10)));
                                    }
                                    else
                                    {
                                        libmagasin = string.Format("De {0} vers {1}", ProcedureFormatage.PMagasin(Parametre.CurrentUser.Params, null, iMagasin, SqlDataResult.DataReader.GetString(11 + 8)
                                            , SqlDataResult.DataReader.GetString(11 + 9), SqlDataResult.DataReader.GetString(11 + 10))
                                            , ProcedureFormatage.PMagasin(Parametre.CurrentUser.Params, null, iMagasinLien
                                            , SqlDataResult.DataReader.GetString(11 + 11), SqlDataResult.DataReader.GetString(11 + 12), SqlDataResult.DataReader.GetString(11 + 13)));
                                    }
                                    // The combined "De ... vers ..." text is used when it fits one
                                    // font A line. Otherwise origin and destination go on two
                                    // separate lines, keeping the same direction rule.
                                    if (libmagasin.Length <= ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceA)
                                    {
                                        _WriteLigneA(libmagasin);
                                    }
                                    else
                                    {
                                        if (TypeEntMvt == MetierMvt.TypeRealMvt.ReliquatTransfert)
                                        {
                                            _WriteLigneA(string.Format("De {0}", RepCommon.ProcedureFormatage.PMagasin(Parametre.CurrentUser.Params, null,
                                            iMagasinLien
                                                , SqlDataResult.DataReader.GetString(11 + 11), SqlDataResult.DataReader.GetString(11 + 12), SqlDataResult.DataReader.GetString(11 + 13))));
                                            _WriteLigneA(string.Format("vers {0}", RepCommon.ProcedureFormatage.PMagasin(Parametre.CurrentUser.Params, null,
                                            iMagasin
                                                , SqlDataResult.DataReader.GetString(11 + 8), SqlDataResult.DataReader.GetString(11 + 9), SqlDataResult.DataReader.GetString(11 + 10))));
                                        }
                                        else
                                        {
                                            _WriteLigneA(string.Format("De {0}", RepCommon.ProcedureFormatage.PMagasin(Parametre.CurrentUser.Params, null,
                                                iMagasin, SqlDataResult.DataReader.GetString(11 + 8), SqlDataResult.DataReader.GetString(11 + 9), SqlDataResult.DataReader.GetString(11 + 10))));
                                            _WriteLigneA(string.Format("vers {0}", RepCommon.ProcedureFormatage.PMagasin(Parametre.CurrentUser.Params, null,
                                                iMagasinLien, SqlDataResult.DataReader.GetString(11 + 11), SqlDataResult.DataReader.GetString(11 + 12), SqlDataResult.DataReader.GetString(11 + 13))));
                                        }
                                    }
                                    // Column 25, `em.libelle`, printed only when it is not empty.
                                    string libre_mvt = SqlDataResult.DataReader.GetString(11 + 14);
                                    if (libre_mvt != "")
                                    {
                                        _WriteLigneA(libre_mvt);
                                    }

                                    Command(CodePos.FontBNormal);
                                    // Print time of the ticket, in font B, distinct from the
                                    // header's value date above.
                                    _WriteLigneB(string.Format("Edite le : {0:F}", DateTime.Now));

                                    // The header's code is printed as a barcode when the printer
                                    // supports it, left-padded with zeros to 13 characters (for
                                    // example 12345 gives 0000000012345). The code is always
                                    // printed as text below it.
                                    string code = RepCommon.ProcedureFormatage.RetourCode(l_noMvtMagasin);
                                    Command(CodePos.Centrer);
                                    if (ParamIDirect.OptionIDirect.InformationEpson.SupportCodeBarre)
                                    {
                                        Command(CodePos.Centrer);
                                        Command(CodePos.CodeBarres, code.Trim().PadLeft(13, '0'), CodePos.FinChaine);
                                    }
                                    Command(CodePos.SautLigne);
                                    WriteLn(code);
                                    Command(CodePos.InitPrint);
                                    Command(CodePos.FontBNormal);
                                    Command(CodePos.SautLigne);
                                }
                                #endregion
                                
                                // Model and criteria lines are emitted before the item line, and
                                // only when they differ from the ones last printed.
                                editeEnteteModele(InfoModele);

                                // Item code followed by the size right-aligned in 10 characters;
                                // for code ABC123 and size M this gives ABC123 followed by nine
                                // spaces and M.
                                string clibc = string.Format("{0} {1}", InfoModele._Code, InfoModele._libtaille.PadLeft(10));
                                _WriteLigneLeft(clibc, qte.ToString());
                                totalqte += System.Convert.ToInt32(qte);


                            }
                        }
                        // Closes the last block after the rows are exhausted. Only this final
                        // block also gets the "Préparé par" and "Reçu par" dotted signature lines.
                        if (totalqte != 0)
                        {
                            Command(CodePos.SautLigne);
                            Command(CodePos.FontANormal);
                            WriteLn("".PadLeft(ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceA, '-'));
                            WriteLn(string.Format("{0} {1}", TemplateObjet.API.FormatString.PadRight(LoadPack.Translate("Quantité totale"), ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceA - TailleMontant - 1), TemplateObjet.API.FormatString.PadLeft(totalqte.ToString(), TailleMontant)));
                            WriteLn(LoadPack.Translate("Préparé par :").PadRight(ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceA, '.'));
                            WriteLn(LoadPack.Translate("Reçu par :").PadRight(ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceA, '.'));
                            Command(CodePos.FontBNormal);
                        }
                    };
                    DirectReader.Execute(ContexteMetier.ProgressTraitment);
                    ((TemplateObjet.ISqlConnectionsPoolPrimaire)ContexteMetier.Pool).RestaureOptimisation(raw.SQLConnection);
                }));
                // After all blocks, the ticket footer is printed and the paper cut, even when no
                // row produced a line.
                Command(CodePos.SautLigne);
                ImpressionDirect.Ticket.TicketEpson.FinTicket(ContexteMetier, this);
                CutTicket();
            }
            finally
            {
                this.Close();
            }
        }
        #region WriteLigne

        /// <summary>
        /// Label left-aligned and number right-aligned in the last 10 characters of a font B line.
        /// </summary>
        private void _WriteLigne(string Donnee, string Number)
        {
            WriteLn(Donnee.PadRight(ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceB - 10, ' ') + Number.PadLeft(10, ' '));
        }

        /// <summary>
        /// Label right-aligned into the font B width minus 10, then the number right-aligned in 10.
        /// With a width of 56, the label fills 46 characters and the quantity the last 10.
        /// </summary>
        private void _WriteLigneLeft(string Donnee, string Number)
        {
            WriteLn(Donnee.PadLeft(ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceB - 10, ' ') + Number.PadLeft(10, ' '));
        }

        /// <summary>
        /// Pads to the full font A width, so a shorter text still produces a full-width line.
        /// Longer text is written unchanged.
        /// </summary>
        private void _WriteLigneA(string Donnee)
        {
            WriteLn(Donnee.PadRight(ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceA, ' '));
        }

        private void _WriteLigneB(string Donnee)
        {
            WriteLn(Donnee.PadRight(ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceB, ' '));
        }
        #endregion

        /// <summary>
        /// Prints the model code and label (per options) when the model changes, and resets the
        /// criteria memory so its criteria reprint. It then builds the two criteria lines for the
        /// chosen display mode and prints them only if the pair differs from the last one. Each
        /// printed line ends up indented by four spaces, two from the slot and two from the write.
        /// </summary>
        private void editeEnteteModele(InfoModele InfoModele)
        {
            if (InfoModele._code_modele != _last_codeModele)
            {
                if (_Params.OptionsEdition.AfficherCodeModele)
                {
                    WriteLn(InfoModele._code_modele.ToUpper());
                }
                if (InfoModele._libmodele != string.Empty && _Params.OptionsEdition.AfficherLibelleModele)
                {
                    WriteLn("  " + TemplateObjet.API.FormatString.Style(InfoModele._libmodele));
                }
                _last_libcrit = new string[] { "", "" };
                _last_codeModele = InfoModele._code_modele;
            }

            // Styled labels of levels 1 to 4, combined by `SansChaineVide` into one string; an
            // empty result means no level label to show.
            string libniv = TemplateObjet.API.FormatString.SansChaineVide(new string[] 
                        { 
                            TemplateObjet.API.FormatString.Style(InfoModele._libniv1) 
                            ,TemplateObjet.API.FormatString.Style(InfoModele._libniv2)
                            ,TemplateObjet.API.FormatString.Style(InfoModele._libniv3)
                            ,TemplateObjet.API.FormatString.Style(InfoModele._libniv4)
                        }
                    );
            string[] libcrit = new string[] { "", "" };
            // `Var1_2` fills both slots (criterion, then levels), `Var1` only the criterion,
            // `Var2` puts the levels in the first slot. `Var3_2` shows the criterion, or the
            // levels in the second slot when the criterion is empty. `Aucune` leaves both empty.
            // Any other mode throws.
            switch (_Params.OptionsEdition.AffichageCriteres)
            {
                case Params.ModesAffichageCritere.Var1_2:
                    if (InfoModele._libcrit != string.Empty)
                    {
                        libcrit[0] = "  " + TemplateObjet.API.FormatString.Style(InfoModele._libcrit);
                    }
                    if (libniv != string.Empty)
                    {
                        libcrit[1] = "  " + libniv;
                    }
                    break;
                case Params.ModesAffichageCritere.Var1:
                    if (InfoModele._libcrit != string.Empty)
                    {
                        libcrit[0] = "  " + TemplateObjet.API.FormatString.Style(InfoModele._libcrit);
                    }
                    break;

                case Params.ModesAffichageCritere.Var2:
                    if (libniv != string.Empty)
                    {
                        libcrit[0] = "  " + libniv;
                    }
                    break;
                case Params.ModesAffichageCritere.Var3_2:
                    if (InfoModele._libcrit != string.Empty)
                    {
                        libcrit[0] = "  " + TemplateObjet.API.FormatString.Style(InfoModele._libcrit);
                    }
                    else if (libniv != string.Empty)
                    {
                        libcrit[1] = "  " + libniv;
                    }
                    break;
                default:
                    throw new NotSupportedException(LoadPack.StringFormat("L'impression des codes barres ne gère pas l'option «{0}»", _Params.OptionsEdition.AffichageCriteres));
                case Params.ModesAffichageCritere.Aucune:
                    break;
            }
            // With mode `Aucune`, or empty labels, both slots stay empty and match the reset
            // value, so nothing is printed.
            if (libcrit[0] != _last_libcrit[0] || libcrit[1] != _last_libcrit[1])
            {
                foreach (string lf in libcrit)
                {
                    if (lf != "") WriteLn("  " + lf);
                }
                _last_libcrit = libcrit;
            }
        }
        #endregion
        /// <summary>
        /// Builds the ORDER BY for the detail query, always starting with the header number so each
        /// header's rows are contiguous. The chosen sort key comes next, then columns matching the
        /// criteria display mode. For example, `Modele` with `Var1` gives `mm.no_mvtmagasin`,
        /// `mo.code_modele`, the four level labels, `lt.ordre`, `c.libelle`.
        /// </summary>
        internal static string Tri_Choisi(Params.OptionSaisieBarre Params)
        {
            string order = "ORDER BY mm.no_mvtmagasin, ";
            switch (Params.OptionsEdition.TriCriteres)
            {
                case Port.Params.ModesTriAffichageCritere.Modele: order += "mo.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.ordre"; break;
                case Port.Params.ModesTriAffichageCritere.MarqueModele: order += "ma.nom, mo.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.ordre"; break;
                case Port.Params.ModesTriAffichageCritere.RefFourClientModele: order += "sf.code_rfs, mo.code_modele, n1.libelle, n2.libelle, n3.libelle, n4.libelle, lt.ordre"; break;
            }
            // Appends the criteria columns, so rows with the same criteria lines are adjacent and
            // `editeEnteteModele` prints each pair once.
            switch (Params.OptionsEdition.AffichageCriteres)
            {
                case Port.Params.ModesAffichageCritere.Var1_2:
                    order += ", c.libelle, n1.libelle, n2.libelle, n3.libelle, n4.libelle"; break;
                case Port.Params.ModesAffichageCritere.Var3_2:
                    order += ", c.libelle, n1.libelle, n2.libelle, n3.libelle, n4.libelle"; break;
                case Port.Params.ModesAffichageCritere.Var1:
                    order += ", c.libelle"; break;
                case Port.Params.ModesAffichageCritere.Var2:
                    order += ", n1.libelle, n2.libelle, n3.libelle, n4.libelle"; break;
                case Port.Params.ModesAffichageCritere.Aucune:
                    break;
            }
            return order;
        }

        #region SeparateurZB
        /// <summary>
        /// Writes a dashed rule spanning the full font B width.
        /// </summary>
        public void SeparateurZB()
        {
            WriteLn("".PadRight(ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceB, '-'));
        }
        #endregion
    }
}
