// The cron task base stands in piu_Systeme.Utilitaire; 020's loyalty and SMS tasks name it through ralrifen_Systeme.Utilitaire, as 006 does: one type under both names.
global using CronTache = piu_Systeme.Utilitaire.CronTache;
global using CronTabOptions = piu_Systeme.Utilitaire.CronTabOptions;
