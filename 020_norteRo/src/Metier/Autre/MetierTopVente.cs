/*
 * Business object for a dated top-sales header (`topventeent`) with its `topvente` child rows. The
 * constructor sets client transaction, blocks of 50 instructions, custom replication and
 * insert-only priority. `NewClass` builds the single root table. `Ref_TopVenteEnt` attaches the
 * child collection, sets `quarantaine` 0 on header and child rows, and puts a conditional delete
 * on `topventeent` at the front of every generated instruction list. `AddTopVente` appends
 * normalized child rows, and `LoadFromTopVente` loads the header for one date.
 */
using RepCommon;
using RepCommon.Constantes;
using RepGestionBase;
using RepGestionBase.Replication;
using RepMetier;
using System;
using System.Collections.Generic;

namespace norteRo.Metier.Autre
{
  public class MetierTopVente : CMetier
  {
    //--
    private TClassTable _TopVentes;
    //-------------------------------------------------------
    public MetierTopVente()
    {
      TransactionClient = true;
      TailleBlockInstructions = 50;
      JobTypes = JobTypes.CustomReplication;
      RepPriorities = RepPriorities.InsertOnly;
    }
    //-------------------------------------------------------
    protected override TClassTable[] NewClass(TClassTable Parent, ContexteCMetier ContexteCMetier)
    {
      // `_TopVentes` is only assigned here, so the accessors below need `NewClass` to have run
      // first.
      _TopVentes = new TClassTable(Parent, new Ref_TopVenteEnt(), ContexteCMetier);
      return new TClassTable[] { _TopVentes };
    }
    //-------------------------------------------------------
    public DateTime GetTopVenteEntDate()
    {
      // Unboxes the header's `date` column directly; a value that is not a `DateTime` makes the
      // cast throw.
      return (DateTime)_TopVentes["date"];
    }
    public MagicNumber AddTopVente(string Description, string Info1, string Info2, int Position)
    {
      // Every call appends a new child row with no duplicate check, so the same position given
      // twice produces two rows.
      TClassTable TopVente = _TopVentes.GetTables("topvente").AddNewClassTable();
      // The three texts are trimmed and lowercased: " Foo Bar " is stored as "foo bar". A null
      // argument throws.
      TopVente["description"] = Description.Trim().ToLower();
      TopVente["info1"] = Info1.Trim().ToLower();
      TopVente["info2"] = Info2.Trim().ToLower();
      TopVente["position"] = Position;
      return TopVente.MagicNumber;
    }
    /////-------------------------------------------------------
    public void GetTopVenteEntDate(DateTime Date)
    {
      // Writes `Date` into the header's `date` column.
      _TopVentes["date"] = Date;
    }
    /////-------------------------------------------------------
    public static MetierTopVente LoadFromTopVente(ContexteMetier Contexte, DateTime Date)
    {
      MetierTopVente MetierVente = new MetierTopVente();
      // Loads the header whose `date` equals the given date, formatted for SQL by
      // `StringSQL.FormatSQLDate`.
      MetierVente.Load(Contexte, new ChampWhere("topventeent", string.Format("topventeent.date = {0}", StringSQL.FormatSQLDate (Date)), "", ""));
      return MetierVente;
    }
    //-------------------------------------------------------
    public override List<int> ListCheckData(ContexteMetier ContexteMetier)
    {
      // No checks are performed; an empty list is always returned.
      List<int> l = new List<int>();
      return l;
    }
    //-------------------------------------------------------
    private class Ref_TopVenteEnt : TRefTable
    {
      //-------------------------------------------------------
      public Ref_TopVenteEnt() : base("topventeent")
      {
        EvConstruction += (object sender, EventArgsConstruction e) =>
        {
          new TClassTables(e.Parent, new Ref_TopVente());
          e.Parent.SetLecture("quarantaine", 0);
          e.Parent.EvConstructionInstructions += (object sender2, InstructionsEventArgs e2) =>
          {
            // Inserted at index 0 so the delete on `topventeent`, with condition "true", runs
            // before the instructions built for this save.
            e2.Instructions.Insert(0, new InstructionDeleteWithCondition("topventeent", "true", false));
          };
        };
      }
    }
    //-------------------------------------------------------
    private class Ref_TopVente : TRefTable
    {
      //-------------------------------------------------------
      public Ref_TopVente() : base("topvente")
      {
        EvConstruction += (object sender, EventArgsConstruction e) =>
        {
          e.Parent.SetLecture("quarantaine", 0);
        };
      }
    }
  }
}
