// Replaces the product's sales library ralrifen_Ventes (not in this repository), for 011_galreTo: a register's sales day (entvte) and its debits (ligvte) with their sold articles (detvte) and payments (modreg), written through the replicator.
using System;
using System.Collections.Generic;
using System.Data;
using norteRo;
using RepGestionBase;
using RepGestionBase.Replication;

namespace ralrifen_Ventes
{
    /// <summary>Journée de vente d'une caisse d'un magasin (la journée de piu_Ventes, sous le nom que 011 emploie).</summary>
    public partial class MetierJourneeVente : piu_Ventes.MetierJourneeVente
    {
        internal long _No_EntVte, _No_Magasin;
        private short _Caisse;
        private DateTime _Date;
        private string _Libelle = "";
        private bool _Cloture;

        internal static object Valeur(ContexteReplicateur Contexte, string Sql, params object[] Valeurs)
        {
            object R = Instruction._Command(Contexte.SqlConnection, Sql, Valeurs).ExecuteScalar();
            return R is DBNull ? null : R;
        }

        /// <summary>Nouvelle journée (écrite par Sauvegarde) ; Cloturee : déjà close.</summary>
        public static MetierJourneeVente CreateMetierJourneeVente(ContexteReplicateur Contexte, DateTime Date, long No_Magasin, short Caisse, bool Verrou, bool Complet, bool Cloturee)
        {
            return new MetierJourneeVente { _Date = Date.Date, _No_Magasin = No_Magasin, _Caisse = Caisse, _Cloture = Cloturee };
        }

        /// <summary>La journée No_EntVte.</summary>
        public static MetierJourneeVente LoadEntVte(ContexteReplicateur Contexte, long No_EntVte, bool Verrou, bool Complet)
        {
            MetierJourneeVente J = new MetierJourneeVente();
            using (IDataReader R = Instruction._Command(Contexte.SqlConnection, "SELECT no_magasin, caisse, date_vte, libelle, cloture FROM entvte WHERE no_entvte = @p0", No_EntVte).ExecuteReader())
            {
                if (!R.Read())
                    throw new LoadResources.LException("La journée de vente {0} n'existe pas", No_EntVte);
                J._No_EntVte = No_EntVte;
                J._No_Magasin = R.GetInt64(0);
                J._Caisse = R.GetInt16(1);
                J._Date = R.GetDateTime(2);
                J._Libelle = R.GetString(3);
                J._Cloture = R.GetBoolean(4);
            }
            return J;
        }

        public void SetEntVteLibelle(string Libelle) { _Libelle = Libelle ?? ""; }
        public long GetEntVteNoEntVte() { return _No_EntVte; }

        /// <summary>Crée la journée, ou met à jour son libellé.</summary>
        public void Sauvegarde(ContexteReplicateur Contexte, bool Reload)
        {
            if (_No_EntVte == 0)
                _No_EntVte = Convert.ToInt64(Contexte.SendToReplicateur(new InstructionInsert("entvte", new[] { new Field("no_magasin", _No_Magasin), new Field("caisse", _Caisse),
                    new Field("date_vte", _Date), new Field("libelle", _Libelle), new Field("cloture", _Cloture) })).ReturnNo_Interne("entvte"));
            else
                Contexte.SendToReplicateur(new InstructionUpdate("entvte", new[] { new Field("libelle", _Libelle) }, _No_EntVte.ToString()));
        }

        /// <summary>Nouveau débit de la journée, par le vendeur No_Vendeur (0 : aucun).</summary>
        public MetierDebit CreateDebit(ContexteReplicateur Contexte, long No_Vendeur)
        {
            if (_Cloture)
                throw new LoadResources.LException("La journée de vente {0} est clôturée", _No_EntVte);
            return new MetierDebit(this, No_Vendeur);
        }
    }

    /// <summary>Un débit (ticket) d'une journée : articles vendus et règlements, écrits ensemble par Sauvegarde.</summary>
    public partial class MetierDebit : piu_Ventes.MetierDebit
    {
        /// <summary>Article vendu ; IsCritMod : le code a désigné un article du magasin.</summary>
        public class DetVte
        {
            public long? No_Article;
            public int Qte;
            public decimal PVU, PVT;
            public bool IsCritMod { get { return No_Article.HasValue; } }
        }

        /// <summary>Règlement : par son numéro, ou par son type (reglement.type_reg).</summary>
        public class ModReg
        {
            public long? No_Reglement;
            public string TypeReg = "";
            public decimal Rg;
        }

        private readonly MetierJourneeVente _Journee;
        private readonly long _No_Vendeur;
        private string _Tag = "";
        private readonly List<DetVte> _Details = new List<DetVte>();
        private readonly List<ModReg> _Reglements = new List<ModReg>();

        internal MetierDebit(MetierJourneeVente Journee, long No_Vendeur)
        {
            _Journee = Journee;
            _No_Vendeur = No_Vendeur;
        }

        public void SetLigVteTag(string Tag) { _Tag = Tag ?? ""; }

        /// <summary>Vend (ou reprend, Action Retour) Qte articles du code à barres, au prix unitaire PVU ; l'article est celui du magasin de la journée.</summary>
        public DetVte AddDetail(ContexteReplicateur Contexte, string Code, QueVeuxTu.TAction Action, int Qte, decimal PVU)
        {
            object No = MetierJourneeVente.Valeur(Contexte, "SELECT a.no_article FROM code AS c JOIN critcode AS cc ON (cc.no_code = c.no_code) JOIN article AS a ON (a.no_critmod = cc.no_critmod AND a.no_libtaille = cc.no_libtaille) " +
                "WHERE c.quarantaine = 0 AND a.quarantaine = 0 AND c.code = @p0 AND a.no_magasin = @p1", Code, _Journee._No_Magasin);
            DetVte D = new DetVte { No_Article = No == null ? (long?)null : Convert.ToInt64(No), Qte = (Action & QueVeuxTu.TAction.Retour) != 0 ? -Qte : Qte, PVU = PVU, PVT = PVU * Qte };
            _Details.Add(D);
            return D;
        }

        /// <summary>Vend Qte articles No_Article pour le montant PVT (un port, par exemple).</summary>
        public DetVte AddDetail(ContexteReplicateur Contexte, long No_Article, int Qte, decimal PVT)
        {
            DetVte D = new DetVte { No_Article = No_Article, Qte = Qte, PVT = PVT, PVU = Qte == 0 ? PVT : PVT / Qte };
            _Details.Add(D);
            return D;
        }

        public ModReg AddModReg(long No_Reglement, decimal Rg)
        {
            ModReg R = new ModReg { No_Reglement = No_Reglement, Rg = Rg };
            _Reglements.Add(R);
            return R;
        }

        public ModReg AddModReg(string TypeReg, decimal Rg)
        {
            ModReg R = new ModReg { TypeReg = TypeReg, Rg = Rg };
            _Reglements.Add(R);
            return R;
        }

        /// <summary>Ecrit le débit, ses articles (et leur stock) et ses règlements en une opération.</summary>
        public void Sauvegarde(ContexteReplicateur Contexte)
        {
            decimal Total = 0;
            InstructionInsert Ligne = new InstructionInsert("ligvte", new[] { new Field("no_entvte", _Journee._No_EntVte), new Field("tag", _Tag), new Field("no_vendeur", _No_Vendeur) });
            Instructions Stocks = new Instructions();
            foreach (DetVte D in _Details)
            {
                if (!D.IsCritMod)
                    throw new LoadResources.LException("Un article du débit {0} est inconnu", _Tag);
                Total += D.PVT;
                Ligne.Instructions.Add(new InstructionInsert("detvte", new[] { new Field("no_ligvte", ""), new Field("no_article", D.No_Article.Value), new Field("qt_vte", D.Qte), new Field("pv", D.PVU), new Field("pvt", D.PVT) }));
                int Stock = Convert.ToInt32(MetierJourneeVente.Valeur(Contexte, "SELECT stock FROM article WHERE no_article = @p0", D.No_Article.Value));
                Stocks.Add(new InstructionUpdate("article", new[] { new Field("stock", Stock - D.Qte) }, D.No_Article.Value.ToString()));
            }
            Ligne.Fields.Add(new Field("pvtttc", Total));
            foreach (ModReg R in _Reglements)
            {
                object No = R.No_Reglement.HasValue ? R.No_Reglement.Value : MetierJourneeVente.Valeur(Contexte, "SELECT no_reglement FROM reglement WHERE quarantaine = 0 AND type_reg = @p0 ORDER BY no_reglement LIMIT 1", R.TypeReg);
                if (No == null)
                    throw new LoadResources.LException("Le règlement {0} n'existe pas", R.TypeReg);
                Ligne.Instructions.Add(new InstructionInsert("modreg", new[] { new Field("no_ligvte", ""), new Field("no_reglement", No), new Field("rg", R.Rg) }));
            }
            Instructions Tout = new Instructions { Ligne };
            foreach (Instruction I in Stocks)
                Tout.Add(I);
            Contexte.SendToReplicateur(Tout);
        }
    }
}
