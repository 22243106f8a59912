/*
 * Plugin on the "profil" business object that manages its group memberships in
 * `groupe_profils_composition`, either as rights groups or as diffusion groups. The constructor
 * picks the table alias from `TypeGroupProfil`. Before a load it adds a filter on the linked
 * `groupe_profils` row: rights "*" for diffusion groups, anything else for rights groups, plus
 * `quarantaine` = 0. After a load it rebuilds `_DicGroupeProfils`, which maps each
 * `no_groupe_profils` to its row's `MagicNumber`. The Add and Delete methods keep that map in
 * step, so lookups by group number need no scan. Each composition row carries a read-only group
 * row under the alias plus "groupe".
 */
using logger;
using LoadResources;
using RepCommon;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;
using System.Collections.Generic;

namespace norteRo.Metier.BaseSetup
{
    /// <summary>
    /// Derived classes choose the kind of group by passing `TypeGroupProfil`; that choice fixes the
    /// alias and the rights filter for the instance's lifetime.
    /// </summary>
    public abstract class PMGroupProfil : PluginMetier
    {
        //--
        private PGroupeProfilsComposition _PGroupeProfilsComposition;
        //--
        private readonly TypeGroupProfil _TypeGroupProfil = TypeGroupProfil.GroupeDeDiffusion;

        /// <summary>
        /// Guards `_DicGroupeProfils` during the post-load rebuild and in both `AddGroupeProfils`
        /// bodies; the read-only lookups and `Delete` do not take it.
        /// </summary>
        private readonly object _Mutex = new object();
        private string _AliasTable = "";

        //--
        private Dictionary<long, MagicNumber> _DicGroupeProfils = new Dictionary<long, MagicNumber>();
        //-----------------------------------------
        public PMGroupProfil(TypeGroupProfil TypeGroupProfil) : base("profil")
        {
            _TypeGroupProfil = TypeGroupProfil;
            // Both enum values are handled, so `_AliasTable` is always set before the plugin table
            // is created with it.
            switch (_TypeGroupProfil)
            {
                case TypeGroupProfil.GroupeDeDroit: _AliasTable = "groupededroit"; break;
                case TypeGroupProfil.GroupeDeDiffusion: _AliasTable = "groupedediffusion"; break;
            }
            _PGroupeProfilsComposition = new PGroupeProfilsComposition(_AliasTable);
            EvAvantLoad += (object sender, CMetier.ContexteMetierForLoadEventArgs e) =>
            {
                switch (_TypeGroupProfil)
                {
                    // The filter targets the joined group row, e.g. "groupededroitgroupe.rights <>
                    // '*'". Rights groups are the ones whose rights are not "*".
                    case TypeGroupProfil.GroupeDeDroit: e.ChampWheres.Add(new ChampWhere(_AliasTable, string.Format("{0}.rights <> '*' AND quarantaine = 0", (GetAliasGroupe(_AliasTable))), "", "")); break;
                    case TypeGroupProfil.GroupeDeDiffusion: e.ChampWheres.Add(new ChampWhere(_AliasTable, string.Format("{0}.rights = '*' AND quarantaine = 0", (GetAliasGroupe(_AliasTable))), "", "")); break;
                }
            };
            // Rebuilds the map from the rows just loaded, so entries added before a reload do not
            // survive it.
            EvApresLoad += (object sender, CMetier.ContexteMetierForLoadEventArgs e) =>
            {
                lock (_Mutex)
                {
                    _DicGroupeProfils.Clear();
                    foreach (TClassTable TClassTableGroupeProfilsComposition in _Parent.GetTables(_AliasTable))
                    {
                        long NoGroupeProfils = (long)TClassTableGroupeProfilsComposition["no_groupe_profils"];
                        // If two rows share a `no_groupe_profils`, the first one enumerated is
                        // kept and the later ones are not reachable by number.
                        if (!_DicGroupeProfils.ContainsKey(NoGroupeProfils))
                            _DicGroupeProfils.Add(NoGroupeProfils, TClassTableGroupeProfilsComposition.MagicNumber);
                    }
                }
            };
        }
        //-----------------------------------------    
        protected override TPluginTable PluginTable
        {
            // The base plugin uses this table to build the composition collection under
            // `_AliasTable`.
            get { return _PGroupeProfilsComposition; }
        }
        //-----------------------------------------
        public bool GetGroupeProfilsCompositionActif(MagicNumber MagicGroupeProfilsComposition)
        {
            // Reads by `MagicNumber` without the `A_Supprimer` check that the `long` overload
            // makes.
            return (bool)_Parent.GetTables(_AliasTable)[MagicGroupeProfilsComposition]["actif"];
        }
        //-----------------------------------------
        public bool GetGroupeProfilsCompositionActif(long No_Groupe_Profils)
        {
            // A group number that is unknown, or whose row is marked `A_Supprimer`, reads as
            // inactive.
            if (_DicGroupeProfils.ContainsKey(No_Groupe_Profils))
            {
                if (_Parent.GetTables(_AliasTable)[_DicGroupeProfils[No_Groupe_Profils]].A_Supprimer)
                    return false;
                return (bool)_Parent.GetTables(_AliasTable)[_DicGroupeProfils[No_Groupe_Profils]]["actif"];
            }
            return false;
        }
        //-----------------------------------------
        public bool GetGroupeProfilsCompositionExist(long No_Groupe_Profils)
        {
            // True only if the number is in the map and its row is not marked `A_Supprimer`.
            if (_DicGroupeProfils.ContainsKey(No_Groupe_Profils))
            {
                if (_Parent.GetTables(_AliasTable)[_DicGroupeProfils[No_Groupe_Profils]].A_Supprimer)
                    return false;

                return true;
            }
            return false;
        }
        //-----------------------------------------        
        public MagicNumber AddGroupeProfils(long No_Groupe_Profils)
        {
            // Defaults to active; this overload has no context, so no rights check is made on the
            // group.
            return AddGroupeProfils(No_Groupe_Profils, true);
        }
        //-----------------------------------------
        public MagicNumber AddGroupeProfils(ContexteMetier ContexteMetier, long No_Groupe_Profils)
        {
            return AddGroupeProfils(ContexteMetier, No_Groupe_Profils, true);
        }
        //-----------------------------------------
        public MagicNumber AddGroupeProfils(ContexteMetier ContexteMetier, long No_Groupe_Profils, bool Actif)
        {
            lock (_Mutex)
            {
                var TClasseTable = _Parent.GetTables(_AliasTable);
                // An existing entry is reused: `actif` is overwritten, `Restore` is called on the
                // row and the same `MagicNumber` is returned, so adding a number twice never
                // creates a second row.
                if (_DicGroupeProfils.ContainsKey(No_Groupe_Profils))
                {
                    TClassTable TGroupeProfils = TClasseTable[_DicGroupeProfils[No_Groupe_Profils]];
                    TGroupeProfils["actif"] = Actif;
                    TGroupeProfils.Restore();
                    return _DicGroupeProfils[No_Groupe_Profils];
                }
                TClassTable TGroupeProfilsComposition = TClasseTable.AddNewClassTable();
                // Reads the `groupe_profils` row for this number into the new row's child table so
                // its `rights` can be checked below.
                TClassTable TGroupe = TGroupeProfilsComposition.GetTable(GetAliasGroupe(TGroupeProfilsComposition.Comportement.Alias));
                TGroupe.Read(ContexteMetier, new ChampWhere(GetAliasGroupe(TGroupeProfilsComposition.Comportement.Alias), string.Format("{0}.no_groupe_profils = {1}", GetAliasGroupe(TGroupeProfilsComposition.Comportement.Alias), No_Groupe_Profils), "", ""));

                TGroupeProfilsComposition["no_groupe_profils"] = No_Groupe_Profils;
                TGroupeProfilsComposition["actif"] = Actif;
                switch (_TypeGroupProfil)
                {
                    case TypeGroupProfil.GroupeDeDroit:
                        // Rights "*" marks a diffusion group. On a mismatch the new row is deleted
                        // before throwing, and the map is not updated, so the failed add leaves no
                        // row behind.
                        if ((string)TGroupe["rights"] == "*")
                        {
                            TClasseTable.Delete(TGroupeProfilsComposition.MagicNumber);
                            throw new UEG_Exception(16777378, LoadPack.Translate("le groupe profil doit être un groupe de droits"));
                        }
                        break;
                    case TypeGroupProfil.GroupeDeDiffusion:
                        if ((string)TGroupe["rights"] != "*")
                        {
                            TClasseTable.Delete(TGroupeProfilsComposition.MagicNumber);
                            throw new UEG_Exception(16777378, LoadPack.Translate("le groupe profil doit être un groupe de diffusions"));
                        }
                        break;
                }
                // The map is only updated once the rights check has passed.
                _DicGroupeProfils.Add(No_Groupe_Profils, TGroupeProfilsComposition.MagicNumber);
                return TGroupeProfilsComposition.MagicNumber;
            }
        }
        //-----------------------------------------        
        public MagicNumber AddGroupeProfils(long No_Groupe_Profils, bool Actif)
        {
            lock (_Mutex)
            {
                var TClasseTable = _Parent.GetTables(_AliasTable);
                if (_DicGroupeProfils.ContainsKey(No_Groupe_Profils))
                {
                    TClassTable TGroupeProfils = TClasseTable[_DicGroupeProfils[No_Groupe_Profils]];
                    TGroupeProfils["actif"] = Actif;
                    TGroupeProfils.Restore();
                    return _DicGroupeProfils[No_Groupe_Profils];
                }

                // Unlike the context overload, this path does not read the group row or check its
                // rights.
                TClassTable TGroupeProfilsComposition = TClasseTable.AddNewClassTable();
                TGroupeProfilsComposition["no_groupe_profils"] = No_Groupe_Profils;
                TGroupeProfilsComposition["actif"] = Actif;
                _DicGroupeProfils.Add(No_Groupe_Profils, TGroupeProfilsComposition.MagicNumber);

                return TGroupeProfilsComposition.MagicNumber;
            }
        }
        //-----------------------------------------
        public void Delete(long No_Groupe_Profils)
        {
            // An unknown group number is ignored.
            if (_DicGroupeProfils.ContainsKey(No_Groupe_Profils))
                Delete(_DicGroupeProfils[No_Groupe_Profils]);
        }
        //-----------------------------------------
        public void Delete(MagicNumber MagicGroupeProfilsComposition)
        {
            TClassTable TClasseTable = _Parent.GetTables(_AliasTable)[MagicGroupeProfilsComposition];
            // Only rows created in this session are removed from the map. Loaded rows stay in it,
            // so later lookups go through the `A_Supprimer` check, and `AddGroupeProfils` reuses
            // that row instead of adding another.
            if (TClasseTable.IsCreation && _DicGroupeProfils.ContainsKey((long)TClasseTable["no_groupe_profils"]))
                _DicGroupeProfils.Remove((long)TClasseTable["no_groupe_profils"]);

            TClasseTable.Delete();
        }
        //-----------------------------------------
        public void Clear()
        {
            // Deletes every composition row through `Delete(MagicNumber)`, so the map is updated
            // by the same rule.
            foreach (TClassTable TClasseTable in _Parent.GetTables(_AliasTable))
                Delete(TClasseTable.MagicNumber);
        }
        //-----------------------------------------
        public List<GroupeProfilsComposition> GetGroupeProfilsCompositions()
        {
            List<GroupeProfilsComposition> Profils = new List<GroupeProfilsComposition>();
            // Enumerates `A_Afficher` rather than every row of the collection.
            foreach (TClassTable TClasseTable in _Parent.GetTables(_AliasTable).A_Afficher)
                Profils.Add(new GroupeProfilsComposition(TClasseTable));
            return Profils;
        }
        //-----------------------------------------
        public GroupeProfilsComposition GetGroupeProfilsComposition(MagicNumber MagicGroupeProfilsComposition)
        {
            return new GroupeProfilsComposition(_Parent.GetTables(_AliasTable)[MagicGroupeProfilsComposition]);
        }
        //-----------------------------------------
        public void SetGroupeProfilsCompositionActif(MagicNumber MagicGroupeProfilsComposition, bool Actif)
        {
            _Parent.GetTables(_AliasTable)[MagicGroupeProfilsComposition]["actif"] = Actif;
        }
        //-----------------------------------------
        static internal string GetAliasGroupe(string Alias)
        {
            // Child alias of the group row: "groupededroit" gives "groupededroitgroupe". The load
            // filter, the group read and the wrapper properties all depend on it.
            return Alias + "groupe";
        }
        //--------------------------------------------------------------------------------        
        private class PGroupeProfilsComposition : TPluginTable
        {
            private string _AliasTable = "";
            public PGroupeProfilsComposition(string AliasTable)
            {
                _AliasTable = AliasTable;
            }
            public override void EvConstruction(object sender, TRefTable.EventArgsConstruction e)
            {
                new TClassTables(e.Parent, new Ref_GroupeProfilsComposition(_AliasTable));
            }
        }
        //--------------------------------------------------------------------------------
        private class Ref_GroupeProfilsComposition : TRefTable
        {
            public Ref_GroupeProfilsComposition(string AliasTable)
              : base("groupe_profils_composition", AliasTable)
            {
                TypeInsWrite = TypeInsWrite.MergeInfosSup;
                EvConstruction += (object sender, EventArgsConstruction e) =>
                {
                    // Each composition row gets one group child under the alias plus "groupe", and
                    // starts with `actif` set to true.
                    new TClassTable(e.Parent, new Ref_GroupeProfils(GetAliasGroupe(Alias)));
                    e.Parent["actif"] = true;
                };
            }
        }
        //--------------------------------------------------------------------------------
        private class Ref_GroupeProfils : TRefTable
        {
            //---------------------------------------------------------------------------
            public Ref_GroupeProfils(string AliasTable)
              : base("groupe_profils", AliasTable)
            {
                // `ReadOnly`, so the group row is only read here and is not written back through
                // this plugin.
                TypeRW = TypeRW.ReadOnly;
                EvConstruction += (object sender, EventArgsConstruction e) =>
                {
                };
            }
        }
        //--------------------------------------------------------------------------------
        public class GroupeProfilsComposition : MetierData
        {
            private TClassTable _TGroupeProfilsComposition;
            //-----------------------------------------
            public bool Actif
            {
                get
                {
                    return (bool)_TGroupeProfilsComposition["actif"];
                }
                set
                {
                    _TGroupeProfilsComposition["actif"] = value;
                }
            }
            //-----------------------------------------
            public MagicNumber MagicGroupeProfilsComposition
            {
                get { return _TGroupeProfilsComposition.MagicNumber; }
            }
            //-----------------------------------------            
            public string NomGroupe
            {
                // Reads `groupname` from the group child row of this composition.
                get { return (string)_TGroupeProfilsComposition.GetTable(GetAliasGroupe(_TGroupeProfilsComposition.Comportement.Alias))["groupname"]; }
            }
            //-----------------------------------------
            public string Rights
            {
                get { return (string)_TGroupeProfilsComposition.GetTable(GetAliasGroupe(_TGroupeProfilsComposition.Comportement.Alias))["rights"]; }
            }
            internal GroupeProfilsComposition(TClassTable TGroupeProfilsComposition) : base(TGroupeProfilsComposition)
            {
                _TGroupeProfilsComposition = TGroupeProfilsComposition;
            }
        }
        /// <summary>
        /// Selects which kind of group the plugin manages; it also picks the alias and the rights
        /// filter.
        /// </summary>
        public enum TypeGroupProfil { GroupeDeDroit, GroupeDeDiffusion }
    }
}
