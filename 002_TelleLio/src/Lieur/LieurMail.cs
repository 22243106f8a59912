/*
 * Turns one column of a Browse list into email links. After each build, every cell in that column
 * gets an underlined blue style. The cell under the pointer switches to a bold blue style, and a
 * click on that column opens a mailto link with the cell text. The constructor registers both
 * styles in StyleCase and hooks the list and its PanelPrincipal. The handlers share _HoverItem,
 * the one cell currently in hover style, so it can be put back.
 */
using System;
using RepCommon;
using GestionBase;
using System.Windows.Forms;
using Listes;
using Browse;
using System.Diagnostics;
using LoadResources;

namespace TelleLio.Lieur
{
	public class LieurMail
    {
		private Browse.Browse _Liste;
		/// <summary>
		/// Data index of the email column, compared with ColumnsIndex[col].Index to tell whether
		/// the pointer or click is on it.
		/// </summary>
		private int _Index;

		/// <summary>
		/// Values returned by StyleCase.Add; storing one in a cell's Apparence selects that style.
		/// </summary>
		private int _IndexStyle;
		private int _IndexStyleHover;
		
		/// <summary>
		/// Item whose email cell currently has the hover style, or null when none does.
		/// </summary>
		private Listes.BListViewItem _HoverItem = null;

		public LieurMail(Browse.Browse Liste, int Index)
		{
			_Liste = Liste;
			_Index = Index;

			_Liste.Columns[Index].InfoToolTip = _Liste.Columns[Index].InfoToolTip;
			_Liste.Columns[Index].FormatChamp = ColumnCasing.Aucune;

			// Préparation des styles
			BStyle Style = new BStyle();
			Style.ForeColor = System.Drawing.Color.Blue;
			Style.Font = new System.Drawing.Font(Style.Font, System.Drawing.FontStyle.Underline);
			Style.EcritureStyleDefaut = false;
			_IndexStyle = _Liste.StyleCase.Add(Style);
			
			BStyle StyleHover = new BStyle();
			StyleHover.ForeColor = System.Drawing.Color.Blue;
			StyleHover.Font = new System.Drawing.Font(StyleHover.Font, System.Drawing.FontStyle.Bold);
			StyleHover.EcritureStyleDefaut = false;
			_IndexStyleHover = _Liste.StyleCase.Add(StyleHover);

			// Both the list and its main panel are hooked, so moves and leaves over either one
			// update the hover state.
			_Liste.MouseMove			+= new MouseEventHandler(_Liste_MouseMove);
			_Liste.PanelPrincipal.MouseMove		+= new MouseEventHandler(PanelPrincipal_MouseMove);
			_Liste.PanelPrincipal.MouseLeave	+= new EventHandler(PanelPrincipal_MouseLeave);
			_Liste.MouseLeave			+= new EventHandler(_Liste_MouseLeave);

			_Liste.ApresConstructionListe += new EventBrowse(_Liste_ApresConstructionListe);
			_Liste.Click += new EventHandler(_Liste_Click);
		}

		private void PanelPrincipal_MouseLeave(object sender, EventArgs e)
		{
			MouseOut();
		}

		private void _Liste_MouseLeave(object sender, EventArgs e)
		{
			MouseOut();
		}

		private void PanelPrincipal_MouseMove(object sender, MouseEventArgs e)
		{
			MouseMove();
		}

		private void _Liste_MouseMove(object sender, MouseEventArgs e)
		{
			MouseMove();
		}

		private void _Liste_ApresConstructionListe(object sender, Listes.EventBrowseArgs e)
		{
			foreach (BListViewItem Item in _Liste.Items)
			{
				// Runs after each rebuild, so new items start in the link style.
				Item.data[_Index].Apparence = _IndexStyle;
			}
		}
		
		void _Liste_Click(object sender, EventArgs e)
		{
			// PreColSelect is mapped through ColumnsIndex to a data index, and negative values are
			// skipped, so clicks on other columns do nothing.
			if (_Liste.SelectedItem != null && _Liste.PreColSelect >= 0 && _Liste.ColumnsIndex[_Liste.PreColSelect].Index == _Index)
			{
				string email = _Liste.SelectedItem.data[_Index].donnee.ToString();
				if (email != string.Empty)
				{
					try
					{
						// The address goes to the shell as a mailto URI, and the empty catch
						// discards any exception from the launch.
						Process.Start("mailto:" + email);
					}
					catch { }
				}
			}
		}

		private void MouseMove()
		{
			BListViewItem item = _Liste.PreSelectedItem;
			// Example: moving from row A's email cell to row B's resets A to the link style, then
			// B gets the hover style below; staying on A skips the reset and reapplies hover.
			if (_HoverItem != null && _HoverItem != item)
			{
				_HoverItem.data[_Index].Apparence = _IndexStyle;
			}
			_HoverItem = null;
			int col = _Liste.PreColSelect;
			if (item != null && col >= 0 && _Liste.ColumnsIndex[col].Index == _Index)
			{
				item.data[_Index].Apparence = _IndexStyleHover;
				_HoverItem = item;
			}
			// Repaints the list so the style change shows.
			_Liste.Invalidate();
		}

		private void MouseOut()
		{
			// No Invalidate here, so the restored style appears at the next repaint.
			if (_HoverItem != null)
			{
				_HoverItem.data[_Index].Apparence = _IndexStyle;
			}
			_HoverItem = null;
		}
	}
}
