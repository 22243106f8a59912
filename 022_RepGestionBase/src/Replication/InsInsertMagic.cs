using System;
using System.Collections.Generic;
using RepCommon;
using logger;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Insert si le champs strID = ok  (idem que InsInsert)
    /// </summary>
    [Serializable]
    public class InsInsertMagic : InstructionInsert
    {
        public InsInsertMagic() { }
        public InsInsertMagic(string table, params Field[] fields) : base(table, fields) { }

        public InsInsertMagic(string table, Fields fields) : base(table, fields) { }

        public InsInsertMagic(string table, Field[] fields, params AutoCalCul[] AutoCalCul) : base(table, fields, AutoCalCul) { }
        public InsInsertMagic(string table, Fields fields, params AutoCalCul[] AutoCalCul) : base(table, fields, AutoCalCul) { }

        #region Surcharges

        /// <summary>
        /// Magic fields share values between instructions of one operation through _DicMagic, keyed
        /// by MagicID. A field with a value publishes it, and an empty one ("" or "%nil%") takes
        /// the published value.
        /// </summary>
        protected internal override void _WriteSql(Operation Operation, double Version, NoReturns NoReturns)
        {
            _InitEnvironement( Operation);
            NoReturn Logs = new NoReturn(this, Table);

            // On replay only WriteSqlReplicateur runs; no magic value is resolved or published.
            if (TypeInstruction == TypeInstruction.Replicateur)
            {
                WriteSqlReplicateur();
            }
            else
            {

                List<Field> _FieldsDico = new List<Field>();     // champs à mettre dans _Fileds

                // Calcul des champs fixes. il faut le faire avant les MagicField
                // Par exemple un Date = magicField('now') doit etre le même que le champ DateHeure = fixedValue('now')

                if (_AutoCalCuls.Count > 0)
                {
                    // on met chaque les MagicField en retour dans le serveur
                    foreach (Field field in _Fields)
                    {
                        if (field is MagicField)
                        {
                            uint index = (field as MagicField).MagicID;      // on recherche le sMagicID du champs
                            if (field.Value == "" || field.Value == "%nil%") // pas de valeur ?
                            {
                                // on a pas de valeur on va chercher le ChampInterne
                                // * si la valeur est déjà défini on l'envoi
                                // * si elle n'est pas défini ont met le champs interne
                                if (Operation._EspaceOperation._DicMagic.ContainsKey(index))
                                {
                                    _FieldsDico.Add(new Field(field.Champ, Operation._EspaceOperation._DicMagic[index].Valeur));
                                }
                            }
                            else if (!Operation._EspaceOperation._DicMagic.ContainsKey(index)) // valeur

                                Operation._EspaceOperation._DicMagic.Add(index, new NoReturns.IDRetour(index, field.Value, true));
                        }
                    }

                    // On ajout les nouveaux Champs Magics associer à la Key
                    foreach (Field field in _FieldsDico)
                        _Fields.Add(field);

                    // AutoCalCul runs after the first pass, so it already sees the values this
                    // instruction's own fields published.
                    foreach (AutoCalCul AutoCalCul in _AutoCalCuls)
                        AutoCalCul.CalCul(this, NoReturns, Operation._EspaceOperation._DicMagic);
                }


                bool RetourChampInterne = false;
                // on met chaque les MagicField en retour dans le serveur
                foreach (Field field in _Fields)
                {
                    if (field is MagicField)
                    {
                        uint index = (field as MagicField).MagicID;      // on recherche le sMagicID du champs
                        if (field.Value == "" || field.Value == "%nil%") // pas de valeur ?
                        {
                            // on a pas de valeur on va chercher le ChampInterne
                            // * si la valeur est déjà défini on l'envoi
                            // * si elle n'est pas défini ont met le champs interne
                            if (Operation._EspaceOperation._DicMagic.ContainsKey(index))
                            {
                                _FieldsDico.Add(new Field(field.Champ, Operation._EspaceOperation._DicMagic[index].Valeur));
                            }
                            else if (ChampInterne() == field.Champ)
                            {
                                // When the internal key field is empty and nothing was published
                                // for it, a new number is computed and published, so later
                                // instructions can refer to it.
                                string nVal = CalNoInterne().ToString();
                                _FieldsDico.Add(new Field(field.Champ, nVal));
                                Operation._EspaceOperation._DicMagic.Add(index, new NoReturns.IDRetour(index, nVal,true));
                                RetourChampInterne = true;
                            }
                            else if (field.Value != "%nil%")
                            {
                                // An empty field with no published value is an error unless it
                                // holds "%nil%", which is then left as is.
                                throw new UEG_Exception(16777373, new object[] { Table, field.Champ });
                            }
                        }
                        else 
                        { 
                            if (ChampInterne() == field.Champ)
                            {
                                RetourChampInterne = true;
                            }
                            if (!Operation._EspaceOperation._DicMagic.ContainsKey(index))
                                Operation._EspaceOperation._DicMagic.Add(index, new NoReturns.IDRetour(index, field.Value,true));
                        }
                    }
                }

                // Guarantees the internal key column always gets a value: a new number is added
                // when no magic field supplied it.
                if (!RetourChampInterne)
                {
                    string nVal = CalNoInterne().ToString();
                    _FieldsDico.Add(new Field(ChampInterne(), nVal));
                }

                // On ajout les nouveaux Champs Magics associer à la Key
                foreach (Field field in _FieldsDico)
                    _Fields.Add(field);

                _Execute();
            }

            TypeInstruction = TypeInstruction.Replicateur;
            NoReturns.Add(Logs);
        }
        #endregion
    }
}
