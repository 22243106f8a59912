// Replaces the product's TemplateRecord library (not in this repository): a record read by one query (SqlSelect) and written by the instructions that the record builds.
using System;
using System.Collections.Generic;
using DesignProgress;
using LienSGBDM;
using RepGestionBase.Replication;
using RepGestionSQL;

namespace TemplateRecord
{
    /// <summary>
    /// Enregistrement d'une table : lu par "SELECT SqlSelect WHERE IdTable = référence" (colonnes en texte, dans
    /// l'ordre de SqlSelect, rendues à ReceiptSQLData), écrit par InstructionAdd (création) ou InstructionUpdate.
    /// </summary>
    public partial class RecordSQLObject : RecordObjectControl
    {
        /// <summary>"colonnes FROM tables" de la lecture de l'enregistrement.</summary>
        public string SqlSelect { get; set; } = "";
        /// <summary>Colonne du numéro de l'enregistrement.</summary>
        public string IdTable { get; set; } = "";

        /// <summary>Les colonnes lues (dans l'ordre de SqlSelect) sont montrées.</summary>
        protected virtual void ReceiptSQLData(string[] SqlData) { }
        protected virtual Instruction InstructionAdd() { throw new NotSupportedException(LoadPack("Création")); }
        protected virtual Instruction InstructionUpdate(string reference) { throw new NotSupportedException(LoadPack("Modification")); }

        private static string LoadPack(string Action) { return LoadResources.LoadPack.StringFormat("{0} impossible pour cet enregistrement", Action); }

        /// <summary>Requête de l'enregistrement dont le numéro est le paramètre @p0.</summary>
        protected string QueryRecord()
        {
            string q = SqlSelect.Trim();
            bool where = q.IndexOf(" WHERE ", StringComparison.OrdinalIgnoreCase) >= 0;
            return "SELECT " + q + (where ? " AND " : " WHERE ") + IdTable + " = @p0";
        }

        protected override object LoadingData(Traitment ReadingTraitment)
        {
            string[] ligne = null;
            SQLDirectReader r = new SQLDirectReader(SGBDM.ListeConnexions, TypeQuery.Reader, QueryRecord(), Convert.ToInt64(_Reference));
            r.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult Result)
            {
                if (!Result.DataReader.Read()) return;
                ligne = new string[Result.DataReader.FieldCount];
                for (int i = 0; i < ligne.Length; i++)
                    ligne[i] = Result.DataReader.IsDBNull(i) ? "" : _Texte(Result.DataReader.GetValue(i));
            };
            r.Execute(ReadingTraitment);
            if (ligne == null)
                throw new KeyNotFoundException(LoadResources.LoadPack.StringFormat("L'enregistrement {0} n'existe plus", _Reference));
            return ligne;
        }

        /// <summary>Valeur lue en texte : dates au format SQL, nombres sans séparateur de la culture.</summary>
        private static string _Texte(object V)
        {
            if (V is DateTime) return RepCommon.StringSQL.FormatSQLDateTime((DateTime)V);
            if (V is bool) return (bool)V ? "1" : "0";
            return Convert.ToString(V, System.Globalization.CultureInfo.InvariantCulture);
        }

        protected override void DataLoaded(object LoadedData)
        {
            Request._Lignes.Clear();
            Request._Lignes.Add((string[])LoadedData);
            ReceiptSQLData((string[])LoadedData);
        }

        /// <summary>L'instruction est construite sur le fil de la fenêtre (elle lit les contrôles).</summary>
        protected override object GetWritingData() { return _Reference == null ? InstructionAdd() : InstructionUpdate(Convert.ToString(_Reference)); }

        protected override void WritingData(Traitment WritingTraitment, object Data)
        {
            Instructions l = new Instructions();
            if (Data != null) l.Add((Instruction)Data);
            NoReturns retours = SendInstructions(WritingTraitment, l);
            if (_Reference == null) _Reference = NumeroCree(retours);
        }
    }
}
