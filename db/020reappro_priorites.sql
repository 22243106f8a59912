-- 020's restocking (ManageReappro, cron task TacheCronReappro that 009's "Réapprovisionnement" launches): the shop and
-- supplier priorities of a profile (ManagePrioMag, ManagePrioFourn) and a supplier's minimum order (franco); plain form,
-- idempotent.
CREATE TABLE IF NOT EXISTS priomagasin (
    no_priomagasin bigint PRIMARY KEY,
    no_profil bigint NOT NULL,
    no_magasin bigint NOT NULL,
    prioemetteur integer NOT NULL DEFAULT 0,
    priorecepteur integer NOT NULL DEFAULT 0,
    flag integer NOT NULL DEFAULT 0,
    UNIQUE (no_profil, no_magasin)
);
CREATE TABLE IF NOT EXISTS priofournisseur (
    no_priofournisseur bigint PRIMARY KEY,
    no_profil bigint NOT NULL,
    no_fournisseur bigint NOT NULL,
    priorite integer NOT NULL DEFAULT 0,
    flag integer NOT NULL DEFAULT 0,
    UNIQUE (no_profil, no_fournisseur)
);
ALTER TABLE fournisseur ADD COLUMN IF NOT EXISTS franco numeric(12,2) NOT NULL DEFAULT 0;
