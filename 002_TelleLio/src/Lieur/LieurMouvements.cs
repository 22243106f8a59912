/*
 * Adds a context-menu entry to a Browse list that opens the selected line's order or reception in
 * a form created by reflection from the Mouvements assembly. The constructor sets the entry's text
 * and handler from the TypeMouvement, and throws NotImplementedException for other types. It also
 * hooks selection changes so the entry shows only while SelectValide holds. Reception and Commande
 * read the movement number from the column at _Index, or from GetNoReference when _Index is -1,
 * then call LoadMvt. The opened form regenerates the list when it reactivates its parent.
 */
using System;
using RepCommon;
using Browse;
using Listes;
using VegaControl;
using AvForm;
using LoadResources;

namespace TelleLio.Lieur
{
	public class LieurMouvements
	{
		private Browse.Browse _Liste;
		/// <summary>
		/// Movement number from the selection, refreshed on each selection change and again before
		/// each form opens.
		/// </summary>
		private string _No = string.Empty;
		/// <summary>
		/// Passed unchanged to LoadMvt as its second argument.
		/// </summary>
		public string MagFilter = string.Empty;
		private TypeMouvement _TypeMvt;
		private int _Index;
		/// <summary>
		/// Data column holding the movement kind, which only Reception reads to choose its view.
		/// </summary>
		private int _IndexType;

		private VMenuItem _ItemSeeMvt;

		public LieurMouvements(Browse.Browse Liste, TypeMouvement Type, int Index = -1, int indexType = -1)
		{
			_Liste = Liste;
			_TypeMvt = Type;
			_Index = Index;
			_IndexType = indexType;

			_ItemSeeMvt = new VMenuItem();
			switch (_TypeMvt)
			{
				case TypeMouvement.Commande:
					_ItemSeeMvt.Text = LoadPack.Translate("Voir cette commande");
					_ItemSeeMvt.Click += new EventHandler(seeLigneCde_Click);
					break;
				case TypeMouvement.Reception:
					_ItemSeeMvt.Text = LoadPack.Translate("Voir cette réception");
					_ItemSeeMvt.Click += new EventHandler(seeLigneRec_Click);
					break;
				default:
					throw new NotImplementedException(LoadPack.Translate("Type de mouvement non pris en charge !"));
			}

			_Liste.MBrowse.MenuItems.Add(_ItemSeeMvt);
			// Setting Index after Add moves the entry to the top of the menu.
			_ItemSeeMvt.Index = 0;
			_Liste.SelectedIndexChanged += new BListView.PSelectedIndexChanged(_Liste_SelectedIndexChanged);
		}

		private void _Liste_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (_Liste.SelectValide())
			{
				_ItemSeeMvt.Visible = true;
				if (_Index == -1)
					_No = _Liste.GetNoReference(_Liste.SelectedItem).ToString();
				else
					_No = _Liste.SelectedItem.data[_Index].donnee.ToString();
			}
			else
				_ItemSeeMvt.Visible = false;
		}

		public void Reception()
		{
			if (_Liste.SelectValide())
			{
				Type TypeVue;
				object obType = _Liste.SelectedItem.data[_IndexType].donnee;
				TypeMvt Mvt;
				// The cell may hold the kind directly or as an object array whose first element is
				// its numeric value; both become TypeMvt.
				if (obType is object[])
					Mvt = (TypeMvt)Convert.ToInt32(((object[])obType)[0]);
				else
					Mvt = (TypeMvt)obType;

				// RepVteSurCde and RepVteSetLig open LignesRepCde; every other kind opens
				// LignesReception.
				if (Mvt == TypeMvt.RepVteSurCde || Mvt == TypeMvt.RepVteSetLig)
					TypeVue = Type.GetType("Mouvements.ReceptionSurCommande.LignesRepCde, Mouvements");
				else
					TypeVue = Type.GetType("Mouvements.LignesReception, Mouvements");

				// The created type must implement ILigneMouvement and derive from VForm, since
				// both casts are applied.
				ILigneMouvement LigneRec = (ILigneMouvement)Activator.CreateInstance(TypeVue);
				((VForm)LigneRec).ApresParentReactive += (object sender2, EventArgs e2) => {
					_Liste.GeneListe();
				};

				// The number is read again here rather than taken from the selection handler.
				if (_Index == -1)
					_No = _Liste.GetNoReference(_Liste.SelectedItem).ToString();
				else
					_No = _Liste.SelectedItem.data[_Index].donnee.ToString();

				LigneRec.LoadMvt(_No, MagFilter, (VForm)_Liste.FindForm());
			}
		}

		void seeLigneRec_Click(object sender, EventArgs e)
		{
			Reception();
		}

		public void Commande()
		{
			if (_Liste.SelectValide())
			{
				ILigneMouvement LigneCde = (ILigneMouvement)Activator.CreateInstance(Type.GetType("Mouvements.LignesCommande, Mouvements"));
				((VForm)LigneCde).ApresParentReactive += (object sender2, EventArgs e2) => {
					_Liste.GeneListe();
				};

				if (_Index == -1)
					_No = _Liste.GetNoReference(_Liste.SelectedItem).ToString();
				else
					_No = _Liste.SelectedItem.data[_Index].donnee.ToString();

				LigneCde.LoadMvt(_No, MagFilter, (VForm)_Liste.FindForm());
			}
		}

		void seeLigneCde_Click(object sender, EventArgs e)
		{
			Commande();
		}
	}
}
