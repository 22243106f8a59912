/*
 * Opens the bulk-publication window for a model chosen from a selection list and then raises
 * EvPlugIn; Param must be an object array holding the list type first and the context second.
 */
using PlugIns;
using System;
using iCatalog.ManageWebsites;

namespace iCatalog
{
    class PublishCritmodDirect : IPluggable
    {
        public event EventHandler EvPlugIn;

        public void RunPlug(PluginEntry Options, object Param)
        {
            object[] _Params = (object[])Param;

            if ((PluginSelectList.TypeParam)_Params[0] != PluginSelectList.TypeParam.Modele)
                return;

            PublishCritmod publish = new PublishCritmod();
            publish.SetContext(_Params[1]);
            publish.ShowOwned();

            if (EvPlugIn != null)
            {
                EvPlugIn(this, EventArgs.Empty);
            }
        }
    }
}
