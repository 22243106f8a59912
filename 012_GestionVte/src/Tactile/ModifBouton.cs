/*
 * Lets a browse list delete touch keys from a ToucheTactiles collection. SetBrowseContext supplies
 * the collection, and DeleteRecord removes the chosen keys from it, then reports completion
 * through the callback. The remaining interface members return fixed values or throw.
 */
using System;
using System.Collections.Generic;
using Listes;
using AvForm;

namespace GestionVte.Tactile
{
    public class ModifBouton : IBrowseRecordFormTemplate
    {
        ToucheTactiles _ToucheTactiles;
        List<Int64> _TagSelect = new List<Int64>();
        /// <summary>
        /// Returns the list object itself, so callers can change it; nothing in this class adds to
        /// it.
        /// </summary>
        public List<Int64> TagSelect
        {
            get
            {
                return _TagSelect;
            }
        }

        /// <summary>
        /// Returns a new empty form on each call; Parent is not used.
        /// </summary>
        public AvForm.VForm CreateRecordWindow(System.Windows.Forms.Form Parent)
        {
            return new AvForm.VForm();
        }

        /// <summary>
        /// SetBrowseContext must have been called first. Every reference must be a ToucheTactile,
        /// or the cast throws and the callback is never called. Quarantaine is ignored.
        /// </summary>
        public void DeleteRecord(object[] reference, object[] Quarantaine, EventHandler WhenFinishCall)
        {
            foreach (ToucheTactile t in reference)
                _ToucheTactiles.Remove(t);
            WhenFinishCall(this, EventArgs.Empty);
        }

        public object GetActiveReference()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool GetIfRecordValidated()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool GetIfWantToBeRecalled()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public VForm GetWindow()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void LoadData(object Reference, bool Clone = false, string NamePluginsAddons = "")
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void SetAgainFlag(bool Value)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void SetBrowseContext(object Data)
        {
            _ToucheTactiles = (ToucheTactiles)Data;
        }

        public string[] No_Magasins
        {
            get { return null; }
        }
    }
}
