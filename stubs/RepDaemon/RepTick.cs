// Replaces the replication service this repository does not hold: its tick runs the cron tasks, then the periodic work of the stock plug-in beside it (stock alert scan, automatic invoicing), found by name so that the service starts where that plug-in is absent.
using System;
using System.Reflection;
using RepGestionBase;
using TemplateObjet;

namespace RepDaemon
{
    public partial class RepDaemon
    {
        private bool _TickInit;
        private object _ScanAlertes;
        private MethodInfo _ScanEntryPoint, _AutoFactures;

        /// <summary>Un tick du service : tâches planifiées échues, scan des alertes de stock (créé au premier tick), facturation automatique</summary>
        public void Tick(ProgressTraitment tt)
        {
            if (!_TickInit)
            {
                _TickInit = true;
                Type Scan = Type.GetType("norteRo.StockMini.ScanStockIdealAlerts, piu-GestionStock");
                Type Facture = Type.GetType("norteRo.Metier.Mouvement.MetierFacture, piu-GestionStock");
                if (Scan != null)
                {
                    _ScanAlertes = Activator.CreateInstance(Scan, tt, this);
                    _ScanEntryPoint = Scan.GetMethod("EntryPoint");
                }
                if (Facture != null) _AutoFactures = Facture.GetMethod("AutoCreateAllFactures", new[] { typeof(ContexteMetier) });
            }
            _TickStep(() => RunDueCronTasks(tt));
            if (_ScanAlertes != null) _TickStep(() => _ScanEntryPoint.Invoke(_ScanAlertes, null));
            if (_AutoFactures != null)
                _TickStep(() =>
                {
                    using (DisposableContexteReplicateur Ctx = DisposableContexteReplicateur.Init(tt, this, (string)null))
                        _AutoFactures.Invoke(null, new object[] { Ctx });
                });
        }

        /// <summary>Une erreur d'un travail du tick est journalisée sans arrêter les autres</summary>
        private void _TickStep(Action Travail)
        {
            try { Travail(); }
            catch (TargetInvocationException e) { Logs.Error(e.InnerException); }
            catch (Exception e) { Logs.Error(e); }
        }
    }
}
